/*
 * Shows and edits the application settings in a WinForms dialog. The constructor fills the
 * controls once while IsInit is set, so change handlers do nothing during the fill. It first reads
 * the properties of a new Config view model, matched by name, and then loads a latitude/longitude
 * pair. After that, most edit handlers funnel into _Inspect. _Inspect copies the modem, sound,
 * window-title and connect-mode choices from the controls into the shared AppConfig.Instance()
 * object and enables the Save button when that call found a difference. Save persists the shared
 * object and closes the form, while the modem buttons send commands through
 * CYSANIX.GSM.MessageSender to the port typed in Text_Port.
 */
using System;
using System.Diagnostics;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using AlarmButtonMonitor.Properties;
using AlarmButtonMonitor.Setting;
using AlarmButtonMonitor.ViewModel;
using CYSANIX.DataAssistant.Filters;

namespace AlarmButtonMonitor
{
    /// <summary>
    /// 應用程式設定
    /// </summary>
    public partial class FormConfig : Form
    {
        /// <summary>
        /// 是否為初始化
        /// </summary>
        private bool IsInit = true;

        /// <summary>
        /// 設定值
        /// </summary>
        private AppConfig Setting => AppConfig.Instance();

        /// <summary>
        /// 畫面初始設定
        /// </summary>
        public FormConfig()
        {
            // TopMost is taken from the stored setting before the controls are filled, and the
            // TopWindow case in _FormSet may set it again from the view model's value.
            InitializeComponent();
            this.TopMost = Setting.TopWindow;

            // IsInit stays true while both fill steps run, so any change events they raise are
            // ignored by _Inspect, and it is cleared only after both finish.
            this.IsInit = true;
            this._FormSet();
            this._LocationSet();
            this.IsInit = false;
        }

