/*
 * Links a window to the shared AlarmMonitor instance and gives it helpers for running code on the
 * UI thread and for showing message boxes. Subclasses reach the window through form, or through
 * formMain when built with the FormMain constructor.
 */
namespace AlarmButtonMonitor.ViewModel
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using System.Xml.Serialization;

    public class MainModel
    {
        /// <summary>
        /// Taken from AlarmMonitor.Instance, so every MainModel shares the same monitor.
        /// </summary>
        public AlarmMonitor Monitor;
        public FormMain formMain;
        public Form form;

        public MainModel(FormMain frm)
        {
            form = frm;
            formMain = frm;

            Monitor = AlarmMonitor.Instance;
        }

        /// <summary>
        /// With this constructor formMain stays null, so members that use formMain need the other
        /// constructor.
        /// </summary>
        public MainModel(Form frm)
        {
            form = frm;

            Monitor = AlarmMonitor.Instance;
        }
        

        /// <summary>
        /// Runs the action at once when already on the form's thread; otherwise Invoke blocks until
        /// the UI thread has run it. Any exception from the action or the marshalling is swallowed,
        /// so callers never see a failure.
        /// </summary>
        public void ThreadSafeInvoke(Action action)
        {
            try
            {
                if (form.InvokeRequired == false)
                {
                    action();
                    return;
                }
                form.Invoke(action);
            }
            catch { }
        }


        /// <summary>
        /// handle cross-thread operation not valid errors
        /// </summary>
        /// <param name="sync"></param>
        /// <param name="action"></param>
        public static void SynchronizedInvoke(ISynchronizeInvoke sync, Action action)
        {
            // If the invoke is not required, then invoke here and get out.
            try
            {
                // Same pattern as ThreadSafeInvoke, but works with any ISynchronizeInvoke target,
                // passing an empty argument array.
                if (!sync.InvokeRequired)
                {
                    // Execute action.
                    action();
                    // Get out.
                    return;
                }
                // Marshal to the required context.
                if (sync != null)
                    sync.Invoke(action, new object[0]);
            }
            catch { }
        }


        /// <summary>
        /// These helpers take the title first and the text second, the reverse of MessageBox.Show's
        /// order.
        /// </summary>
        public static void msg_BOX_ERROR(string title, string msg) { MessageBox.Show(msg, title, MessageBoxButtons.OK, MessageBoxIcon.Error); }
        public static void msg_BOX_EXC(string title, string msg) { MessageBox.Show(msg, title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation); }
        public static void msg_BOX_INF(string title, string msg) { MessageBox.Show(msg, title, MessageBoxButtons.OK, MessageBoxIcon.Information); }
        /// <summary>
        /// Returns the button pressed, DialogResult.Yes or DialogResult.No.
        /// </summary>
        public static DialogResult msg_BOX_QUESTIONS_YN(string title, string msg, MessageBoxIcon icon = MessageBoxIcon.Question) { return MessageBox.Show(msg, title, MessageBoxButtons.YesNo, icon); }
    }
}
