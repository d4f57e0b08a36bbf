/*
 * Keeps the main form's event list, status labels, tray balloons and push notifications in step
 * with the monitor's subsystems. The constructor subscribes to the events manager, alarm manager,
 * cloud client, Surgard client, API server and modem controller, then fills the list with the
 * events already held. Every subscription is a wrapper that hands the real handler to the
 * inherited ThreadSafeInvoke. Status handlers map each enum value to a label text and colour. New
 * alarms become pushes, and new events become coloured rows at the end of the list.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Diagnostics;
using System.Drawing;

using AlarmButtonMonitor.Events;
using AlarmButtonMonitor.GsmModem;
using AlarmButtonMonitor.CallbackAPI;
using AlarmButtonMonitor.CloudClient;
using AlarmButtonMonitor.Buttons;
using AlarmButtonMonitor.Properties;
using CYSANIX.GSM;
using EVBEBEX.Protocols;
using CYSANIX.SimplePush;

namespace AlarmButtonMonitor.ViewModel
{
	public class ListEvents : MainModel
	{
		/// <summary>
		/// When true, addEvent appends rows without moving the scroll position. When false, each
		/// new row is scrolled into view.
		/// </summary>
		public bool CancleScroll { get; set; }
		private  EventsManager MEvents { get; set; }

		public ListEvents(FormMain frm) : base(frm)
		{
			MEvents = Monitor.MEvents;
			MEvents.EventNew += MEvents_EventNewInvoke;
			Monitor.MAlarms.AlarmNew += MAlarms_AlarmNewInvoke;
			Monitor.Client.StatusData += Client_ClientStatusInvoke;
			Monitor.SurgardClient.ClientStatus += SurgardClient_ClientStatusInvoke;
			Monitor.ServerApi.ServerStatus += ServerApi_ServerStatusInvoke;
			Monitor.ModemController.OnChangeState += ModemController_StatusModemInvoke;

			// Runs after the subscriptions are in place. It clears the list first, so a second
			// call rebuilds it instead of duplicating rows.
			LoadEvents();
		}

		private void ModemController_StatusModem(object sender, ModemController.ModemStateEventArg m)
		{
			string n;
			string p;

			// Only ModemNumber 1 maps to "1" and ComPort. Any other number, not just 2, is shown
			// as modem 2 with ComPort2.
			n = (m.ModemNumber == 1) ? "1" : "2";
			p = (m.ModemNumber == 1) ? Setting.AppConfig.Instance().ComPort : Setting.AppConfig.Instance().ComPort2;

			if (m.State) {
				// TimeSpan.FromSeconds(10).TotalMilliseconds gives 10000, the balloon timeout in
				// milliseconds.
				formMain.trayIcon.ShowBalloonTip((int)TimeSpan.FromSeconds(10).TotalMilliseconds, "GSM-Модем", "Подключен модем №" + n + ", порт " + p + ".", ToolTipIcon.Info);
			} else {
				formMain.trayIcon.ShowBalloonTip((int)TimeSpan.FromSeconds(10).TotalMilliseconds, "GSM-Модем", "Отключен модем №" + n + ", порт " + p + ".", ToolTipIcon.Error);
			}
		}

		private void MAlarms_AlarmNew(ItemAlarm e)
		{
			string Text;
			// A push is shown only when AlarmPush is enabled, the alarm is flagged AppAlarm and a
			// button with the alarm's DeviceID exists. In every other case the alarm is silently
			// ignored here.
			if (Setting.AppConfig.Instance().AlarmPush) {
				if (e.AppAlarm) {
					ItemButton Button = null;
					if ((Button = Monitor.MButtons.GetButton(e.DeviceID)) != null) {
						// Opens Google Maps centred on the alarm's latitude and longitude at zoom
						// 16. It is passed to ItemPush.Build only when Location is not empty,
						// otherwise null is passed.
						Action addons = () => {
							System.Diagnostics.Process.Start(
								 "https://maps.google.com/maps?q=" + e.Location.Latitude + "," + e.Location.Longitude + "&z=16"
							);
						};
						// A null, empty or whitespace button name is replaced by a fixed
						// placeholder text.
						Text = String.IsNullOrWhiteSpace(Button.Name) ? "Кнопка без имени" : Button.Name;
						var Location = e.Location;

						formMain.pushManager.ShowPush(
							ItemPush.Build(!Location.IsEmpty ? addons : null)
							        .SetIcon(Resources.AlarmIcon)
							        .SetTitle("Тревожное сообщение")
							        .SetTitleColor(Color.Crimson)
							        .SetContent(Text)
							        .SetLinkTitle("Подробнее...")
							        .SetLinkColor(Color.DeepSkyBlue)
						);
					}
				}
			}
		}

		private void ServerApi_ServerStatus(object sender, LongPollServer.EnumStatus m)
		{
			// Enum values not listed leave the label's text and colour unchanged. The same holds
			// for the other status handlers.
			switch (m) {
				case LongPollServer.EnumStatus.Start :
					{
						formMain.lbApiStatus.Text = "Запущен";
						formMain.lbApiStatus.ForeColor = Color.DarkGreen;
						break;
					}
				case LongPollServer.EnumStatus.Stop :
					{
						formMain.lbApiStatus.Text = "Остановлен";
						formMain.lbApiStatus.ForeColor = Color.Black;
						break;
					}
				case LongPollServer.EnumStatus.Error :
					{
						formMain.lbApiStatus.Text = "Ошибка";

						formMain.lbApiStatus.ForeColor = Color.Red;
						break;
					}
			}
		}

		private void LoadEvents()
		{
			formMain.listEvents.Items.Clear();
			// ToArray takes a snapshot, so the loop walks a fixed array rather than the live
			// Events collection.
			foreach (ItemEvent item in MEvents.Events.ToArray()) {
				addEvent(item);
			}
		}

		private void SurgardClient_ClientStatus(object sender, ClientStatus m)
		{
			switch (m) {
				case ClientStatus.Connect :
					{
						formMain.lbSurgardStatus.Text = "Подключено";
						formMain.lbSurgardStatus.ForeColor = Color.DarkGreen;
						break;
					}
				case ClientStatus.Disconnect :
					{
						formMain.lbSurgardStatus.Text = "Не подключено";
						formMain.lbSurgardStatus.ForeColor = Color.Black;
						break;
					}
				case ClientStatus.ConnectError :
					{
						formMain.lbSurgardStatus.Text = "Ошибка подключения";

						formMain.lbSurgardStatus.ForeColor = Color.Red;
						break;
					}
			}
		}
		
		private void Client_ClientStatus(object sender, MonitorClient.StatusArg m)
		{
			switch (m.st) {
				case MonitorClient.EnumStatus.Connect :
					{
						formMain.lbAuthStat.Text = "Подключено";
						formMain.lbAuthStat.ForeColor = Color.Black;
						break;
					}
				case MonitorClient.EnumStatus.Disconnect :
					{
						formMain.lbAuthStat.Text = "Отключено";
						formMain.lbAuthStat.ForeColor = Color.Red;
						break;
					}
				case MonitorClient.EnumStatus.AuthError :
					{
						formMain.lbAuthStat.Text = "Ошибка авторизации";
						formMain.lbAuthStat.ForeColor = Color.Red;
						break;
					}
				case MonitorClient.EnumStatus.Auth :
					{
						formMain.lbAuthStat.Text = "Авторизовано";
						formMain.lbAuthStat.ForeColor = Color.DarkGreen;
						break;
					}
				case MonitorClient.EnumStatus.NotAuth :
					{
						formMain.lbAuthStat.Text = "Не авторизовано";
						formMain.lbAuthStat.ForeColor = Color.Red;
						break;
					}
				case MonitorClient.EnumStatus.NotConnect :
					{
						formMain.lbAuthStat.Text = "Нет подключения";
						formMain.lbAuthStat.ForeColor = Color.Red;
						break;
					}
				case MonitorClient.EnumStatus.ConnectError :
					{
						formMain.lbAuthStat.Text = "Ошибка подключения";

						formMain.lbAuthStat.ForeColor = Color.Red;
						break;
					}
				case MonitorClient.EnumStatus.OldVersion :
					{
						formMain.lbAuthStat.Text = "Устаревшая версия";
						formMain.lbAuthStat.ForeColor = Color.Purple;
						break;
					}
			}
		}

		private void addEvent(ItemEvent e)
		{
			string[] _DateTime;
			ListViewItem _E;

			// Splits the default string form of Time on spaces. For a format like "dd.MM.yyyy
			// HH:mm:ss", part 0 is the date and part 1 the time. These fill the second and third
			// columns, after Index and before Description and ObjectName.
			_DateTime = e.Time.ToString().Split(' ');
			_E = new ListViewItem(new string[] { e.Index.ToString(), _DateTime[0], _DateTime[1], e.Description, e.ObjectName });

			// A type with no case here keeps the ListView's default foreground and background
			// colours.
			switch (e.Type) {
				case KnowEventsType.Alarm :
					_E.ForeColor = EventColor.Alarm;
					_E.BackColor = EventColor.Alarm_bg;
					break;
				case KnowEventsType.PointFail :
					_E.ForeColor = EventColor.PointFail;
					_E.BackColor = EventColor.PointFail_bg;
					break;
				case KnowEventsType.System :
					_E.ForeColor = EventColor.System;
					_E.BackColor = EventColor.System_bg;
					break;
				case KnowEventsType.Point :
					_E.ForeColor = EventColor.Point;
					_E.BackColor = EventColor.Point_bg;
					break;
				case KnowEventsType.Error :
					_E.ForeColor = EventColor.Error;
					_E.BackColor = EventColor.Error_bg;
					break;
				case KnowEventsType.Default :
					_E.ForeColor = EventColor.Default;
					_E.BackColor = EventColor.Default_bg;
					break;
			}

			// BeginUpdate and EndUpdate bracket both the add and the scroll, so the list repaints
			// once instead of per change.
			formMain.listEvents.BeginUpdate();
			formMain.listEvents.Items.Add(_E);

			if (!CancleScroll) {
				// Count - 1 is the index of the row just added. With 5 rows it scrolls to index 4.
				formMain.listEvents.EnsureVisible(formMain.listEvents.Items.Count - 1);
			}

			formMain.listEvents.EndUpdate();
		}
		#region Threads
		/// <summary>
		/// Each method in this region is the handler actually subscribed in the constructor. It
		/// captures its arguments in a closure and passes the matching handler to ThreadSafeInvoke
		/// from the base class, so form controls are only touched through that call.
		/// </summary>
		private void Client_ClientStatusInvoke(object sender, MonitorClient.StatusArg m)
		{
			ThreadSafeInvoke(() => Client_ClientStatus(sender, m));
		}

		private void SurgardClient_ClientStatusInvoke(object sender, ClientStatus m)
		{
			ThreadSafeInvoke(() => SurgardClient_ClientStatus(sender, m));
		}

		private void ServerApi_ServerStatusInvoke(object sender, LongPollServer.EnumStatus m)
		{
			ThreadSafeInvoke(() => ServerApi_ServerStatus(sender, m));
		}

		private void MAlarms_AlarmNewInvoke(ItemAlarm e)
		{
			ThreadSafeInvoke(() => MAlarms_AlarmNew(e));
		}

		private void MEvents_EventNewInvoke(ItemEvent e)
		{
			// New events skip any intermediate handler and go straight to addEvent, sharing the
			// row-building code used by LoadEvents.
			ThreadSafeInvoke(() => addEvent(e));
		}
		private void ModemController_StatusModemInvoke(object sender, ModemController.ModemStateEventArg m)
		{
			ThreadSafeInvoke(() => ModemController_StatusModem(sender, m));
		}
		#endregion
	}
}