        /// <summary>
        /// 執行畫面
        /// </summary>
        private void _FormSet()
        {
            // Values come from a freshly built Config view model rather than from Setting. Each
            // public property is read by reflection and routed to its control by matching its name
            // against nameof, so a property with no case below is simply ignored.
            var configViewModel = new Config();

            var prop = configViewModel
                .GetType()
                .GetProperties();

            foreach (var p in prop)
            {
                #region 來自建構式

                /// 來自建構式
                var v = p.GetValue(configViewModel);

                switch (p.Name)
                {
                    case nameof(configViewModel.EmailSender):
                        this.Text_EmailSender.Text =
                            v.ToString();
                        break;
                    case nameof(configViewModel.EmailSenderPassword):
                        this.Text_EmailSenderPassword.Text =
                            v.ToString();
                        break;
                    case nameof(configViewModel.EmailSmtp):
                        this.Text_EmailSmtp.Text =
                            v.ToString();
                        break;
                    case nameof(configViewModel.EmailPort):
                        this.Text_EmailPort.Text =
                            v.ToString();
                        break;
                    case nameof(configViewModel.EmailReceiver):
                        this.Text_EmailReceiver.Text =
                            v.ToString();
                        break;
                    case nameof(configViewModel.KeyApi):
                        this.Text_KeyApi.Text = 
                            v.ToString();

                        this.Text_KeyApi.Focused
                            .Yes(() =>
                            {
                                RadioControl.Select(this.RadioApiDefault, configViewModel);
                                configViewModel.ApiDefault = (bool) v;
                                this.Text_KeyApi.Enabled = false;
                            });

                        break;
                    case nameof(configViewModel.SheetFolder):
                        this.Text_SheetFolder.Text =
                            v.ToString();
                        break;
                    case nameof(configViewModel.SheetName):
                        this.Text_SheetName.Text =
                            v.ToString();
                        break;
                    case nameof(configViewModel.PushAppToken):
                        this.Text_PushAppToken.Text =
                            v.ToString();
                        break;
                    case nameof(configViewModel.PushUserGroup):
                        this.Text_PushUserGroup.Text =
                            v.ToString();
                        break;

                    case nameof(configViewModel.LocationLogFolder):
                        this.Text_LocationLogFolder.Text =
                            v.ToString();
                        break;
                    case nameof(configViewModel.MapProviderSelect):
                        // The stored value is used directly as the list position, so it must be a
                        // valid index into Box_MapProvider's items (or -1); an out-of-range index
                        // makes WinForms throw.
                        this.Box_MapProvider.SelectedIndex =
                            (int) v;
                        break;

                    case nameof(configViewModel.LocationButton):
                        this.Text_LocationButton.Text =
                            v.ToString();
                        break;

                    case nameof(configViewModel.LocationEnvironment):
                        this.Text_LocationEnvironment.Text =
                            v.ToString();
                        break;

                    case nameof(configViewModel.MainWindowTitle):
                        this.Text_MainWindowTitle.Text =
                            v.ToString();
                        break;

                    case nameof(configViewModel.ModemComPort):
                        // The saved port name is passed to CheckComPort. The name its callback
                        // hands back is shown in Text_Port and, only when it differs from the
                        // saved one, written into the view model.
                        IntPtr.Zero
                            .CheckComPort(v.ToString())
                            .Then(r =>
                            {
                                this.Text_Port.Text = r;
                                if (r == v.ToString()) return;

                                configViewModel.ModemComPort = r;
                            });
                        break;
                    case nameof(configViewModel.ModemAlarm):
                        this.Check_ModemAlarm.Checked =
                            (bool) v;
                        break;
                    case nameof(configViewModel.ModemConfig):
                        // Only the two known config strings select a radio button here; any other
                        // value selects neither.
                        switch (v.ToString())
                        {
                            case ViewModel.Config.ModemConfigType.For_TW:
                                RadioControl.Select(this.RadioModemConfig_TW, configViewModel);
                                break;

                            case ViewModel.Config.ModemConfigType.For_US:
                                RadioControl.Select(this.RadioModemConfig_US, configViewModel);
                                break;
                        }

                        break;

                    case nameof(configViewModel.ModemPoint):

                        switch (v.ToString())
                        {
                            case ViewModel.Config.ModemPointType.Alarm:
                                RadioControl.Select(this.RadioPoint_Alarm, configViewModel);
                                break;

                            case ViewModel.Config.ModemPointType.Location:
                                RadioControl.Select(this.RadioPoint_Location, configViewModel);

                                // Location mode disables the button and environment boxes,
                                // matching what RadioPoint_Location_OnCheckedChanged does after
                                // startup.
                                this.Text_LocationButton.Enabled =
                                    this.Text_LocationEnvironment.Enabled = false;

                                break;
                        }

                        break;

                    #region TopWindow
                    case nameof(configViewModel.TopWindow):
                        this.TopMost =
                            (bool) v;

                        this.Check_TopWindow.Checked =
                            (bool) v;
                        break;
                    #endregion

                    #region Connect Mode
                    case nameof(configViewModel.ConnectModeIsCloud):
                        // True selects RadioCloud and false selects RadioSurgard; the two
                        // conditions are exclusive, so exactly one radio is chosen.
                        if ((bool)v == true) RadioControl.Select(this.RadioCloud, configViewModel);
                        if ((bool) v == false) RadioControl.Select(this.RadioSurgard, configViewModel);
                        break;
                    #endregion

                    #region autorun
                    case nameof(configViewModel.AutoRun):
                        this.Check_AutoRun.Checked =
                            (bool) v;
                        break;
                    #endregion

                    #region Sound
                    case nameof(configViewModel.ModemAlarmSound):
                        this.Check_ModemSound.Checked =
                            (bool) v;
                        break;

                    case nameof(configViewModel.SheetSound):
                        this.Check_SheetSound.Checked =
                            (bool) v;
                        break;
                    #endregion
                }

                #endregion
            }
        }

        /// <summary>
        /// 定位設定
        /// </summary>
        private void _LocationSet()
        {
            // Sets IsInit itself, so the location fill also suppresses _Inspect when this method
            // is called outside the constructor.
            this.IsInit = true;

            IntPtr.Zero
                .GetLocation(_ => true)
                .Then(l =>
                {
                    // Expects "lat,lng". For example, "25.03,121.56" splits into two parts, while
                    // a reply with no comma or with extra commas falls back to the stored
                    // Setting.Lat and Setting.Lng.
                    var pos = l.Split(',');

                    if (pos.Length != 2)
                    {
                        pos = new[]
                        {
                            Setting.Lat,
                            Setting.Lng
                        };
                    }

                    this.Text_Lat.Text = pos[0];
                    this.Text_Lng.Text = pos[1];
                });

            this.IsInit = false;
        }

