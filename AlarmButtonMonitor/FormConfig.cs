/*
 * Settings window whose handlers pass almost every save, reload and toggle on to a view model
 * built around the form itself, while a few text handlers clean user input in place. The view
 * model is created in the constructor and loads the data when the form loads and when the reload
 * button is pressed. The form handles locally the digit-only four-character codes, the company id,
 * the alarm phone number normalised to an 11-digit number starting with 7, the monitoring-station
 * fields that follow their enable checkbox, and the COM port lists filled by scanning.
 */
using CYSANIX.DataAssistant.Filters;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace AlarmButtonMonitor
{
    /// <summary>
    /// Окно меню "Параметры".
    /// Добавлен поддержка 2 модемов GSM.
    /// </summary>
    public partial class FormConfig : Form
    {
        #region Поля приватные

        /// <summary>
        /// Receives this form in the constructor and serves every save, reload, copy and toggle
        /// handler below, so it must exist before any of them can run.
        /// </summary>
        private ViewModel.Config vm;

        /// <summary>
        /// Регулярное выражение для быстрого редактирования.
        /// </summary>
        private Regex regPswd = new Regex("[0-9]");                   // Для быстрого редактирования сообщений тревоги.

        private IContainer components;

        #endregion

        #region Элементы управления
        /// <summary>
        /// The controls are public, so code outside the form, such as the view model that receives
        /// this form, can read and set them directly.
        /// </summary>
        public TabControl tabControl1;
        public TabPage tabPage2;
        public TabPage tabPage3;
        public GroupBox grbSetup2;
        public Button btnCloudSave;
        public TextBox txtSoftwareKey;
        public Label label30;
        public TextBox txtCompanyUid;
        public Label label29;
        public TabPage tabPage1;
        public GroupBox groupBox2;
        public Button btnSetupOutServSave;
        public Label label64;
        public Label label62;
        public TextBox txtServerHost;
        public CheckBox chkSurgardEnable;
        public Label label12;
        public TextBox txtServerPort;
        public TabPage tabPage4;
        public GroupBox groupBox4;
        public CheckBox chkAutoRun;
        public Label label14;
        public CheckBox chkAlarmSound;
        public Label label4;
        public CheckBox chkSendSurgardRecovery;
        public Label label10;
        public Label label13;
        public Label label11;
        public Button btnCopyKeyApi;
        public TextBox txtKeyApi;
        public CheckBox chkAlarmPush;
        public Label label16;
        public CheckBox chkLocationLog;
        public Label label17;
        public Label label18;
        public RadioButton rdMapGoogle;
        public RadioButton rdMapYandex;
        private ImageList imageList1;
        public TextBox txtCodeRecovery;
        public Label label19;
        public Label label20;
        public TextBox txtCodeAlarm;
        public GroupBox groupBox6;
        public ComboBox cmbComSpeed2;
        public Label label24;
        public CheckBox chkModem2Enabled;
        public Label lbModemGsmStatus2;
        public Label lbModemLevel2;
        public Label lbModelName2;
        public Label label28;
        public Label label31;
        public Label lbModemStatus2;
        public Label label33;
        public Label label34;
        public Button btnModemSave2;
        public Button btnComScan2;
        public ComboBox cmbComPortsPoint;
        public Label label35;
        public GroupBox groupBox1;
        public ComboBox cmbComSpeed;
        public Label label23;
        public CheckBox chkModemEnabled;
        public Label lbModemGsmStatus;
        public Label lbModemLevel;
        public Label lbModelName;
        public Label label8;
        public Label label6;
        public Label lbModemStatus;
        public Label label7;
        public Label label9;
        public Button btnModemSave;
        public Button btnComScan;
        public ComboBox cmbComPorts;
        public Label label5;
        public Label label25;
        public TextBox txtPhoneAlarm;
        public TextBox txtCodePointFail;
        public Label label26;
        public Label label27;
        public TextBox txtCodePoint;
        public CheckBox chkTopWindow;
        public Label label32;
        public CheckBox chkSendSurgardModemState;
        public Label label36;
        #endregion

        #region Конструктор
        /// <summary>
        /// Конструктор
        /// </summary>
        public FormConfig()
        {
            // Runs first so that the controls exist before the view model is given this form.
            InitializeComponent();

            // Takes the icon associated with the running executable file, so the window shows the
            // application's own icon.
            Icon = System.Drawing.Icon.ExtractAssociatedIcon(Application.ExecutablePath);

            vm = new ViewModel.Config(this);
        }
        #endregion

        #region Панель настроек
        #region Конфигурация
        private void btnCloudSave_Click(object sender, EventArgs e)          ///Сохранить конфигурацию.
        {
            vm.Set_Cloud();                                               
        }
        private void btnReloadConfig_Click(object sender, EventArgs e)        ///Перезагрузка конфигурации.
        {
            vm.InitData();                                                            
        }

        /// <summary>
        /// CheckedChanged fires for changes made in code as well as clicks, so any code that sets
        /// Checked also triggers this view model call.
        /// </summary>
        private void chkAutoRun_CheckedChanged(object sender, EventArgs e)   ///Включить/Выключить Режим «Автозагрузка»
        {
            vm.Set_AutoRun();
        }

        private void chkAlarm_Sound_CheckedChanged(object sender, EventArgs e)     ///Включить/Выключить Режим «Тревожный звуковой сигнал»
        {
            vm.Set_Sound();
        }

        private void chkAlarm_Push_CheckedChanged(object sender, EventArgs e) ///Включить/Выключить Режим «Push-уведомления о тревоге»
        {
            vm.Set_Push();
        }

        private void chkLocationLog_CheckedChanged(object sender, EventArgs e) ///Включить/Выключить Режим «Журнал местоположения»
        {
            vm.Set_LocationLog();
        }
        #endregion

        #region Учётная запись
        private void txtCompanyUid_TextChanged(object sender, EventArgs e)   ///Фильтрация Uid компании.
        {
            // The cursor position is read before the text is replaced, because assigning Text
            // resets the selection.
            int intCursor = txtCompanyUid.SelectionStart;

            string sText = txtCompanyUid.Text.Trim();

            // The length limit is the digit count of int.MaxValue, which is 10, and the filter can
            // move the cursor through the ref argument. Assigning a different Text raises
            // TextChanged again, and that second pass receives text that is already filtered.
            txtCompanyUid.Text = StringIsNum.FilterInt(sText, ref intCursor, int.MaxValue.ToString().Length, false);

            txtCompanyUid.SelectionStart = intCursor;
        }
        #endregion

        #region Настройки ПЦН

        private void chkSurgardEnable_CheckedChanged(object sender, EventArgs e) ///Включить/Выключить передачу событий на ПЦН
        {
            // Each dependent control is enabled only while the checkbox is checked, so unchecking
            // greys out the host, port and the two extra send options together.
            chkSendSurgardRecovery.Enabled = chkSurgardEnable.Checked;

            txtServerHost.Enabled = chkSurgardEnable.Checked;                                       // Имя ПЦН

            txtServerPort.Enabled = chkSurgardEnable.Checked;

            chkSendSurgardModemState.Enabled = chkSurgardEnable.Checked;
        }

        private void btnSetupOutServSave_Click(object sender, EventArgs e)   ///Сохранить настройки ПЦН.
        {
            vm.Set_Surgard();
        }
        #endregion
        #endregion

        #region Панель Сервис
        #region ПЦН
        private void lnkServerGateway_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)      //Переход по ссылке.
        {
            try
            {
                // Hands the address to the system shell. Any failure, such as no registered
                // handler, is caught and shown with the full exception text instead of closing the
                // form.
                System.Diagnostics.Process.Start(@"https://portal.monitoring.example");
            }
            catch (Exception ex)
            {
                MessageBox.Show(@"Не удалось открыть ссылку! Ошибка: " + ex.ToString(), @"Ошибка!");
            }
        }
        #endregion

        private void btnCopyKeyApi_Click(object sender, EventArgs e)                     //Копировать ключ API.
        {
            vm.Copy_KeyApi();
        }
        #endregion

        #region Панель Модем
        private void btnComScan_Click(object sender, EventArgs e)                        //Обновляет список COM-портов.
        {
            // The scan result replaces the list completely. Clear also drops the current
            // selection, so a port must be chosen again after each scan.
            var tmpPorts = CYSANIX.GSM.Terminal.GetSerialPort();                        // Список доступных портов

            cmbComPorts.Items.Clear();

            cmbComPorts.Items.AddRange(tmpPorts.ToArray());
        }

        private void btnModemSave_Click(object sender, EventArgs e)                      //Сохранить настройки первого модема.
        {
            vm.Set_ModemAlarm();
        }

        private void btnComScan2_Click(object sender, EventArgs e)                   //Обновляет список COM-портов второго модема.
        {
            // Same rescan as for the first modem, but it fills only the second modem's port list.
            var tmpPorts = CYSANIX.GSM.Terminal.GetSerialPort();                        // Список доступных портов

            cmbComPortsPoint.Items.Clear();

            cmbComPortsPoint.Items.AddRange(tmpPorts.ToArray());
        }

        private void btnModemSave2_Click(object sender, EventArgs e)                     //Сохранить настройки второго модема.
        {
            vm.Set_ModemPoint();
        }

        private void txtCodeAlarm_TextChanged(object sender, EventArgs e)                //Фильтрация кода тревоги.
        {
            string sTemp = "";

            // Keeps digits only, for example "12a345" becomes "12345", which is then cut to "1234"
            // below.
            for (int intOne = 0; intOne < txtCodeAlarm.Text.Length; intOne++)       // Фильтрация символов
            {
                if (regPswd.IsMatch(txtCodeAlarm.Text.Substring(intOne, 1)))
                    sTemp += txtCodeAlarm.Text.Substring(intOne, 1);
            }

            if (sTemp.Length > 4)
                sTemp = sTemp.Substring(0, 4);

            // Assigning the filtered text raises TextChanged once more with digits only, which
            // leaves the text unchanged.
            txtCodeAlarm.Text = sTemp;

            // The cursor is always placed at the end, so an edit in the middle of the code moves
            // the cursor to the end.
            txtCodeAlarm.SelectionStart = txtCodeAlarm.Text.Length;
        }
        
        private void txtCodeRestore_TextChanged(object sender, EventArgs e)             //Фильтрация кода восстановления.
        {
            string sCodes = "";

            // Same four-digit filter as the alarm code, applied to txtCodeRecovery.
            for (int intOne = 0; intOne < txtCodeRecovery.Text.Length; intOne++)    // Фильтрация символов
            {
                if (regPswd.IsMatch(txtCodeRecovery.Text.Substring(intOne, 1)))
                    sCodes += txtCodeRecovery.Text.Substring(intOne, 1);
            }

            if (sCodes.Length > 4)
                sCodes = sCodes.Substring(0, 4);

            txtCodeRecovery.Text = sCodes;

            txtCodeRecovery.SelectionStart = txtCodeRecovery.Text.Length;
        }

        private void txtPhoneAlarm_TextChanged(object sender, EventArgs e)               //Фильтрация номера телефона.
        {
            string sPhone = "";

            // The cursor is kept as it was typed and counts any characters the filter then
            // removes. It is adjusted only for a prepended 7 and clamped to the new length.
            int intCursor = txtPhoneAlarm.SelectionStart;

            for (int intOne = 0; intOne < txtPhoneAlarm.Text.Length; intOne++)      // Только цифры
            {
                int intDigit;

                // A one-character TryParse succeeds only for a single digit, so spaces, brackets,
                // dashes and plus signs are dropped.
                if (int.TryParse(txtPhoneAlarm.Text.Substring(intOne, 1), out intDigit))
                    sPhone += txtPhoneAlarm.Text.Substring(intOne, 1);
            }

            if (sPhone.Length > 0)
            {
                // A leading 8 becomes 7 only when there is a single digit or exactly 11 digits.
                // For example, "8 (912) 345-67-89" gives "89123456789" and then "79123456789",
                // while a pasted "89" is not converted and becomes "789" at the next step.
                if ((sPhone.Length == 1 || sPhone.Length == 11) && sPhone.Substring(0, 1) == "8")
                    sPhone = "7" + sPhone.Substring(1);

                // Any number that does not start with 7 gets 7 prepended. For example,
                // "9123456789" (10 digits) becomes "79123456789" and the cursor moves one place
                // right.
                if (sPhone.Substring(0, 1) != "7")
                {
                    sPhone = "7" + sPhone;

                    intCursor++;
                }
            }

            // The length is cut after the prefix is added, so 11 digits starting with 9 become 12
            // and lose their last digit.
            if (sPhone.Length > 11)
                txtPhoneAlarm.Text = sPhone.Substring(0, 11);
            else
                txtPhoneAlarm.Text = sPhone;

            txtPhoneAlarm.SelectionStart = intCursor > txtPhoneAlarm.Text.Length ? txtPhoneAlarm.Text.Length : intCursor;
        }
        #endregion

        #region Настройка карт
        private void rdMapYandex_CheckedChanged(object sender, EventArgs e)              //Выбран «Яндекс»
        {
            // Switching the selection raises CheckedChanged on both radio buttons. The Checked
            // guard makes Set_MapProvider run once, from the button that was just selected.
            if (rdMapYandex.Checked)
            {
                vm.Set_MapProvider();
            }
        }

        private void rdMapGoogle_CheckedChanged(object sender, EventArgs e)              //Выбран «Google»
        {
            if (rdMapGoogle.Checked)
            {
                vm.Set_MapProvider();
            }
        }
        #endregion

        #region Кнопки нажатия
        private void txtCodePoint_TextChanged(object sender, EventArgs e)                //Фильтрация кода пульта.
        {
            string sTemp = "";

            // Same four-digit filter and cursor-to-end behaviour as the alarm and recovery codes.
            for (int intOne = 0; intOne < txtCodePoint.Text.Length; intOne++)       // Фильтрация символов
            {
                if (regPswd.IsMatch(txtCodePoint.Text.Substring(intOne, 1)))
                    sTemp += txtCodePoint.Text.Substring(intOne, 1);
            }

            if (sTemp.Length > 4)
                sTemp = sTemp.Substring(0, 4);

            txtCodePoint.Text = sTemp;

            txtCodePoint.SelectionStart = txtCodePoint.Text.Length;
        }
        #endregion

        #region Сообщения от компонентов
        private void FormConfig_Load(object sender, EventArgs e)
        {
            // Loads the settings when the form is first shown, through the same call as the reload
            // button.
            vm.InitData();
        }

        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private void txtSoftwareKey_TextChanged(object sender, EventArgs e)
        {
        }

        private void chkSendSurgardRecovery_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void txtKeyApi_TextChanged(object sender, EventArgs e)
        {
        }

        private void chkSendSurgardModemState_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void txtHostAlarm_TextChanged(object sender, EventArgs e)
        {
        }

        private void txtHostPortAlarm_TextChanged(object sender, EventArgs e)
        {
        }
        #endregion
    }
}
