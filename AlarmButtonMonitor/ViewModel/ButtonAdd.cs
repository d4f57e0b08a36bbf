/*
 * Lets a user register a button ID from the add form. Button_Add rejects an ID already in the
 * local button list, and sends an add request only while the client reports authentication. The
 * server's answer comes back through the client's ButtonEditeResult event, which the constructor
 * subscribes to and Dispose unsubscribes from. Each result passes through ThreadSafeInvoke to
 * OnButtonEditeResult, which shows the matching message.
 */
using AlarmButtonMonitor.Buttons;
using AlarmButtonMonitor.CloudClient;
using System;
using System.Runtime.CompilerServices;



namespace AlarmButtonMonitor.ViewModel
{
	public class ButtonAdd : MainModel, IDisposable
	{
		private FormButtonAdd form;

		/// <summary>
		/// Kept so Dispose removes the same delegate instance that the constructor added.
		/// </summary>
		private MonitorClient.ButtonResultHandler buttonResultHandler;

		public ButtonAdd(FormButtonAdd frm) : base(frm)
		{
			this.form = frm;
			this.buttonResultHandler = this.Client_ButtonEditeResult;
			this.Monitor.Client.ButtonEditeResult += this.buttonResultHandler;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnButtonEditeResult(object sender, ButtonEditeResult e)
		{
			switch (e)
			{
			case ButtonEditeResult.AddError:
				MainModel.msg_BOX_ERROR(MsgStrings.msg_title_error, MsgStrings.msg_txt_btnadd_err);
				return;
			case ButtonEditeResult.UsedMaxLimit:
				MainModel.msg_BOX_EXC(MsgStrings.msg_title_error, MsgStrings.msg_txt_btnadd_max_limit);
				return;
			case ButtonEditeResult.NotExist:
				MainModel.msg_BOX_ERROR(MsgStrings.msg_title_error, MsgStrings.msg_txt_btnadd_not);
				return;
			case ButtonEditeResult.AnotherCompany:
				MainModel.msg_BOX_EXC(MsgStrings.msg_title_error, MsgStrings.msg_txt_btnadd_another);
				return;
			// Only success clears the ID and closes the form; error results leave the typed ID in
			// place for another try.
			case ButtonEditeResult.AddSuccess:
				MainModel.msg_BOX_INF(MsgStrings.msg_title_btnadd_ok, MsgStrings.msg_txt_btnadd_ok);
				this.form.txtButtonID.Text = string.Empty;
				this.form.Close();
				return;
			// Delete results are ignored, since this form only adds buttons.
			case ButtonEditeResult.DeleteSuccess:
			case ButtonEditeResult.DeleteError:
				return;
			default:
				return;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Button_Add()
		{
			if (this.Monitor.MButtons.GetButton(this.form.txtButtonID.Text) != null)
			{
				MainModel.msg_BOX_EXC(MsgStrings.msg_title_error, MsgStrings.msg_txt_btnadd_in_base);
				// A locally known ID is cleared and no request is sent.
				this.form.txtButtonID.Text = string.Empty;
				return;
			}
			if (this.Monitor.Client.Status_auth)
			{
				this.Monitor.Send_ButtonAdd(this.form.txtButtonID.Text);
				return;
			}
			MainModel.msg_BOX_EXC(MsgStrings.msg_title_error, MsgStrings.msg_txt_no_connect);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Dispose()
		{
			this.Monitor.Client.ButtonEditeResult -= this.buttonResultHandler;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void Client_ButtonEditeResult(object sender, ButtonEditeResult e)
		{
			// The reply handler reads and changes form controls, so its work is routed through
			// ThreadSafeInvoke.
			this.ThreadSafeInvoke(new Action(() => this.OnButtonEditeResult(sender, e)));
		}

	}
}