        /// <summary>
        /// Compares the controls with the shared Setting object and writes every differing value
        /// straight into it, so edits take effect in memory at once and Save only persists them. It
        /// returns immediately while the form is being filled.
        /// </summary>
        private void _Inspect()
        {
            if (this.IsInit) return;

            var isEnable = false;

            #region Modem
            // Any state other than RadioPoint_Alarm being checked counts as Location, including
            // neither radio being checked.
            var pointType =
                this.RadioPoint_Alarm.Checked ?
                   ViewModel.Config.ModemPointType.Alarm :
                   ViewModel.Config.ModemPointType.Location;

            // Each block below follows the same pattern: compare the control with Setting, copy
            // the control's value over, and flag a change.
            if (Setting.ModemPoint != pointType)
            {
                Setting.ModemPoint = pointType;
                isEnable = true;
            }

            #region ComPort
            // The typed name is passed through CheckComPort. If its callback returns a different
            // name, both the local copy and the text box are replaced before comparing with the
            // stored port.
            var port = this.Text_Port.Text;
            port
                .CheckComPort(port)
                .NotTo(r =>
                {
                    if (r == port) return;

                    port = r;
                    this.Text_Port.Text = r;
                });

            if (Setting.ModemComPort != port)
            {
                Setting.ModemComPort = port;
                isEnable = true;
            }
            #endregion

            #region SendIG

            // Anything but RadioModemConfig_TW being checked maps to the US configuration.
            var configType =
                this.RadioModemConfig_TW.Checked ?
                    ViewModel.Config.ModemConfigType.For_TW :
                    ViewModel.Config.ModemConfigType.For_US;

            if (Setting.ModemConfig != configType)
            {
                Setting.ModemConfig = configType;
                isEnable = true;
            }
            #endregion

            #region Sound
            if (Setting.ModemAlarmSound != this.Check_ModemSound.Checked)
            {
                Setting.ModemAlarmSound = this.Check_ModemSound.Checked;
                isEnable = true;
            }
            #endregion

            #endregion

            #region Google Sheet
            if (Setting.SheetSound != this.Check_SheetSound.Checked)
            {
                Setting.SheetSound = this.Check_SheetSound.Checked;
                isEnable = true;
            }
            #endregion

            #region MainWindowTitle
            if (Setting.MainWindowTitle != this.Text_MainWindowTitle.Text)
            {
                Setting.MainWindowTitle = this.Text_MainWindowTitle.Text;
                isEnable = true;
            }
            #endregion

            #region Connect Mode
            // Each branch fires only when the checked radio disagrees with the stored flag; if
            // neither radio is checked, the flag stays unchanged.
            if (this.RadioCloud.Checked && !Setting.ConnectModeIsCloud)
            {
                Setting.ConnectModeIsCloud = true;
                isEnable = true;
            }

            if (this.RadioSurgard.Checked && Setting.ConnectModeIsCloud)
            {
                Setting.ConnectModeIsCloud = false;
                isEnable = true;
            }
            #endregion

            // isEnable reflects only the differences found in this call, so a call that finds
            // everything already equal disables Save.
            this.Btn_Save.Enabled = isEnable;
        }


        #region public
        #region Edit
        /// <summary>
        /// Each edit handler in this region just reruns _Inspect and does no work of its own.
        /// </summary>
        private void Save_EmailConfig(object sender, EventArgs e)
        {
            this._Inspect();
        }

        private void Save_KeyApi(object sender, EventArgs e)
        {
            this._Inspect();
        }

        private void Save_DataSheet(object sender, EventArgs e)
        {
            this._Inspect();
        }

        private void Save_MapProvider(object sender, EventArgs e)
        {
            this._Inspect();
        }

        private void Save_Port(object sender, EventArgs e)
        {
            this._Inspect();
        }

        private void Save_Push(object sender, EventArgs e)
        {
            this._Inspect();
        }

        private void Save_LocationButton(object sender, EventArgs e)
        {
            this._Inspect();
        }

        private void Save_LocationEnvironment(object sender, EventArgs e)
        {
            this._Inspect();
        }

        private void Save_MainWindowTitle(object sender, EventArgs e)
        {
            this._Inspect();
        }
        #endregion

