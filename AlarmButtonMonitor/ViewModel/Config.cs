/*
 * Connects a settings form to the shared AppConfig: InitData copies stored values into the form's
 * controls, and each Set_ handler checks the related inputs, writes them back, saves with
 * WriteAwait and, for cloud, modem and Surgard settings, applies them through Monitor on a pool
 * thread. A one-second timer keeps the modem status labels current while the form is open. Saved
 * settings, not the form's unsaved checkboxes, decide the COM port conflict checks and which modem
 * panels show status.
 */
using AlarmButtonMonitor.Setting;
using AppNetConfiguration;
using CYSANIX.DataAssistant.Validate;
using CYSANIX.GSM;
using CYSANIX.GSM.Data;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace AlarmButtonMonitor.ViewModel
{
    public class Config : MainModel
    {
        /// <summary>
        /// The form whose controls every method reads from or writes to; it is the same object
        /// passed to the base constructor.
        /// </summary>
        FormConfig engineInterface;

        /// <summary>
        /// Settings object from AppConfig.Instance(); every handler writes into it and then calls
        /// WriteAwait to save.
        /// </summary>
        AppConfig appConfig;

        public Config(FormConfig frm) : base(frm)
        {
            engineInterface = frm;
            appConfig = AppConfig.Instance();

            // The timer ticks every 1000 ms, so the status labels lag the modems by at most about
            // a second; it is stopped on FormClosed so no ticks touch the form's labels after it
            // closes.
            timer = new System.Timers.Timer(1000);
            timer.Elapsed += Monitor_TimeUpdated;
            timer.Start();
            frm.FormClosed += (s, e) => timer.Stop();
        }

        public void InitData()
        {
            // A CompanyUid of zero or less, including the -1 that Set_Cloud stores for an
            // unparsable value, is shown as an empty box rather than a number.
            engineInterface.txtCompanyUid.Text = appConfig.CompanyUid > 0 ? appConfig.CompanyUid.ToString() : "";
            engineInterface.txtSoftwareKey.Text = (string)appConfig.SoftwareKey;

            engineInterface.chkModemEnabled.Checked = appConfig.ModemEnable;
            engineInterface.cmbComSpeed.Text = appConfig.ComSpeed.ToString();
            engineInterface.cmbComPorts.Text = appConfig.ComPort;
            engineInterface.txtPhoneAlarm.Text = appConfig.PhoneAlarm;

            engineInterface.chkModem2Enabled.Checked = appConfig.Modem2Enable;
            engineInterface.cmbComSpeed2.Text = appConfig.ComSpeed2.ToString();
            engineInterface.cmbComPortsPoint.Text = appConfig.ComPort2;

            engineInterface.chkSurgardEnable.Checked = appConfig.SendSurgard;
            engineInterface.chkSendSurgardRecovery.Checked = appConfig.SendRecoveryEvent;
            engineInterface.chkSendSurgardModemState.Checked = appConfig.SendModemState;
            engineInterface.txtCodeAlarm.Text = appConfig.SurgardCodeAlarm;
            engineInterface.txtCodeRecovery.Text = appConfig.SurgardCodeRecovery;
            engineInterface.txtCodePoint.Text = appConfig.SurgardCodePoint;
            engineInterface.txtCodePointFail.Text = appConfig.SurgardCodePointFail;
            engineInterface.txtServerHost.Text = appConfig.ServerHost;
            engineInterface.txtServerPort.Text = appConfig.ServerPort.ToString();

            // The recovery, modem state and server controls are enabled only when Surgard sending
            // is saved as on.
            engineInterface.chkSendSurgardRecovery.Enabled = appConfig.SendSurgard;
            engineInterface.chkSendSurgardModemState.Enabled = appConfig.SendSurgard;
            engineInterface.txtServerHost.Enabled = appConfig.SendSurgard;
            engineInterface.txtServerPort.Enabled = appConfig.SendSurgard;

            // Auto-run is read through AutoloadCheck rather than from a stored field, and
            // Set_AutoRun writes it through AutoloadSet without WriteAwait.
            engineInterface.chkAutoRun.Checked = appConfig.AutoloadCheck();
            engineInterface.chkTopWindow.Checked = appConfig.TopWindow;
            engineInterface.chkAlarmSound.Checked = appConfig.SoundAlarm;
            engineInterface.chkAlarmPush.Checked = appConfig.AlarmPush;

            engineInterface.txtKeyApi.Text = appConfig.GetKeyApi();
        }
        /// <summary>
        /// Its Elapsed handler runs on a pool thread, not the UI thread.
        /// </summary>
        System.Timers.Timer timer;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void Monitor_TimeUpdated(object sender, System.Timers.ElapsedEventArgs e)
        {
            // The UI update is handed to the base class's ThreadSafeInvoke rather than run here,
            // because this handler is not on the UI thread.
            ThreadSafeInvoke(UpdateInfo);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void UpdateInfo()
        {
            // The alarm modem's status is fetched on every tick, even when the modem is disabled
            // and the result is not shown.
            var s = Monitor.ModemController.GetStatusModemAlarm();

            // Uses the saved ModemEnable flag, so ticking the checkbox without pressing save does
            // not change what is shown.
            if (appConfig.ModemEnable)
            {
                engineInterface.lbModemStatus.Text = s.IsInit ? "OK" : "FAIL";

                engineInterface.lbModemStatus.ForeColor = s.IsInit ? System.Drawing.Color.Green : System.Drawing.Color.Red;

                engineInterface.lbModelName.Text = s.Name;

                engineInterface.lbModemLevel.Text = s.Signal.ToString();

                // No and Unknown share one text, as do Home and Roaming. There is no default
                // branch, so any other value leaves the label's previous text in place.
                switch (s.RegistrationStatus)
                {
                    case RegistrationType.No:
                    case RegistrationType.Unknown:
                        engineInterface.lbModemGsmStatus.Text = "Nije registriran";
                        break;
                    case RegistrationType.Search:
                        engineInterface.lbModemGsmStatus.Text = "Traženje mreže";
                        break;
                    case RegistrationType.Home:
                    case RegistrationType.Roaming:
                        engineInterface.lbModemGsmStatus.Text = "Registriran";
                        break;
                    case RegistrationType.Rejected:
                        engineInterface.lbModemGsmStatus.Text = "Odbijen";
                        break;
                }
            }
            else
            {
                // With the modem disabled, all its labels are blanked and the colour is reset to
                // black, so a stale OK or FAIL is not left on screen.
                engineInterface.lbModemStatus.Text = "";

                engineInterface.lbModemStatus.ForeColor = System.Drawing.Color.Black;

                engineInterface.lbModelName.Text = "";

                engineInterface.lbModemLevel.Text = "";

                engineInterface.lbModemGsmStatus.Text = "";
            }

            // Same handling as the alarm modem, driven by the saved Modem2Enable flag and writing
            // to the second set of labels.
            var m = Monitor.ModemController.GetStatusModemPoint();

            if (appConfig.Modem2Enable)
            {
                engineInterface.lbModemStatus2.Text = m.IsInit ? "OK" : "FAIL";

                engineInterface.lbModemStatus2.ForeColor = m.IsInit ? System.Drawing.Color.Green : System.Drawing.Color.Red;

                engineInterface.lbModelName2.Text = m.Name;

                engineInterface.lbModemLevel2.Text = m.Signal.ToString();

                switch (m.RegistrationStatus)
                {
                    case RegistrationType.No:
                    case RegistrationType.Unknown:
                        engineInterface.lbModemGsmStatus2.Text = "Nije registriran";
                        break;
                    case RegistrationType.Search:

                        engineInterface.lbModemGsmStatus2.Text = "Traženje mreže";
                        break;
                    case RegistrationType.Home:
                    case RegistrationType.Roaming:
                        engineInterface.lbModemGsmStatus2.Text = "Registriran";
                        break;
                    case RegistrationType.Rejected:
                        engineInterface.lbModemGsmStatus2.Text = "Odbijen";
                        break;
                }
            }
            else
            {
                engineInterface.lbModemStatus2.Text = "";

                engineInterface.lbModemStatus2.ForeColor = System.Drawing.Color.Black;

                engineInterface.lbModelName2.Text = "";

                engineInterface.lbModemLevel2.Text = "";

                engineInterface.lbModemGsmStatus2.Text = "";
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Set_Cloud()
        {
            // The company UID must be non-blank and pass StringIsNum.Validate; otherwise nothing
            // is saved.
            if (string.IsNullOrWhiteSpace(engineInterface.txtCompanyUid.Text) || !StringIsNum.Validate(engineInterface.txtCompanyUid.Text, false))
            {
                msg_BOX_ERROR(nameof(Config), "Konfiguracija nije dovršena");
                return;
            }

            if (string.IsNullOrWhiteSpace(engineInterface.txtSoftwareKey.Text))
            {
                msg_BOX_ERROR(nameof(Config), "Softverski ključ nije unesen");
                return;
            }

            msg_BOX_INF("Info", "Konfiguracija spremljena");

            int integerPart;
            // If the text still fails int.TryParse, for example "99999999999", which is too large
            // for int, -1 is stored and InitData later shows it as blank.
            var isIntegerPart = int.TryParse(engineInterface.txtCompanyUid.Text, out integerPart);
            appConfig.CompanyUid = isIntegerPart ? integerPart : -1;
            appConfig.SoftwareKey = (SecureString)engineInterface.txtSoftwareKey.Text;

            // The API key box is refreshed only after the new UID and key are set on appConfig.
            engineInterface.txtKeyApi.Text = appConfig.GetKeyApi();

            appConfig.WriteAwait();

            // Monitor.SetCompany runs on a pool thread, so the handler returns without waiting for
            // it; it starts only after WriteAwait has been called.
            Task.Run(CompanyEvent);
        }
        private void CompanyEvent()
        {
            Monitor.SetCompany();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Set_ModemAlarm()
        {
            var e = 0;

            // The check is case-sensitive and only needs "COM" somewhere in the text: "COM3"
            // passes, while "com3" or a blank box is rejected.
            if (string.IsNullOrWhiteSpace(engineInterface.cmbComPorts.Text) || !engineInterface.cmbComPorts.Text.Contains("COM"))
            {
                msg_BOX_ERROR(nameof(Config), "COM port Błędny");
                return;
            }

            // A port clash is rejected only when the second modem is saved as enabled; if it is
            // disabled, both may hold the same port.
            if (engineInterface.cmbComPorts.Text.Equals(appConfig.ComPort2) && appConfig.Modem2Enable)
            {
                msg_BOX_ERROR(nameof(Config), "COM port je već zauzet");
                return;
            }

            // An empty phone number is allowed; a non-empty one must be exactly 11 characters.
            // Only the length is checked, so "12345678901" and "+3859123456" both pass.
            if (!string.IsNullOrWhiteSpace(engineInterface.txtPhoneAlarm.Text) && engineInterface.txtPhoneAlarm.Text.Length != 11)
            {
                msg_BOX_ERROR(nameof(Config), "Neispravan broj telefona");
                return;
            }

            // The speed box must parse as an int, for example "115200". Nothing is saved if it
            // does not, and the enable flag, port and phone are only stored together with a valid
            // speed.
            if (int.TryParse(engineInterface.cmbComSpeed.Text, out e))
            {
                appConfig.ModemEnable = engineInterface.chkModemEnabled.Checked;

                appConfig.ComPort = engineInterface.cmbComPorts.Text;
                appConfig.ComSpeed = e;

                appConfig.PhoneAlarm = engineInterface.txtPhoneAlarm.Text;

                appConfig.WriteAwait();

                // Monitor.SetModemAlarm runs on a pool thread, started after the new values are
                // written.
                Task.Run(ModemEvent);

                msg_BOX_INF("Info", "Postavke modema spremljene");
            }
            else
            {
                msg_BOX_ERROR(nameof(Config), "Loš unos za modem");
            }
        }
        private void ModemEvent()
        {
            Monitor.SetModemAlarm();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Set_ModemPoint()
        {
            var e = 0;

            if (string.IsNullOrWhiteSpace(engineInterface.cmbComPortsPoint.Text) || !engineInterface.cmbComPortsPoint.Text.Contains("COM"))
            {
                msg_BOX_ERROR(nameof(Config), "COM port Błędny");
                return;
            }

            // Mirror of the alarm modem's clash check: rejected only when the alarm modem is saved
            // as enabled and uses the same port text.
            if (engineInterface.cmbComPortsPoint.Text.Equals(appConfig.ComPort) && appConfig.ModemEnable)
            {
                msg_BOX_ERROR(nameof(Config), "COM port je već zauzet");
                return;
            }

            // No phone number is taken for the second modem; only its enable flag, port and speed
            // are stored.
            if (int.TryParse(engineInterface.cmbComSpeed2.Text, out e))
            {
                appConfig.Modem2Enable = engineInterface.chkModem2Enabled.Checked;

                appConfig.ComPort2 = engineInterface.cmbComPortsPoint.Text;

                appConfig.ComSpeed2 = e;

                appConfig.WriteAwait();

                Task.Run(PointEvent);

                msg_BOX_INF("Info", "Postavke modema spremljene");
            }
            else
            {
                msg_BOX_ERROR(nameof(Config), "Loš unos za modem");
            }
        }
        private void PointEvent()
        {
            Monitor.SetModemPoint();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Set_Surgard()
        {
            // Validation runs only when Surgard is being enabled. With the box unchecked, every
            // field below is stored as it is, blank or not.
            if (engineInterface.chkSurgardEnable.Checked)
            {
                if (string.IsNullOrWhiteSpace(engineInterface.txtCodeAlarm.Text) ||
                    string.IsNullOrWhiteSpace(engineInterface.txtCodeRecovery.Text) ||
                    string.IsNullOrWhiteSpace(engineInterface.txtCodePoint.Text) ||
                    string.IsNullOrWhiteSpace(engineInterface.txtCodePointFail.Text))
                {
                    msg_BOX_ERROR(nameof(Config), "Loš unos");
                    return;
                }

                // Each code must be exactly four characters. Digits are not checked, so "12AB"
                // passes.
                if (engineInterface.txtCodeAlarm.Text.Length != 4 ||
                    engineInterface.txtCodeRecovery.Text.Length != 4 ||
                    engineInterface.txtCodePoint.Text.Length != 4 ||
                    engineInterface.txtCodePointFail.Text.Length != 4)
                {
                    msg_BOX_ERROR(nameof(Config), "4 cifrenu sifru");
                    return;
                }

                // These six comparisons cover every pair of the four codes, so any duplicate, such
                // as alarm "1100" and point fail "1100", is rejected.
                if (engineInterface.txtCodeAlarm.Text.Equals(engineInterface.txtCodeRecovery.Text) ||
                    engineInterface.txtCodeAlarm.Text.Equals(engineInterface.txtCodePoint.Text) ||
                    engineInterface.txtCodeAlarm.Text.Equals(engineInterface.txtCodePointFail.Text) ||
                    engineInterface.txtCodeRecovery.Text.Equals(engineInterface.txtCodePoint.Text) ||
                    engineInterface.txtCodeRecovery.Text.Equals(engineInterface.txtCodePointFail.Text) ||
                    engineInterface.txtCodePoint.Text.Equals(engineInterface.txtCodePointFail.Text))
                {
                    msg_BOX_ERROR(nameof(Config), "Sifre ne mogu biti iste");
                    return;
                }

                // The port box must be non-blank, and the bounds 1 and 65535 are passed to
                // StringIsNum.ValidateInterval.
                if (string.IsNullOrWhiteSpace(engineInterface.txtServerHost.Text) ||
                    string.IsNullOrWhiteSpace(engineInterface.txtServerPort.Text) ||
                    !StringIsNum.ValidateInterval(engineInterface.txtServerPort.Text, 1, 65535))
                {
                    msg_BOX_ERROR(nameof(Config), "Loš unos servera");
                    return;
                }
            }

            appConfig.SendSurgard = engineInterface.chkSurgardEnable.Checked;
            appConfig.SendRecoveryEvent = engineInterface.chkSendSurgardRecovery.Checked;
            appConfig.SendModemState = engineInterface.chkSendSurgardModemState.Checked;
            appConfig.ServerHost = engineInterface.txtServerHost.Text;
            {

                var n1 = 0;
                // When the port text is not an int, which can only get here with Surgard
                // unchecked, 1060 is stored instead; for example, a blank box saves 1060.
                appConfig.ServerPort = int.TryParse(engineInterface.txtServerPort.Text, out n1) ? n1 : 1060;
            }


            appConfig.SurgardCodeAlarm = engineInterface.txtCodeAlarm.Text;
            appConfig.SurgardCodeRecovery = engineInterface.txtCodeRecovery.Text;
            appConfig.SurgardCodePoint = engineInterface.txtCodePoint.Text;

            appConfig.SurgardCodePointFail = engineInterface.txtCodePointFail.Text;
            appConfig.WriteAwait();



            // Monitor.SetSurgard is started on a pool thread after the save, and the confirmation
            // is shown without waiting for it.
            Task.Run(SurgardEvent);

            msg_BOX_INF("Info", "Surgard postavke spremljene");
        }

        private void SurgardEvent()
        {
            Monitor.SetSurgard();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Set_TopWindow()
        {
            // Top-window, push and sound settings are single checkbox values with no checks, saved
            // right away.
            appConfig.TopWindow = engineInterface.chkTopWindow.Checked;

            appConfig.WriteAwait();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Set_Push()
        {
            appConfig.AlarmPush = engineInterface.chkAlarmPush.Checked;

            appConfig.WriteAwait();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Set_LocationLog()
        {

        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Set_AutoRun()
        {
            appConfig.AutoloadSet(engineInterface.chkAutoRun.Checked);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Set_Sound()
        {
            appConfig.SoundAlarm = engineInterface.chkAlarmSound.Checked;

            appConfig.WriteAwait();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Set_MapProvider()
        {

        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Copy_KeyApi()
        {
            // A blank or whitespace-only key shows a message and returns, so Clipboard.SetText,
            // which throws on an empty string, is never called with one.
            if (string.IsNullOrWhiteSpace(engineInterface.txtKeyApi.Text))
            {
                msg_BOX_EXC(nameof(Config), "Nije povezan");
                return;
            }

            Clipboard.SetText(engineInterface.txtKeyApi.Text);

            msg_BOX_INF("Api Key", "Kopirano u međuspremnik");
        }
    }
}
