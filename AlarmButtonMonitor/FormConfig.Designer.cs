namespace AlarmButtonMonitor
{
    partial class FormConfig
    {
        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormConfig));
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.grbSetup2 = new System.Windows.Forms.GroupBox();
            this.lnkServerGateway = new System.Windows.Forms.LinkLabel();
            this.btnCloudSave = new System.Windows.Forms.Button();
            this.txtSoftwareKey = new System.Windows.Forms.TextBox();
            this.label30 = new System.Windows.Forms.Label();
            this.txtCompanyUid = new System.Windows.Forms.TextBox();
            this.label29 = new System.Windows.Forms.Label();
            this.tabPageModems = new System.Windows.Forms.TabPage();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.cmbComSpeed2 = new System.Windows.Forms.ComboBox();
            this.label24 = new System.Windows.Forms.Label();
            this.chkModem2Enabled = new System.Windows.Forms.CheckBox();
            this.lbModemGsmStatus2 = new System.Windows.Forms.Label();
            this.lbModemLevel2 = new System.Windows.Forms.Label();
            this.lbModelName2 = new System.Windows.Forms.Label();
            this.label28 = new System.Windows.Forms.Label();
            this.label31 = new System.Windows.Forms.Label();
            this.lbModemStatus2 = new System.Windows.Forms.Label();
            this.label33 = new System.Windows.Forms.Label();
            this.label34 = new System.Windows.Forms.Label();
            this.btnModemSave2 = new System.Windows.Forms.Button();
            this.btnComScan2 = new System.Windows.Forms.Button();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.cmbComPortsPoint = new System.Windows.Forms.ComboBox();
            this.label35 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.txtPhoneAlarm = new System.Windows.Forms.TextBox();
            this.label25 = new System.Windows.Forms.Label();
            this.cmbComSpeed = new System.Windows.Forms.ComboBox();
            this.label23 = new System.Windows.Forms.Label();
            this.chkModemEnabled = new System.Windows.Forms.CheckBox();
            this.lbModemGsmStatus = new System.Windows.Forms.Label();
            this.lbModemLevel = new System.Windows.Forms.Label();
            this.lbModelName = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.lbModemStatus = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.btnModemSave = new System.Windows.Forms.Button();
            this.btnComScan = new System.Windows.Forms.Button();
            this.cmbComPorts = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.chkSendSurgardModemState = new System.Windows.Forms.CheckBox();
            this.label36 = new System.Windows.Forms.Label();
            this.txtCodePointFail = new System.Windows.Forms.TextBox();
            this.label26 = new System.Windows.Forms.Label();
            this.label27 = new System.Windows.Forms.Label();
            this.txtCodePoint = new System.Windows.Forms.TextBox();
            this.lbInfo = new System.Windows.Forms.Label();
            this.lbManufacturer = new System.Windows.Forms.Label();
            this.txtCodeRecovery = new System.Windows.Forms.TextBox();
            this.label19 = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.txtCodeAlarm = new System.Windows.Forms.TextBox();
            this.txtServerPort = new System.Windows.Forms.TextBox();
            this.chkSendSurgardRecovery = new System.Windows.Forms.CheckBox();
            this.chkSurgardEnable = new System.Windows.Forms.CheckBox();
            this.label10 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.btnSetupOutServSave = new System.Windows.Forms.Button();
            this.label64 = new System.Windows.Forms.Label();
            this.label62 = new System.Windows.Forms.Label();
            this.txtServerHost = new System.Windows.Forms.TextBox();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.grbApi = new System.Windows.Forms.GroupBox();
            this.lbLocationSource = new System.Windows.Forms.Label();
            this.btnCopyKeyApi = new System.Windows.Forms.Button();
            this.txtKeyApi = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.txtApiUid = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.chkTopWindow = new System.Windows.Forms.CheckBox();
            this.label32 = new System.Windows.Forms.Label();
            this.rdMapYandex = new System.Windows.Forms.RadioButton();
            this.rdMapGoogle = new System.Windows.Forms.RadioButton();
            this.label18 = new System.Windows.Forms.Label();
            this.chkLocationLog = new System.Windows.Forms.CheckBox();
            this.chkAlarmPush = new System.Windows.Forms.CheckBox();
            this.label17 = new System.Windows.Forms.Label();
            this.chkAlarmSound = new System.Windows.Forms.CheckBox();
            this.label16 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.chkAutoRun = new System.Windows.Forms.CheckBox();
            this.label14 = new System.Windows.Forms.Label();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.tabControl1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.grbSetup2.SuspendLayout();
            this.tabPageModems.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.tabPage4.SuspendLayout();
            this.grbApi.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPageModems);
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage4);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(515, 439);
            this.tabControl1.TabIndex = 0;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.grbSetup2);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(507, 413);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Дополнительная кнопка";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // grbSetup2
            // 
            this.grbSetup2.Controls.Add(this.lnkServerGateway);
            this.grbSetup2.Controls.Add(this.btnCloudSave);
            this.grbSetup2.Controls.Add(this.txtSoftwareKey);
            this.grbSetup2.Controls.Add(this.label30);
            this.grbSetup2.Controls.Add(this.txtCompanyUid);
            this.grbSetup2.Controls.Add(this.label29);
            this.grbSetup2.Location = new System.Drawing.Point(8, 6);
            this.grbSetup2.Name = "grbSetup2";
            this.grbSetup2.Size = new System.Drawing.Size(492, 114);
            this.grbSetup2.TabIndex = 2;
            this.grbSetup2.TabStop = false;
            this.grbSetup2.Text = " Параметры \"эталонной кнопки\" ";
            // 
            // lnkServerGateway
            // 
            this.lnkServerGateway.AutoSize = true;
            this.lnkServerGateway.LinkColor = System.Drawing.Color.Fuchsia;
            this.lnkServerGateway.Location = new System.Drawing.Point(20, 89);
            this.lnkServerGateway.Name = "lnkServerGateway";
            this.lnkServerGateway.Size = new System.Drawing.Size(90, 13);
            this.lnkServerGateway.TabIndex = 8;
            this.lnkServerGateway.TabStop = true;
            this.lnkServerGateway.Text = "Шлюз к серверу";
            this.lnkServerGateway.VisitedLinkColor = System.Drawing.Color.FromArgb(255, 128, 255);
            this.lnkServerGateway.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkServerGateway_LinkClicked);
            // 
            // btnCloudSave
            // 
            this.btnCloudSave.Location = new System.Drawing.Point(388, 84);
            this.btnCloudSave.Name = "btnCloudSave";
            this.btnCloudSave.Size = new System.Drawing.Size(91, 23);
            this.btnCloudSave.TabIndex = 6;
            this.btnCloudSave.Text = "Сохранить";
            this.btnCloudSave.UseVisualStyleBackColor = true;
            this.btnCloudSave.Click += new System.EventHandler(this.btnCloudSave_Click);
            // 
            // txtSoftwareKey
            // 
            this.txtSoftwareKey.Location = new System.Drawing.Point(301, 52);
            this.txtSoftwareKey.Name = "txtSoftwareKey";
            this.txtSoftwareKey.Size = new System.Drawing.Size(177, 20);
            this.txtSoftwareKey.TabIndex = 5;
            this.txtSoftwareKey.TextChanged += new System.EventHandler(this.txtSoftwareKey_TextChanged);
            // 
            // label30
            // 
            this.label30.AutoSize = true;
            this.label30.Location = new System.Drawing.Point(20, 55);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(181, 13);
            this.label30.TabIndex = 0;
            this.label30.Text = "Комплекс тревога/восстановление";
            // 
            // txtCompanyUid
            // 
            this.txtCompanyUid.Location = new System.Drawing.Point(301, 19);
            this.txtCompanyUid.Name = "txtCompanyUid";
            this.txtCompanyUid.Size = new System.Drawing.Size(177, 20);
            this.txtCompanyUid.TabIndex = 4;
            this.txtCompanyUid.TextChanged += new System.EventHandler(this.txtCompanyUid_TextChanged);
            // 
            // label29
            // 
            this.label29.AutoSize = true;
            this.label29.Location = new System.Drawing.Point(20, 26);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(208, 13);
            this.label29.TabIndex = 0;
            this.label29.Text = "Модель канала связи";
            // 
            // tabPageModems
            // 
            this.tabPageModems.Controls.Add(this.groupBox6);
            this.tabPageModems.Controls.Add(this.groupBox1);
            this.tabPageModems.Location = new System.Drawing.Point(4, 22);
            this.tabPageModems.Name = "tabPageModems";
            this.tabPageModems.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageModems.Size = new System.Drawing.Size(507, 413);
            this.tabPageModems.TabIndex = 4;
            this.tabPageModems.Text = "Оборудование";
            this.tabPageModems.UseVisualStyleBackColor = true;
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.cmbComSpeed2);
            this.groupBox6.Controls.Add(this.label24);
            this.groupBox6.Controls.Add(this.chkModem2Enabled);
            this.groupBox6.Controls.Add(this.lbModemGsmStatus2);
            this.groupBox6.Controls.Add(this.lbModemLevel2);
            this.groupBox6.Controls.Add(this.lbModelName2);
            this.groupBox6.Controls.Add(this.label28);
            this.groupBox6.Controls.Add(this.label31);
            this.groupBox6.Controls.Add(this.lbModemStatus2);
            this.groupBox6.Controls.Add(this.label33);
            this.groupBox6.Controls.Add(this.label34);
            this.groupBox6.Controls.Add(this.btnModemSave2);
            this.groupBox6.Controls.Add(this.btnComScan2);
            this.groupBox6.Controls.Add(this.cmbComPortsPoint);
            this.groupBox6.Controls.Add(this.label35);
            this.groupBox6.Location = new System.Drawing.Point(8, 232);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(492, 173);
            this.groupBox6.TabIndex = 24;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = " Сервис определения и передачи местоположения ";
            // 
            // cmbComSpeed2
            // 
            this.cmbComSpeed2.FormattingEnabled = true;
            this.cmbComSpeed2.Items.AddRange(new object[] {
            "9600",
            "19200",
            "33600",
            "38400",
            "56000",
            "57600",
            "64000",
            "76800",
            "115200",
            "125000",
            "312500"});
            this.cmbComSpeed2.Location = new System.Drawing.Point(146, 72);
            this.cmbComSpeed2.Name = "cmbComSpeed2";
            this.cmbComSpeed2.Size = new System.Drawing.Size(91, 21);
            this.cmbComSpeed2.TabIndex = 23;
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Location = new System.Drawing.Point(19, 75);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(99, 13);
            this.label24.TabIndex = 22;
            this.label24.Text = "Порт подключения";
            // 
            // chkModem2Enabled
            // 
            this.chkModem2Enabled.AutoSize = true;
            this.chkModem2Enabled.Location = new System.Drawing.Point(243, 39);
            this.chkModem2Enabled.Name = "chkModem2Enabled";
            this.chkModem2Enabled.Size = new System.Drawing.Size(112, 17);
            this.chkModem2Enabled.TabIndex = 21;
            this.chkModem2Enabled.Text = " ";
            this.chkModem2Enabled.UseVisualStyleBackColor = true;
            // 
            // lbModemGsmStatus2
            // 
            this.lbModemGsmStatus2.AutoSize = true;
            this.lbModemGsmStatus2.Location = new System.Drawing.Point(360, 134);
            this.lbModemGsmStatus2.Name = "lbModemGsmStatus2";
            this.lbModemGsmStatus2.Size = new System.Drawing.Size(10, 13);
            this.lbModemGsmStatus2.TabIndex = 13;
            this.lbModemGsmStatus2.Text = "---";
            // 
            // lbModemLevel2
            // 
            this.lbModemLevel2.AutoSize = true;
            this.lbModemLevel2.Location = new System.Drawing.Point(360, 109);
            this.lbModemLevel2.Name = "lbModemLevel2";
            this.lbModemLevel2.Size = new System.Drawing.Size(10, 13);
            this.lbModemLevel2.TabIndex = 14;
            this.lbModemLevel2.Text = "---";
            // 
            // lbModelName2
            // 
            this.lbModelName2.AutoSize = true;
            this.lbModelName2.Location = new System.Drawing.Point(143, 134);
            this.lbModelName2.Name = "lbModelName2";
            this.lbModelName2.Size = new System.Drawing.Size(10, 13);
            this.lbModelName2.TabIndex = 15;
            this.lbModelName2.Text = "---";
            // 
            // label28
            // 
            this.label28.AutoSize = true;
            this.label28.Location = new System.Drawing.Point(240, 134);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(90, 13);
            this.label28.TabIndex = 16;
            this.label28.Text = "Состояние модуля";
            // 
            // label31
            // 
            this.label31.AutoSize = true;
            this.label31.Location = new System.Drawing.Point(240, 109);
            this.label31.Name = "label31";
            this.label31.Size = new System.Drawing.Size(98, 13);
            this.label31.TabIndex = 17;
            this.label31.Text = "Состояние каналa";
            // 
            // lbModemStatus2
            // 
            this.lbModemStatus2.AutoSize = true;
            this.lbModemStatus2.Location = new System.Drawing.Point(143, 109);
            this.lbModemStatus2.Name = "lbModemStatus2";
            this.lbModemStatus2.Size = new System.Drawing.Size(10, 13);
            this.lbModemStatus2.TabIndex = 18;
            this.lbModemStatus2.Text = "---";
            // 
            // label33
            // 
            this.label33.AutoSize = true;
            this.label33.Location = new System.Drawing.Point(19, 134);
            this.label33.Name = "label33";
            this.label33.Size = new System.Drawing.Size(92, 13);
            this.label33.TabIndex = 19;
            this.label33.Text = "Модем оборудов";
            // 
            // label34
            // 
            this.label34.AutoSize = true;
            this.label34.Location = new System.Drawing.Point(19, 109);
            this.label34.Name = "label34";
            this.label34.Size = new System.Drawing.Size(87, 13);
            this.label34.TabIndex = 20;
            this.label34.Text = "Уровень сигнала";
            // 
            // btnModemSave2
            // 
            this.btnModemSave2.Location = new System.Drawing.Point(387, 35);
            this.btnModemSave2.Name = "btnModemSave2";
            this.btnModemSave2.Size = new System.Drawing.Size(90, 23);
            this.btnModemSave2.TabIndex = 7;
            this.btnModemSave2.Text = "Сохранить";
            this.btnModemSave2.UseVisualStyleBackColor = true;
            this.btnModemSave2.Click += new System.EventHandler(this.btnModemSave2_Click);
            // 
            // btnComScan2
            // 
            this.btnComScan2.ImageIndex = 0;
            this.btnComScan2.ImageList = this.imageList1;
            this.btnComScan2.Location = new System.Drawing.Point(214, 35);
            this.btnComScan2.Name = "btnComScan2";
            this.btnComScan2.Size = new System.Drawing.Size(23, 23);
            this.btnComScan2.TabIndex = 6;
            this.btnComScan2.UseVisualStyleBackColor = true;
            this.btnComScan2.Click += new System.EventHandler(this.btnComScan2_Click);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "magnifier-200.png");
            // 
            // cmbComPortsPoint
            // 
            this.cmbComPortsPoint.FormattingEnabled = true;
            this.cmbComPortsPoint.Location = new System.Drawing.Point(146, 37);
            this.cmbComPortsPoint.Name = "cmbComPortsPoint";
            this.cmbComPortsPoint.Size = new System.Drawing.Size(62, 21);
            this.cmbComPortsPoint.TabIndex = 5;
            // 
            // label35
            // 
            this.label35.AutoSize = true;
            this.label35.Location = new System.Drawing.Point(19, 40);
            this.label35.Name = "label35";
            this.label35.Size = new System.Drawing.Size(113, 13);
            this.label35.TabIndex = 4;
            this.label35.Text = "Канал на диспетчер";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.txtPhoneAlarm);
            this.groupBox1.Controls.Add(this.label25);
            this.groupBox1.Controls.Add(this.cmbComSpeed);
            this.groupBox1.Controls.Add(this.label23);
            this.groupBox1.Controls.Add(this.chkModemEnabled);
            this.groupBox1.Controls.Add(this.lbModemGsmStatus);
            this.groupBox1.Controls.Add(this.lbModemLevel);
            this.groupBox1.Controls.Add(this.lbModelName);
            this.groupBox1.Controls.Add(this.label8);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.lbModemStatus);
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Controls.Add(this.label9);
            this.groupBox1.Controls.Add(this.btnModemSave);
            this.groupBox1.Controls.Add(this.btnComScan);
            this.groupBox1.Controls.Add(this.cmbComPorts);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Location = new System.Drawing.Point(8, 6);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(492, 220);
            this.groupBox1.TabIndex = 3;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = " Параметры \"эталонной кнопки\" ";
            // 
            // txtPhoneAlarm
            // 
            this.txtPhoneAlarm.Location = new System.Drawing.Point(146, 107);
            this.txtPhoneAlarm.Name = "txtPhoneAlarm";
            this.txtPhoneAlarm.Size = new System.Drawing.Size(192, 20);
            this.txtPhoneAlarm.TabIndex = 25;
            this.txtPhoneAlarm.TextChanged += new System.EventHandler(this.txtPhoneAlarm_TextChanged);
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Location = new System.Drawing.Point(19, 110);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(89, 13);
            this.label25.TabIndex = 24;
            this.label25.Text = "Порт тревоги на";
            // 
            // cmbComSpeed
            // 
            this.cmbComSpeed.FormattingEnabled = true;
            this.cmbComSpeed.Items.AddRange(new object[] {
            "9600",
            "19200",
            "33600",
            "38400",
            "56000",
            "57600",
            "64000",
            "76800",
            "115200",
            "125000",
            "312500"});
            this.cmbComSpeed.Location = new System.Drawing.Point(146, 72);
            this.cmbComSpeed.Name = "cmbComSpeed";
            this.cmbComSpeed.Size = new System.Drawing.Size(91, 21);
            this.cmbComSpeed.TabIndex = 23;
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point(19, 75);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(99, 13);
            this.label23.TabIndex = 22;
            this.label23.Text = "Порт подключения";
            // 
            // chkModemEnabled
            // 
            this.chkModemEnabled.AutoSize = true;
            this.chkModemEnabled.Location = new System.Drawing.Point(243, 39);
            this.chkModemEnabled.Name = "chkModemEnabled";
            this.chkModemEnabled.Size = new System.Drawing.Size(112, 17);
            this.chkModemEnabled.TabIndex = 21;
            this.chkModemEnabled.Text = " ";
            this.chkModemEnabled.UseVisualStyleBackColor = true;
            // 
            // lbModemGsmStatus
            // 
            this.lbModemGsmStatus.AutoSize = true;
            this.lbModemGsmStatus.Location = new System.Drawing.Point(360, 173);
            this.lbModemGsmStatus.Name = "lbModemGsmStatus";
            this.lbModemGsmStatus.Size = new System.Drawing.Size(10, 13);
            this.lbModemGsmStatus.TabIndex = 13;
            this.lbModemGsmStatus.Text = "---";
            // 
            // lbModemLevel
            // 
            this.lbModemLevel.AutoSize = true;
            this.lbModemLevel.Location = new System.Drawing.Point(360, 148);
            this.lbModemLevel.Name = "lbModemLevel";
            this.lbModemLevel.Size = new System.Drawing.Size(10, 13);
            this.lbModemLevel.TabIndex = 14;
            this.lbModemLevel.Text = "---";
            // 
            // lbModelName
            // 
            this.lbModelName.AutoSize = true;
            this.lbModelName.Location = new System.Drawing.Point(143, 173);
            this.lbModelName.Name = "lbModelName";
            this.lbModelName.Size = new System.Drawing.Size(10, 13);
            this.lbModelName.TabIndex = 15;
            this.lbModelName.Text = "---";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(240, 173);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(90, 13);
            this.label8.TabIndex = 16;
            this.label8.Text = "Состояние модуля";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(240, 148);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(98, 13);
            this.label6.TabIndex = 17;
            this.label6.Text = "Состояние каналa";
            // 
            // lbModemStatus
            // 
            this.lbModemStatus.AutoSize = true;
            this.lbModemStatus.Location = new System.Drawing.Point(143, 148);
            this.lbModemStatus.Name = "lbModemStatus";
            this.lbModemStatus.Size = new System.Drawing.Size(10, 13);
            this.lbModemStatus.TabIndex = 18;
            this.lbModemStatus.Text = "---";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(19, 173);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(92, 13);
            this.label7.TabIndex = 19;
            this.label7.Text = "Модем оборудов";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(19, 148);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(87, 13);
            this.label9.TabIndex = 20;
            this.label9.Text = "Уровень сигнала";
            // 
            // btnModemSave
            // 
            this.btnModemSave.Location = new System.Drawing.Point(387, 35);
            this.btnModemSave.Name = "btnModemSave";
            this.btnModemSave.Size = new System.Drawing.Size(90, 23);
            this.btnModemSave.TabIndex = 7;
            this.btnModemSave.Text = "Сохранить";
            this.btnModemSave.UseVisualStyleBackColor = true;
            this.btnModemSave.Click += new System.EventHandler(this.btnModemSave_Click);
            // 
            // btnComScan
            // 
            this.btnComScan.ImageIndex = 0;
            this.btnComScan.ImageList = this.imageList1;
            this.btnComScan.Location = new System.Drawing.Point(214, 35);
            this.btnComScan.Name = "btnComScan";
            this.btnComScan.Size = new System.Drawing.Size(23, 23);
            this.btnComScan.TabIndex = 6;
            this.btnComScan.UseVisualStyleBackColor = true;
            this.btnComScan.Click += new System.EventHandler(this.btnComScan_Click);
            // 
            // cmbComPorts
            // 
            this.cmbComPorts.FormattingEnabled = true;
            this.cmbComPorts.Location = new System.Drawing.Point(146, 37);
            this.cmbComPorts.Name = "cmbComPorts";
            this.cmbComPorts.Size = new System.Drawing.Size(62, 21);
            this.cmbComPorts.TabIndex = 5;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(19, 40);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(113, 13);
            this.label5.TabIndex = 4;
            this.label5.Text = "Канал на диспетчер";
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.groupBox2);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(507, 413);
            this.tabPage1.TabIndex = 2;
            this.tabPage1.Text = "Тревожная кнопка";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.chkSendSurgardModemState);
            this.groupBox2.Controls.Add(this.label36);
            this.groupBox2.Controls.Add(this.txtCodePointFail);
            this.groupBox2.Controls.Add(this.label26);
            this.groupBox2.Controls.Add(this.label27);
            this.groupBox2.Controls.Add(this.txtCodePoint);
            this.groupBox2.Controls.Add(this.lbInfo);
            this.groupBox2.Controls.Add(this.lbManufacturer);
            this.groupBox2.Controls.Add(this.txtCodeRecovery);
            this.groupBox2.Controls.Add(this.label19);
            this.groupBox2.Controls.Add(this.label20);
            this.groupBox2.Controls.Add(this.txtCodeAlarm);
            this.groupBox2.Controls.Add(this.txtServerPort);
            this.groupBox2.Controls.Add(this.chkSendSurgardRecovery);
            this.groupBox2.Controls.Add(this.chkSurgardEnable);
            this.groupBox2.Controls.Add(this.label10);
            this.groupBox2.Controls.Add(this.label12);
            this.groupBox2.Controls.Add(this.btnSetupOutServSave);
            this.groupBox2.Controls.Add(this.label64);
            this.groupBox2.Controls.Add(this.label62);
            this.groupBox2.Controls.Add(this.txtServerHost);
            this.groupBox2.Location = new System.Drawing.Point(8, 6);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(492, 399);
            this.groupBox2.TabIndex = 3;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = " Трансляция тревожных и информационных сообщений ";
            // 
            // chkSendSurgardModemState
            // 
            this.chkSendSurgardModemState.AutoSize = true;
            this.chkSendSurgardModemState.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chkSendSurgardModemState.Location = new System.Drawing.Point(301, 69);
            this.chkSendSurgardModemState.Name = "chkSendSurgardModemState";
            this.chkSendSurgardModemState.Size = new System.Drawing.Size(15, 14);
            this.chkSendSurgardModemState.TabIndex = 50;
            this.chkSendSurgardModemState.UseVisualStyleBackColor = true;
            // 
            // label36
            // 
            this.label36.AutoSize = true;
            this.label36.Location = new System.Drawing.Point(20, 69);
            this.label36.Name = "label36";
            this.label36.Size = new System.Drawing.Size(201, 13);
            this.label36.TabIndex = 49;
            this.label36.Text = "Слать тревожные сообщения на TCP";
            // 
            // txtCodePointFail
            // 
            this.txtCodePointFail.Location = new System.Drawing.Point(301, 196);
            this.txtCodePointFail.Name = "txtCodePointFail";
            this.txtCodePointFail.Size = new System.Drawing.Size(50, 20);
            this.txtCodePointFail.TabIndex = 48;
            this.txtCodePointFail.TextChanged += new System.EventHandler(this.txtCodePointFail_TextChanged);
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Location = new System.Drawing.Point(20, 165);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(137, 13);
            this.label26.TabIndex = 45;
            this.label26.Text = "ID точки (залипон) AM-..";
            // 
            // label27
            // 
            this.label27.AutoSize = true;
            this.label27.Location = new System.Drawing.Point(20, 199);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(196, 13);
            this.label27.TabIndex = 46;
            this.label27.Text = "Слать в GPS локатор GMX";
            // 
            // txtCodePoint
            // 
            this.txtCodePoint.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.txtCodePoint.Location = new System.Drawing.Point(301, 162);
            this.txtCodePoint.MaximumSize = new System.Drawing.Size(500, 20);
            this.txtCodePoint.Name = "txtCodePoint";
            this.txtCodePoint.Size = new System.Drawing.Size(50, 20);
            this.txtCodePoint.TabIndex = 47;
            this.txtCodePoint.TextChanged += new System.EventHandler(this.txtCodePoint_TextChanged);
            // 
            // lbInfo
            // 
            this.lbInfo.AutoSize = true;
            this.lbInfo.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lbInfo.Location = new System.Drawing.Point(27, 339);
            this.lbInfo.Name = "lbInfo";
            this.lbInfo.Size = new System.Drawing.Size(269, 52);
            this.lbInfo.TabIndex = 44;
            this.lbInfo.Text = "Примечание";
            // 
            // lbManufacturer
            // 
            this.lbManufacturer.AutoSize = true;
            this.lbManufacturer.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lbManufacturer.Location = new System.Drawing.Point(20, 322);
            this.lbManufacturer.Name = "lbManufacturer";
            this.lbManufacturer.Size = new System.Drawing.Size(209, 13);
            this.lbManufacturer.TabIndex = 43;
            this.lbManufacturer.Text = "Канал производителя оборудования";
            // 
            // txtCodeRecovery
            // 
            this.txtCodeRecovery.Location = new System.Drawing.Point(301, 128);
            this.txtCodeRecovery.Name = "txtCodeRecovery";
            this.txtCodeRecovery.Size = new System.Drawing.Size(50, 20);
            this.txtCodeRecovery.TabIndex = 42;
            this.txtCodeRecovery.TextChanged += new System.EventHandler(this.txtCodeRestore_TextChanged);
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(20, 97);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(72, 13);
            this.label19.TabIndex = 39;
            this.label19.Text = "Тел. тревоги";
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(20, 131);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(115, 13);
            this.label20.TabIndex = 40;
            this.label20.Text = "Код тревоги (живуч.)";
            // 
            // txtCodeAlarm
            // 
            this.txtCodeAlarm.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.txtCodeAlarm.Location = new System.Drawing.Point(301, 94);
            this.txtCodeAlarm.MaximumSize = new System.Drawing.Size(500, 20);
            this.txtCodeAlarm.Name = "txtCodeAlarm";
            this.txtCodeAlarm.Size = new System.Drawing.Size(50, 20);
            this.txtCodeAlarm.TabIndex = 41;
            this.txtCodeAlarm.TextChanged += new System.EventHandler(this.txtCodeAlarm_TextChanged);
            // 
            // txtServerPort
            // 
            this.txtServerPort.Location = new System.Drawing.Point(301, 264);
            this.txtServerPort.Name = "txtServerPort";
            this.txtServerPort.Size = new System.Drawing.Size(177, 20);
            this.txtServerPort.TabIndex = 38;
            this.txtServerPort.TextChanged += new System.EventHandler(this.txtHostPortAlarm_TextChanged);
            // 
            // chkSendSurgardRecovery
            // 
            this.chkSendSurgardRecovery.AutoSize = true;
            this.chkSendSurgardRecovery.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chkSendSurgardRecovery.Location = new System.Drawing.Point(301, 45);
            this.chkSendSurgardRecovery.Name = "chkSendSurgardRecovery";
            this.chkSendSurgardRecovery.Size = new System.Drawing.Size(15, 14);
            this.chkSendSurgardRecovery.TabIndex = 37;
            this.chkSendSurgardRecovery.UseVisualStyleBackColor = true;
            // 
            // chkSurgardEnable
            // 
            this.chkSurgardEnable.AutoSize = true;
            this.chkSurgardEnable.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chkSurgardEnable.Location = new System.Drawing.Point(301, 20);
            this.chkSurgardEnable.Name = "chkSurgardEnable";
            this.chkSurgardEnable.Size = new System.Drawing.Size(119, 17);
            this.chkSurgardEnable.TabIndex = 37;
            this.chkSurgardEnable.Text = "Включить отправку";
            this.chkSurgardEnable.UseVisualStyleBackColor = true;
            this.chkSurgardEnable.CheckedChanged += new System.EventHandler(this.chkSurgardEnable_CheckedChanged);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(20, 45);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(181, 13);
            this.label10.TabIndex = 36;
            this.label10.Text = "Модель канала связи";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(20, 21);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(154, 13);
            this.label12.TabIndex = 36;
            this.label12.Text = "Камера на диспетчер UID";
            // 
            // btnSetupOutServSave
            // 
            this.btnSetupOutServSave.Location = new System.Drawing.Point(387, 298);
            this.btnSetupOutServSave.Name = "btnSetupOutServSave";
            this.btnSetupOutServSave.Size = new System.Drawing.Size(91, 23);
            this.btnSetupOutServSave.TabIndex = 6;
            this.btnSetupOutServSave.Text = "Сохранить";
            this.btnSetupOutServSave.UseVisualStyleBackColor = true;
            this.btnSetupOutServSave.Click += new System.EventHandler(this.btnSetupOutServSave_Click);
            // 
            // label64
            // 
            this.label64.AutoSize = true;
            this.label64.Location = new System.Drawing.Point(20, 233);
            this.label64.Name = "label64";
            this.label64.Size = new System.Drawing.Size(86, 13);
            this.label64.TabIndex = 30;
            this.label64.Text = "Карты на сайте";
            // 
            // label62
            // 
            this.label62.AutoSize = true;
            this.label62.Location = new System.Drawing.Point(20, 267);
            this.label62.Name = "label62";
            this.label62.Size = new System.Drawing.Size(165, 13);
            this.label62.TabIndex = 32;
            this.label62.Text = "Ключ";
            // 
            // txtServerHost
            // 
            this.txtServerHost.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.txtServerHost.Location = new System.Drawing.Point(301, 230);
            this.txtServerHost.MaximumSize = new System.Drawing.Size(500, 20);
            this.txtServerHost.Name = "txtServerHost";
            this.txtServerHost.Size = new System.Drawing.Size(177, 20);
            this.txtServerHost.TabIndex = 33;
            this.txtServerHost.TextChanged += new System.EventHandler(this.txtHostAlarm_TextChanged);
            // 
            // tabPage4
            // 
            this.tabPage4.Controls.Add(this.grbApi);
            this.tabPage4.Controls.Add(this.groupBox4);
            this.tabPage4.Location = new System.Drawing.Point(4, 22);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage4.Size = new System.Drawing.Size(507, 413);
            this.tabPage4.TabIndex = 3;
            this.tabPage4.Text = "Настройка сервиса";
            this.tabPage4.UseVisualStyleBackColor = true;
            // 
            // grbApi
            // 
            this.grbApi.Controls.Add(this.lbLocationSource);
            this.grbApi.Controls.Add(this.btnCopyKeyApi);
            this.grbApi.Controls.Add(this.txtKeyApi);
            this.grbApi.Controls.Add(this.label13);
            this.grbApi.Controls.Add(this.txtApiUid);
            this.grbApi.Controls.Add(this.label11);
            this.grbApi.Location = new System.Drawing.Point(9, 208);
            this.grbApi.Name = "grbApi";
            this.grbApi.Size = new System.Drawing.Size(492, 197);
            this.grbApi.TabIndex = 4;
            this.grbApi.TabStop = false;
            this.grbApi.Text = " Интеграция API ";
            // 
            // lbLocationSource
            // 
            this.lbLocationSource.AutoSize = true;
            this.lbLocationSource.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lbLocationSource.Location = new System.Drawing.Point(15, 84);
            this.lbLocationSource.Name = "lbLocationSource";
            this.lbLocationSource.Size = new System.Drawing.Size(379, 13);
            this.lbLocationSource.TabIndex = 13;
            this.lbLocationSource.Text = "Источник местоположения";
            // 
            // btnCopyKeyApi
            // 
            this.btnCopyKeyApi.BackColor = System.Drawing.SystemColors.Control;
            this.btnCopyKeyApi.Location = new System.Drawing.Point(400, 49);
            this.btnCopyKeyApi.Name = "btnCopyKeyApi";
            this.btnCopyKeyApi.Size = new System.Drawing.Size(23, 23);
            this.btnCopyKeyApi.TabIndex = 12;
            this.btnCopyKeyApi.UseVisualStyleBackColor = true;
            this.btnCopyKeyApi.Click += new System.EventHandler(this.btnCopyKeyApi_Click);
            // 
            // txtKeyApi
            // 
            this.txtKeyApi.Location = new System.Drawing.Point(223, 51);
            this.txtKeyApi.Name = "txtKeyApi";
            this.txtKeyApi.ReadOnly = true;
            this.txtKeyApi.Size = new System.Drawing.Size(171, 20);
            this.txtKeyApi.TabIndex = 11;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(14, 54);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(104, 13);
            this.label13.TabIndex = 10;
            this.label13.Text = "ID приложения API";
            // 
            // txtApiUid
            // 
            this.txtApiUid.Location = new System.Drawing.Point(223, 17);
            this.txtApiUid.Name = "txtApiUid";
            this.txtApiUid.ReadOnly = true;
            this.txtApiUid.Size = new System.Drawing.Size(74, 20);
            this.txtApiUid.TabIndex = 11;
            this.txtApiUid.Text = "0";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(14, 24);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(126, 13);
            this.label11.TabIndex = 10;
            this.label11.Text = "Модель оборудов";
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.chkTopWindow);
            this.groupBox4.Controls.Add(this.label32);
            this.groupBox4.Controls.Add(this.rdMapYandex);
            this.groupBox4.Controls.Add(this.rdMapGoogle);
            this.groupBox4.Controls.Add(this.label18);
            this.groupBox4.Controls.Add(this.chkLocationLog);
            this.groupBox4.Controls.Add(this.chkAlarmPush);
            this.groupBox4.Controls.Add(this.label17);
            this.groupBox4.Controls.Add(this.chkAlarmSound);
            this.groupBox4.Controls.Add(this.label16);
            this.groupBox4.Controls.Add(this.label4);
            this.groupBox4.Controls.Add(this.chkAutoRun);
            this.groupBox4.Controls.Add(this.label14);
            this.groupBox4.Location = new System.Drawing.Point(8, 6);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(492, 196);
            this.groupBox4.TabIndex = 3;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = " Синхронизация оборудования ";
            // 
            // chkTopWindow
            // 
            this.chkTopWindow.AutoSize = true;
            this.chkTopWindow.Location = new System.Drawing.Point(223, 43);
            this.chkTopWindow.Name = "chkTopWindow";
            this.chkTopWindow.Size = new System.Drawing.Size(15, 14);
            this.chkTopWindow.TabIndex = 16;
            this.chkTopWindow.UseVisualStyleBackColor = true;
            this.chkTopWindow.CheckedChanged += new System.EventHandler(this.chkTopWindow_CheckedChanged);
            // 
            // label32
            // 
            this.label32.AutoSize = true;
            this.label32.Location = new System.Drawing.Point(14, 44);
            this.label32.Name = "label32";
            this.label32.Size = new System.Drawing.Size(172, 13);
            this.label32.TabIndex = 15;
            this.label32.Text = "Для диспетчера Surgard Account";
            // 
            // rdMapYandex
            // 
            this.rdMapYandex.AutoSize = true;
            this.rdMapYandex.Enabled = false;
            this.rdMapYandex.Location = new System.Drawing.Point(153, 158);
            this.rdMapYandex.Name = "rdMapYandex";
            this.rdMapYandex.Size = new System.Drawing.Size(96, 17);
            this.rdMapYandex.TabIndex = 13;
            this.rdMapYandex.TabStop = true;
            this.rdMapYandex.Text = "Yandex Maps";
            this.rdMapYandex.UseVisualStyleBackColor = true;
            this.rdMapYandex.Visible = false;
            this.rdMapYandex.CheckedChanged += new System.EventHandler(this.rdMapYandex_CheckedChanged);
            // 
            // rdMapGoogle
            // 
            this.rdMapGoogle.AutoSize = true;
            this.rdMapGoogle.Enabled = false;
            this.rdMapGoogle.Location = new System.Drawing.Point(255, 158);
            this.rdMapGoogle.Name = "rdMapGoogle";
            this.rdMapGoogle.Size = new System.Drawing.Size(94, 17);
            this.rdMapGoogle.TabIndex = 14;
            this.rdMapGoogle.TabStop = true;
            this.rdMapGoogle.Text = "Google Maps";
            this.rdMapGoogle.UseVisualStyleBackColor = true;
            this.rdMapGoogle.Visible = false;
            this.rdMapGoogle.CheckedChanged += new System.EventHandler(this.rdMapGoogle_CheckedChanged);
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Enabled = false;
            this.label18.Location = new System.Drawing.Point(15, 158);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(132, 13);
            this.label18.TabIndex = 12;
            this.label18.Text = "Порт на диспетчер Surgard";
            this.label18.Visible = false;
            // 
            // chkLocationLog
            // 
            this.chkLocationLog.AutoSize = true;
            this.chkLocationLog.Enabled = false;
            this.chkLocationLog.Location = new System.Drawing.Point(223, 129);
            this.chkLocationLog.Name = "chkLocationLog";
            this.chkLocationLog.Size = new System.Drawing.Size(15, 14);
            this.chkLocationLog.TabIndex = 11;
            this.chkLocationLog.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.chkLocationLog.UseVisualStyleBackColor = true;
            this.chkLocationLog.Visible = false;
            this.chkLocationLog.CheckedChanged += new System.EventHandler(this.chkLocationLog_CheckedChanged);
            // 
            // chkAlarmPush
            // 
            this.chkAlarmPush.AutoSize = true;
            this.chkAlarmPush.Location = new System.Drawing.Point(223, 92);
            this.chkAlarmPush.Name = "chkAlarmPush";
            this.chkAlarmPush.Size = new System.Drawing.Size(15, 14);
            this.chkAlarmPush.TabIndex = 11;
            this.chkAlarmPush.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.chkAlarmPush.UseVisualStyleBackColor = true;
            this.chkAlarmPush.CheckedChanged += new System.EventHandler(this.chkAlarm_Push_CheckedChanged);
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Enabled = false;
            this.label17.Location = new System.Drawing.Point(14, 130);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(188, 13);
            this.label17.TabIndex = 10;
            this.label17.Text = "Код отмены (восстановления) тревоги";
            this.label17.Visible = false;
            // 
            // chkAlarmSound
            // 
            this.chkAlarmSound.AutoSize = true;
            this.chkAlarmSound.Location = new System.Drawing.Point(223, 68);
            this.chkAlarmSound.Name = "chkAlarmSound";
            this.chkAlarmSound.Size = new System.Drawing.Size(15, 14);
            this.chkAlarmSound.TabIndex = 11;
            this.chkAlarmSound.UseVisualStyleBackColor = true;
            this.chkAlarmSound.CheckedChanged += new System.EventHandler(this.chkAlarm_Sound_CheckedChanged);
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(14, 93);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(154, 13);
            this.label16.TabIndex = 10;
            this.label16.Text = "Ключ прошивки модуля";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(14, 69);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(98, 13);
            this.label4.TabIndex = 10;
            this.label4.Text = "Скорость канала";
            // 
            // chkAutoRun
            // 
            this.chkAutoRun.AutoSize = true;
            this.chkAutoRun.Location = new System.Drawing.Point(223, 19);
            this.chkAutoRun.Name = "chkAutoRun";
            this.chkAutoRun.Size = new System.Drawing.Size(15, 14);
            this.chkAutoRun.TabIndex = 11;
            this.chkAutoRun.UseVisualStyleBackColor = true;
            this.chkAutoRun.CheckedChanged += new System.EventHandler(this.chkAutoRun_CheckedChanged);
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(14, 20);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(159, 13);
            this.label14.TabIndex = 10;
            this.label14.Text = "Для диспетчера Surgard DC ID";
            // 
            // tabPage3
            // 
            this.tabPage3.Location = new System.Drawing.Point(0, 0);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Size = new System.Drawing.Size(200, 100);
            this.tabPage3.TabIndex = 0;
            this.tabPage3.Text = "Тревожная кнопка";
            // 
            // FormConfig
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(515, 439);
            this.Controls.Add(this.tabControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormConfig";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Настройки";
            this.Load += new System.EventHandler(this.FormConfig_Load);
            this.tabControl1.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.grbSetup2.ResumeLayout(false);
            this.grbSetup2.PerformLayout();
            this.tabPageModems.ResumeLayout(false);
            this.groupBox6.ResumeLayout(false);
            this.groupBox6.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.tabPage1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.tabPage4.ResumeLayout(false);
            this.grbApi.ResumeLayout(false);
            this.grbApi.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TextBox txtApiUid;
        private System.Windows.Forms.Label lbManufacturer;
        private System.Windows.Forms.Label lbLocationSource;
        private System.Windows.Forms.LinkLabel lnkServerGateway;
        private System.Windows.Forms.Label lbInfo;
        private System.Windows.Forms.TabPage tabPageModems;
        private System.Windows.Forms.GroupBox grbApi;
    }
}