        public void Btn_Save_OnClick(object sender, EventArgs e)
        {
            // Persists the shared settings object, which _Inspect and TopWindow_OnCheckedChanged
            // have already updated in memory, then disables Save and closes the dialog.
            Setting.Persistence.Save();
            this.Btn_Save.Enabled = false;
            this.Close();
        }

        private void Box_MapProvider_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Routes through Save_MapProvider with throwaway arguments, since neither handler
            // reads sender or e.
            this.Save_MapProvider(new object(), new EventArgs());
        }

        private void ModemAlarm_OnCheckedChanged(object sender, EventArgs e)
        {
            this._Inspect();
        }

        private void TopWindow_OnCheckedChanged(object sender, EventArgs e)
        {
            // The checkbox state is applied at once to both the form's TopMost and
            // Setting.TopWindow, independently of the Save button.
            this.Check_TopWindow.Checked.Yes(() =>
            {
                this.TopMost = true;
                Setting.TopWindow = true;
            }).No(() =>
            {
                this.TopMost = false;
                Setting.TopWindow = false;
            });

            this.Save_Setting(new object(), new EventArgs());
        }

        private void SearchPort(object sender, EventArgs e)
        {
            // Rechecks the typed port and replaces the text with whatever name CheckComPort hands
            // to its callback.
            var port = this.Text_Port.Text;

            port
                .CheckComPort(port)
                .Then(r => { this.Text_Port.Text = r; });
        }
        #endregion

        #region RadioButton
        private void RadioPoint_Alarm_OnCheckedChanged(object sender, EventArgs e)
        {
            // Enabling only on the newly checked state matters because CheckedChanged also fires
            // for the radio that is being unchecked.
            if (this.RadioPoint_Alarm.Checked)
            {
                this.Text_LocationButton.Enabled = true;
                this.Text_LocationEnvironment.Enabled = true;
            }

            this._Inspect();
        }

        private void RadioPoint_Location_OnCheckedChanged(object sender, EventArgs e)
        {
            if (this.RadioPoint_Location.Checked)
            {
                this.Text_LocationButton.Enabled = false;
                this.Text_LocationEnvironment.Enabled = false;
            }

            this._Inspect();
        }

        private void RadioModemConfig_TW_OnCheckedChanged(object sender, EventArgs e)
        {
            this._Inspect();
        }

        private void RadioModemConfig_US_OnCheckedChanged(object sender, EventArgs e)
        {
            this._Inspect();
        }
        #endregion

        /// <summary>
        /// Public entry point that reruns _Inspect; TopWindow_OnCheckedChanged calls it directly.
        /// </summary>
        public void Save_Setting(object sender, EventArgs e)
        {
            this._Inspect();
        }

        private void Text_EmailPort_TextChanged(object sender, EventArgs e)
        {
            var text =
                this.Text_EmailPort
                    .Text;

            var num =
                text
                    .NullDelete();

            // When filtering removed characters, the cleaned text is written back and the method
            // returns. Assigning Text raises TextChanged again, and on that pass the lengths
            // match, so the second branch runs.
            if (text.Length != num.Length)
            {
                this.Text_EmailPort.Text = num;
                return;
            }

            // The caret position is saved before Text is reassigned, because assignment moves it.
            // It is then restored, falling back to num.Length (the end of the text) when Between
            // rejects the saved position.
            var selectPosition =
                this.Text_EmailPort
                    .SelectionStart;

            this.Text_EmailPort.Text = num;

            this.Text_EmailPort.SelectionStart =
                selectPosition.Between(0, num.Length) ?
                  selectPosition : 
                  num.Length;
        }

        private void Link_Click(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Opens whatever string the clicked link carries in LinkData through Process.Start, so
            // each link's data must be set to a startable target.
            Process
                .Start(e.Link.LinkData.ToString());
        }

        private void Btn_AutoSound_OnClick(object sender, EventArgs e)
        {
            // Sends a beep to the port named in Text_Port. The ConfirmTail condition checks that
            // the form is neither disposed nor disposing, and the empty Then discards the result.
            CYSANIX.GSM.MessageSender
                .SendBeepSignal(this.Text_Port.Text)
                .ConfirmTail(() => (this.IsDisposed || this.Disposing).No())
                .Then(_ => { });
        }

        private void Btn_AutoSetMode_OnClick(object sender, EventArgs e)
        {
            // Passes the typed port and the fixed value 20 to SendAutoMode and discards the
            // result.
            CYSANIX.GSM.MessageSender
                .SendAutoMode(this.Text_Port.Text, 20)
                .Then(_ => { });
        }

        private void Btn_Testing_OnClick(object sender, EventArgs e)
        {
            CYSANIX.GSM.MessageSender
                .SendLocationQuery(this.Text_Port.Text)
                .Then(g =>
                {
                    // The reply chain formats the position as "Lat:x,Lng:y", is given 3000 through
                    // ThenTimeOut, and is waited on by ExutedAndWait. A null result from that
                    // chain shows the no-response message instead, and the disposed/disposing
                    // check is passed to ConfirmNotAny.
                    MessageBox.Show(
                        
                        g.ConfirmNotAny(()=>((this.IsDisposed || this.Disposing)).No())

                            .Then(l => $"Lat:{l.Lat},Lng:{l.Lng}")

                            .ThenTimeOut(3000)
                            .ExutedAndWait() ??
                        
                        "The GPS device does not respond！！",
                        
                        "Testing Result");
                });
        }

        private void Btn_LocationReplace_OnClick(object sender, EventArgs e)
        {
            CYSANIX.GSM.MessageSender
                .SendSetLocation(this.Text_Port.Text, this.Text_Lat.Text, this.Text_Lng.Text)
                .Then(g =>
                {
                    // g is the bool result of SendSetLocation and picks which of the two messages
                    // appears.
                    MessageBox.Show(g ?
                        "Location setting is successful!" :
                        "Location setting is failure！！",

                        "Setting Result");

                    
                });
        }

        private void Link_Check_Port(object sender, LinkLabelLinkClickedEventArgs e)
        {
            var port = this.Text_Port.Text;

            // The checked name replaces the text box first. The same result is then shown in a
            // message box only if the form is neither disposed nor disposing.
            port
                .CheckComPort(port)
                    .Then(r => { this.Text_Port.Text = r; })
                .If(_ => (this.IsDisposed || this.Disposing).No())
                    .Then(r =>
                    {
                        MessageBox.Show(r,
                            @"SMS gateway connection setting");
                    });
        }

        private void Text_Lat_TextChanged(object sender, EventArgs e)
        {
            // The library's LetterDelete pair supplies the pattern and replacement that are
            // applied before any other check.
            var letterDelete = CYSANIX.DataAssistant.Filters
                .StringCount.LetterDelete;

            var text =
                Regex.Replace(
                    this.Text_Lat.Text,
                    letterDelete.Formula,
                    letterDelete.Replace);

            // The pattern matches a dot followed by at least one digit anywhere in the text. For
            // example, a filtered "25.0" matches and is written back straight away.
            if (!Regex.IsMatch(text, @"\.\d?\d?\d?\d?\d?\d+"))
            {
                // Otherwise the text goes through the second replacement and is written back only
                // if it then ends in a digit. For example, a filtered "25." ends in a dot, so the
                // box keeps what was typed, while "25" is written back.
                text = Regex.Replace(
                        text,
                        @"^(.)(\d*)(.*)([0-9.]*)",
                        @"$1$2$3");

                if (!Regex.IsMatch(text, @"\d$")) return;
            }

            // Writing Text back raises TextChanged again only when the value actually changed, so
            // the filtering settles after one extra pass.
            this.Text_Lat.Text = text;
        }

        private void Text_Lng_TextChanged(object sender, EventArgs e)
        {
            // Applies the same filtering and write-back rules as Text_Lat_TextChanged, here to the
            // longitude box.
            var letterDelete = CYSANIX.DataAssistant.Filters
                .StringCount.LetterDelete;

            var text =
                Regex.Replace(
                    this.Text_Lng.Text,
                    letterDelete.Formula,
                    letterDelete.Replace);

            if (!Regex.IsMatch(text, @"\.\d?\d?\d?\d?\d?\d+"))
            {
                text = Regex.Replace(
                        text,
                        @"^(.)(\d*)(.*)([0-9.]*)",
                        @"$1$2$3");

                if (!Regex.IsMatch(text, @"\d$")) return;
            }

            this.Text_Lng.Text = text;
        }
    }
}
