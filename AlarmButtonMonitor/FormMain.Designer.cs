namespace AlarmButtonMonitor
{
    partial class FormMain
    {
        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.menuconfigItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem6 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem7 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem8 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.menuexitItem = new System.Windows.Forms.ToolStripMenuItem();
            this.отображениеToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menushowactItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menushownoactItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuShowApp = new System.Windows.Forms.ToolStripMenuItem();
            this.menushowPhones = new System.Windows.Forms.ToolStripMenuItem();
            this.menuaboutItem = new System.Windows.Forms.ToolStripMenuItem();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.lbButtonsCount = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel2 = new System.Windows.Forms.ToolStripStatusLabel();
            this.lbAuthStat = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel6 = new System.Windows.Forms.ToolStripStatusLabel();
            this.lbSurgardStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel3 = new System.Windows.Forms.ToolStripStatusLabel();
            this.lbApiStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.label6 = new System.Windows.Forms.Label();
            this.txtSearchObject = new System.Windows.Forms.TextBox();
            this.button3 = new System.Windows.Forms.Button();
            this.listButtons = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader9 = new System.Windows.Forms.ColumnHeader();
            this.contextButtonsList = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menubtnaddItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem9 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem10 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.menubtneditItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menubtneditProfileItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menubtneditPointItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menubtncopyItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menubtncopybuffItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menubtncopyobjItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.menubtndellItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabEvents = new System.Windows.Forms.TabPage();
            this.listEvents = new System.Windows.Forms.ListView();
            this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader8 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader10 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader12 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader17 = new System.Windows.Forms.ColumnHeader();
            this.tabAlarms = new System.Windows.Forms.TabPage();
            this.listAlarms = new System.Windows.Forms.ListView();
            this.columnHeader11 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader13 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader14 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader15 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader16 = new System.Windows.Forms.ColumnHeader();
            this.contextAlarmsList = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.rdAll = new System.Windows.Forms.RadioButton();
            this.rdOnly = new System.Windows.Forms.RadioButton();
            this.label8 = new System.Windows.Forms.Label();
            this.dtAlarmsDate = new System.Windows.Forms.DateTimePicker();
            this.lbAlarmObjectSelect = new System.Windows.Forms.Label();
            this.tabReports = new System.Windows.Forms.TabPage();
            this.listReports = new System.Windows.Forms.ListView();
            this.columnHeader18 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader19 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader20 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader21 = new System.Windows.Forms.ColumnHeader();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.rdReportAll = new System.Windows.Forms.RadioButton();
            this.rdReportOnly = new System.Windows.Forms.RadioButton();
            this.label7 = new System.Windows.Forms.Label();
            this.dtReportDate = new System.Windows.Forms.DateTimePicker();
            this.lbReportObjectSelect = new System.Windows.Forms.Label();
            this.tabMap = new System.Windows.Forms.TabPage();
            this.gmap = new GMap.NET.WindowsForms.GMapControl();
            this.label1 = new System.Windows.Forms.Label();
            this.radioButton1 = new System.Windows.Forms.RadioButton();
            this.radioButton2 = new System.Windows.Forms.RadioButton();
            this.radioButton3 = new System.Windows.Forms.RadioButton();
            this.radioButton4 = new System.Windows.Forms.RadioButton();
            this.radioButton5 = new System.Windows.Forms.RadioButton();
            this.label2 = new System.Windows.Forms.Label();
            this.txtLat = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txtLong = new System.Windows.Forms.TextBox();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.chkSetLocationReceive = new System.Windows.Forms.CheckBox();
            this.chkLocationWatch = new System.Windows.Forms.CheckBox();
            this.label4 = new System.Windows.Forms.Label();
            this.txtPositionLat = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.txtPositionLong = new System.Windows.Forms.TextBox();
            this.trayIcon = new System.Windows.Forms.NotifyIcon(this.components);
            this.contextTrayIcon = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.trmenushowItem = new System.Windows.Forms.ToolStripMenuItem();
            this.trmenuconfigItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.выходToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.DialogOpenFile = new System.Windows.Forms.OpenFileDialog();
            this.menuStrip1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.contextButtonsList.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabEvents.SuspendLayout();
            this.tabAlarms.SuspendLayout();
            this.contextAlarmsList.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.tabReports.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.tabMap.SuspendLayout();
            this.contextTrayIcon.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem1,
            this.отображениеToolStripMenuItem,
            this.menuaboutItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(984, 24);
            this.menuStrip1.TabIndex = 0;
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuconfigItem,
            this.toolStripMenuItem5,
            this.toolStripSeparator1,
            this.menuexitItem});
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Text = "Файл";
            this.menuconfigItem.Name = "menuconfigItem";
            this.menuconfigItem.Text = "Настройки";
            this.menuconfigItem.Click += new System.EventHandler(this.MenuconfigItem_Click);
            this.toolStripMenuItem5.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem6,
            this.toolStripMenuItem7,
            this.toolStripMenuItem8});
            this.toolStripMenuItem5.Name = "toolStripMenuItem5";
            this.toolStripMenuItem5.Text = "Резервная копия";
            this.toolStripMenuItem6.Name = "toolStripMenuItem6";
            this.toolStripMenuItem6.Text = "Создать резервную копию";
            this.toolStripMenuItem6.Click += new System.EventHandler(this.ToolStripMenuItem6_Click);
            this.toolStripMenuItem7.Name = "toolStripMenuItem7";
            this.toolStripMenuItem7.Text = "Восстановить из файла...";
            this.toolStripMenuItem7.Click += new System.EventHandler(this.ToolStripMenuItem7_Click);
            this.toolStripMenuItem8.Name = "toolStripMenuItem8";
            this.toolStripMenuItem8.Text = "Открыть папку резервных копий";
            this.toolStripMenuItem8.Click += new System.EventHandler(this.ToolStripMenuItem8_Click);
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.menuexitItem.Name = "menuexitItem";
            this.menuexitItem.Text = "Выход";
            this.menuexitItem.Click += new System.EventHandler(this.MenuexitItem_Click);
            // 
            // отображениеToolStripMenuItem
            // 
            this.отображениеToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menushowactItem,
            this.menushownoactItem,
            this.menuShowApp,
            this.menushowPhones});
            this.отображениеToolStripMenuItem.Name = "отображениеToolStripMenuItem";
            this.отображениеToolStripMenuItem.Text = "Отображение";
            this.menushowactItem.Checked = true;
            this.menushowactItem.CheckOnClick = true;
            this.menushowactItem.Name = "menushowactItem";
            this.menushowactItem.Text = "Активные";
            this.menushowactItem.CheckedChanged += new System.EventHandler(this.MenushowactItem_CheckedChanged);
            this.menushownoactItem.Checked = true;
            this.menushownoactItem.CheckOnClick = true;
            this.menushownoactItem.Name = "menushownoactItem";
            this.menushownoactItem.Text = "Неактивные";
            this.menushownoactItem.CheckedChanged += new System.EventHandler(this.MenushowactItem_CheckedChanged);
            this.menuShowApp.Checked = true;
            this.menuShowApp.CheckOnClick = true;
            this.menuShowApp.Name = "menuShowApp";
            this.menuShowApp.Text = "Кнопки приложения";
            this.menuShowApp.CheckedChanged += new System.EventHandler(this.MenushowactItem_CheckedChanged);
            this.menushowPhones.Checked = true;
            this.menushowPhones.CheckOnClick = true;
            this.menushowPhones.Name = "menushowPhones";
            this.menushowPhones.Text = "Телефоны";
            this.menushowPhones.CheckedChanged += new System.EventHandler(this.MenushowactItem_CheckedChanged);
            this.menuaboutItem.Name = "menuaboutItem";
            this.menuaboutItem.Text = "О программе";
            this.menuaboutItem.Click += new System.EventHandler(this.MenuaboutItem_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1,
            this.lbButtonsCount,
            this.toolStripStatusLabel2,
            this.lbAuthStat,
            this.toolStripStatusLabel6,
            this.lbSurgardStatus,
            this.toolStripStatusLabel3,
            this.lbApiStatus});
            this.statusStrip1.Location = new System.Drawing.Point(0, 639);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(984, 22);
            this.statusStrip1.TabIndex = 2;
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Text = "Кнопок:";
            this.lbButtonsCount.Name = "lbButtonsCount";
            this.lbButtonsCount.Text = "0";
            this.toolStripStatusLabel2.Name = "toolStripStatusLabel2";
            this.toolStripStatusLabel2.Text = "   Облако:";
            this.lbAuthStat.Name = "lbAuthStat";
            this.lbAuthStat.Text = "Нет подключения";
            this.toolStripStatusLabel6.Name = "toolStripStatusLabel6";
            this.toolStripStatusLabel6.Text = "   Surgard:";
            this.lbSurgardStatus.Name = "lbSurgardStatus";
            this.lbSurgardStatus.Text = "Не подключено";
            this.toolStripStatusLabel3.Name = "toolStripStatusLabel3";
            this.toolStripStatusLabel3.Text = "   API:";
            this.lbApiStatus.Name = "lbApiStatus";
            this.lbApiStatus.Text = "Остановлен";
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 24);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainer1.Panel1.Controls.Add(this.listButtons);
            this.splitContainer1.Panel1.Controls.Add(this.button3);
            this.splitContainer1.Panel1.Controls.Add(this.txtSearchObject);
            this.splitContainer1.Panel1.Controls.Add(this.label6);
            this.splitContainer1.Panel2.Controls.Add(this.tabControl1);
            this.splitContainer1.Size = new System.Drawing.Size(984, 615);
            this.splitContainer1.SplitterDistance = 280;
            this.splitContainer1.TabIndex = 1;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(6, 8);
            this.label6.Name = "label6";
            this.label6.Text = "Поиск:";
            // 
            // txtSearchObject
            // 
            this.txtSearchObject.Location = new System.Drawing.Point(55, 5);
            this.txtSearchObject.Name = "txtSearchObject";
            this.txtSearchObject.Size = new System.Drawing.Size(250, 20);
            this.txtSearchObject.TabIndex = 0;
            this.txtSearchObject.TextChanged += new System.EventHandler(this.TxtSearchObject_TextChanged);
            this.txtSearchObject.Click += new System.EventHandler(this.TxtSearchObject_Click);
            // 
            // button3
            // 
            this.button3.Location = new System.Drawing.Point(311, 4);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(75, 22);
            this.button3.TabIndex = 1;
            this.button3.Text = "Сбросить";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new System.EventHandler(this.Button3_Click);
            // 
            // listButtons
            // 
            this.listButtons.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listButtons.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4,
            this.columnHeader5,
            this.columnHeader6,
            this.columnHeader9});
            this.listButtons.ContextMenuStrip = this.contextButtonsList;
            this.listButtons.FullRowSelect = true;
            this.listButtons.GridLines = true;
            this.listButtons.HideSelection = false;
            this.listButtons.Location = new System.Drawing.Point(0, 31);
            this.listButtons.MultiSelect = false;
            this.listButtons.Name = "listButtons";
            this.listButtons.Size = new System.Drawing.Size(984, 249);
            this.listButtons.TabIndex = 2;
            this.listButtons.UseCompatibleStateImageBehavior = false;
            this.listButtons.View = System.Windows.Forms.View.Details;
            this.listButtons.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.ListButtons_ColumnClick);
            this.listButtons.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.ListButtons_MouseDoubleClick);
            this.columnHeader1.Text = "№";
            this.columnHeader1.Width = 45;
            this.columnHeader2.Text = "ID / Телефон";
            this.columnHeader2.Width = 120;
            this.columnHeader3.Text = "Номер";
            this.columnHeader3.Width = 70;
            this.columnHeader4.Text = "Зона";
            this.columnHeader4.Width = 50;
            this.columnHeader5.Text = "Имя";
            this.columnHeader5.Width = 220;
            this.columnHeader6.Text = "Город";
            this.columnHeader6.Width = 130;
            this.columnHeader9.Text = "Дополнительно";
            this.columnHeader9.Width = 320;
            // 
            // contextButtonsList
            // 
            this.contextButtonsList.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menubtnaddItem,
            this.toolStripMenuItem9,
            this.toolStripMenuItem10,
            this.toolStripSeparator3,
            this.menubtneditItem,
            this.menubtneditProfileItem,
            this.menubtneditPointItem,
            this.menubtncopyItem,
            this.menubtncopybuffItem,
            this.menubtncopyobjItem,
            this.toolStripSeparator4,
            this.menubtndellItem});
            this.contextButtonsList.Name = "contextButtonsList";
            this.contextButtonsList.Opening += new System.ComponentModel.CancelEventHandler(this.ButtonslistContextMenuStrip_Opening);
            this.menubtnaddItem.Name = "menubtnaddItem";
            this.menubtnaddItem.Text = "Добавить кнопку";
            this.menubtnaddItem.Click += new System.EventHandler(this.MenubtnaddItem_Click);
            this.toolStripMenuItem9.Name = "toolStripMenuItem9";
            this.toolStripMenuItem9.Text = "Добавить телефон";
            this.toolStripMenuItem9.Click += new System.EventHandler(this.ToolStripMenuItem9_Click);
            this.toolStripMenuItem10.Name = "toolStripMenuItem10";
            this.toolStripMenuItem10.Text = "Обновить список";
            this.toolStripMenuItem10.Click += new System.EventHandler(this.ToolStripMenuItem10_Click);
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.menubtneditItem.Name = "menubtneditItem";
            this.menubtneditItem.Text = "Редактировать";
            this.menubtneditItem.Click += new System.EventHandler(this.MenubtneditItem_Click);
            this.menubtneditProfileItem.Name = "menubtneditProfileItem";
            this.menubtneditProfileItem.Text = "Профиль объекта";
            this.menubtneditProfileItem.Click += new System.EventHandler(this.MenubtneditProfileItem_Click);
            this.menubtneditPointItem.Name = "menubtneditPointItem";
            this.menubtneditPointItem.Text = "Расписание отчётов";
            this.menubtneditPointItem.Click += new System.EventHandler(this.MenubtneditPointItem_Click);
            this.menubtncopyItem.Name = "menubtncopyItem";
            this.menubtncopyItem.Text = "Копировать данные в другую кнопку";
            this.menubtncopyItem.Click += new System.EventHandler(this.MenubtnCopyToButtonItem_Click);
            this.menubtncopybuffItem.Name = "menubtncopybuffItem";
            this.menubtncopybuffItem.Text = "Копировать в буфер обмена";
            this.menubtncopybuffItem.Click += new System.EventHandler(this.MenubtnCopybuffItem_Click);
            this.menubtncopyobjItem.Name = "menubtncopyobjItem";
            this.menubtncopyobjItem.Text = "Копировать данные объекта";
            this.menubtncopyobjItem.Click += new System.EventHandler(this.MenubtnCopyobjItem_Click);
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.menubtndellItem.Name = "menubtndellItem";
            this.menubtndellItem.Text = "Удалить";
            this.menubtndellItem.Click += new System.EventHandler(this.MenubtndellItem_Click);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabEvents);
            this.tabControl1.Controls.Add(this.tabAlarms);
            this.tabControl1.Controls.Add(this.tabReports);
            this.tabControl1.Controls.Add(this.tabMap);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.TabIndex = 0;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.TabControl1_SelectedIndexChanged);
            // 
            // tabEvents
            // 
            this.tabEvents.Controls.Add(this.listEvents);
            this.tabEvents.Name = "tabEvents";
            this.tabEvents.Text = "События";
            this.tabEvents.UseVisualStyleBackColor = true;
            this.listEvents.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader7,
            this.columnHeader8,
            this.columnHeader10,
            this.columnHeader12,
            this.columnHeader17});
            this.listEvents.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listEvents.FullRowSelect = true;
            this.listEvents.HideSelection = false;
            this.listEvents.Name = "listEvents";
            this.listEvents.UseCompatibleStateImageBehavior = false;
            this.listEvents.View = System.Windows.Forms.View.Details;
            this.listEvents.SelectedIndexChanged += new System.EventHandler(this.ListEvents_SelectedIndexChanged);
            this.listEvents.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ListEvents_KeyDown);
            this.columnHeader7.Text = "№";
            this.columnHeader7.Width = 50;
            this.columnHeader8.Text = "Дата";
            this.columnHeader8.Width = 80;
            this.columnHeader10.Text = "Время";
            this.columnHeader10.Width = 80;
            this.columnHeader12.Text = "Событие";
            this.columnHeader12.Width = 420;
            this.columnHeader17.Text = "Объект";
            this.columnHeader17.Width = 300;
            // 
            // tabAlarms
            // 
            this.tabAlarms.Controls.Add(this.listAlarms);
            this.tabAlarms.Controls.Add(this.groupBox1);
            this.tabAlarms.Name = "tabAlarms";
            this.tabAlarms.Text = "Тревоги";
            this.tabAlarms.UseVisualStyleBackColor = true;
            this.listAlarms.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader11,
            this.columnHeader13,
            this.columnHeader14,
            this.columnHeader15,
            this.columnHeader16});
            this.listAlarms.ContextMenuStrip = this.contextAlarmsList;
            this.listAlarms.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listAlarms.FullRowSelect = true;
            this.listAlarms.HideSelection = false;
            this.listAlarms.MultiSelect = false;
            this.listAlarms.Name = "listAlarms";
            this.listAlarms.UseCompatibleStateImageBehavior = false;
            this.listAlarms.View = System.Windows.Forms.View.Details;
            this.listAlarms.SelectedIndexChanged += new System.EventHandler(this.ListAlarms_SelectedIndexChanged);
            this.listAlarms.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ListAlarms_KeyDown);
            this.listAlarms.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.ListAlarms_MouseDoubleClick);
            this.columnHeader11.Text = "№";
            this.columnHeader11.Width = 50;
            this.columnHeader13.Text = "Время";
            this.columnHeader13.Width = 140;
            this.columnHeader14.Text = "Статус";
            this.columnHeader14.Width = 60;
            this.columnHeader15.Text = "Объект";
            this.columnHeader15.Width = 300;
            this.columnHeader16.Text = "Координаты";
            this.columnHeader16.Width = 250;
            // 
            // contextAlarmsList
            // 
            this.contextAlarmsList.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem2,
            this.toolStripMenuItem3,
            this.toolStripMenuItem4});
            this.contextAlarmsList.Name = "contextAlarmsList";
            this.contextAlarmsList.Opening += new System.ComponentModel.CancelEventHandler(this.ContextAlarmsList_Opening);
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Text = "Открыть на карте";
            this.toolStripMenuItem2.Click += new System.EventHandler(this.ToolStripMenuItem2_Click);
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Text = "Копировать координаты";
            this.toolStripMenuItem3.Click += new System.EventHandler(this.ToolStripMenuItem3_Click);
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            this.toolStripMenuItem4.Text = "Копировать ссылку на карту";
            this.toolStripMenuItem4.Click += new System.EventHandler(this.ToolStripMenuItem4_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.rdAll);
            this.groupBox1.Controls.Add(this.rdOnly);
            this.groupBox1.Controls.Add(this.label8);
            this.groupBox1.Controls.Add(this.dtAlarmsDate);
            this.groupBox1.Controls.Add(this.lbAlarmObjectSelect);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(976, 44);
            this.groupBox1.TabStop = false;
            this.rdAll.Size = new System.Drawing.Size(55, 20);
            this.rdAll.Checked = true;
            this.rdAll.Location = new System.Drawing.Point(10, 17);
            this.rdAll.Name = "rdAll";
            this.rdAll.TabStop = true;
            this.rdAll.Text = "Все";
            this.rdAll.CheckedChanged += new System.EventHandler(this.RdAll_Checked);
            this.rdOnly.Size = new System.Drawing.Size(140, 20);
            this.rdOnly.Location = new System.Drawing.Point(70, 17);
            this.rdOnly.Name = "rdOnly";
            this.rdOnly.Text = "Выбранная кнопка";
            this.rdOnly.CheckedChanged += new System.EventHandler(this.RdOnly_Checked);
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(220, 19);
            this.label8.Name = "label8";
            this.label8.Text = "Дата:";
            this.dtAlarmsDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtAlarmsDate.Location = new System.Drawing.Point(262, 15);
            this.dtAlarmsDate.Name = "dtAlarmsDate";
            this.dtAlarmsDate.Size = new System.Drawing.Size(100, 20);
            this.lbAlarmObjectSelect.AutoSize = true;
            this.lbAlarmObjectSelect.ForeColor = System.Drawing.Color.Red;
            this.lbAlarmObjectSelect.Location = new System.Drawing.Point(380, 19);
            this.lbAlarmObjectSelect.Name = "lbAlarmObjectSelect";
            this.lbAlarmObjectSelect.Text = "Выберите кнопку в списке";
            this.lbAlarmObjectSelect.Visible = false;
            // 
            // tabReports
            // 
            this.tabReports.Controls.Add(this.listReports);
            this.tabReports.Controls.Add(this.groupBox2);
            this.tabReports.Name = "tabReports";
            this.tabReports.Text = "Отчёты";
            this.tabReports.UseVisualStyleBackColor = true;
            this.listReports.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader18,
            this.columnHeader19,
            this.columnHeader20,
            this.columnHeader21});
            this.listReports.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listReports.FullRowSelect = true;
            this.listReports.HideSelection = false;
            this.listReports.Name = "listReports";
            this.listReports.UseCompatibleStateImageBehavior = false;
            this.listReports.View = System.Windows.Forms.View.Details;
            this.listReports.SelectedIndexChanged += new System.EventHandler(this.ListReports_SelectedIndexChanged);
            this.listReports.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ListReports_KeyDown);
            this.columnHeader18.Text = "№";
            this.columnHeader18.Width = 50;
            this.columnHeader19.Text = "Время";
            this.columnHeader19.Width = 140;
            this.columnHeader20.Text = "Результат";
            this.columnHeader20.Width = 90;
            this.columnHeader21.Text = "Объект";
            this.columnHeader21.Width = 400;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.rdReportAll);
            this.groupBox2.Controls.Add(this.rdReportOnly);
            this.groupBox2.Controls.Add(this.label7);
            this.groupBox2.Controls.Add(this.dtReportDate);
            this.groupBox2.Controls.Add(this.lbReportObjectSelect);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(976, 44);
            this.groupBox2.TabStop = false;
            this.rdReportAll.Size = new System.Drawing.Size(55, 20);
            this.rdReportAll.Checked = true;
            this.rdReportAll.Location = new System.Drawing.Point(10, 17);
            this.rdReportAll.Name = "rdReportAll";
            this.rdReportAll.TabStop = true;
            this.rdReportAll.Text = "Все";
            this.rdReportAll.CheckedChanged += new System.EventHandler(this.RdReportAll_Checked);
            this.rdReportOnly.Size = new System.Drawing.Size(140, 20);
            this.rdReportOnly.Location = new System.Drawing.Point(70, 17);
            this.rdReportOnly.Name = "rdReportOnly";
            this.rdReportOnly.Text = "Выбранная кнопка";
            this.rdReportOnly.CheckedChanged += new System.EventHandler(this.RdReportOnly_Checked);
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(220, 19);
            this.label7.Name = "label7";
            this.label7.Text = "Дата:";
            this.dtReportDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtReportDate.Location = new System.Drawing.Point(262, 15);
            this.dtReportDate.Name = "dtReportDate";
            this.dtReportDate.Size = new System.Drawing.Size(100, 20);
            this.lbReportObjectSelect.AutoSize = true;
            this.lbReportObjectSelect.ForeColor = System.Drawing.Color.Red;
            this.lbReportObjectSelect.Location = new System.Drawing.Point(380, 19);
            this.lbReportObjectSelect.Name = "lbReportObjectSelect";
            this.lbReportObjectSelect.Text = "Выберите кнопку в списке";
            this.lbReportObjectSelect.Visible = false;
            // 
            // tabMap
            // 
            this.tabMap.Controls.Add(this.gmap);
            this.tabMap.Controls.Add(this.label1);
            this.tabMap.Controls.Add(this.radioButton1);
            this.tabMap.Controls.Add(this.radioButton2);
            this.tabMap.Controls.Add(this.radioButton3);
            this.tabMap.Controls.Add(this.radioButton4);
            this.tabMap.Controls.Add(this.radioButton5);
            this.tabMap.Controls.Add(this.label2);
            this.tabMap.Controls.Add(this.txtLat);
            this.tabMap.Controls.Add(this.label3);
            this.tabMap.Controls.Add(this.txtLong);
            this.tabMap.Controls.Add(this.button1);
            this.tabMap.Controls.Add(this.button2);
            this.tabMap.Controls.Add(this.chkSetLocationReceive);
            this.tabMap.Controls.Add(this.chkLocationWatch);
            this.tabMap.Controls.Add(this.label4);
            this.tabMap.Controls.Add(this.txtPositionLat);
            this.tabMap.Controls.Add(this.label5);
            this.tabMap.Controls.Add(this.txtPositionLong);
            this.tabMap.Name = "tabMap";
            this.tabMap.Text = "Карта";
            this.tabMap.UseVisualStyleBackColor = true;
            this.gmap.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gmap.Location = new System.Drawing.Point(3, 3);
            this.gmap.Name = "gmap";
            this.gmap.Size = new System.Drawing.Size(760, 270);
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(770, 6);
            this.label1.Name = "label1";
            this.label1.Text = "Карта:";
            this.radioButton1.AutoSize = true;
            this.radioButton1.Location = new System.Drawing.Point(770, 22);
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.Text = "Яндекс";
            this.radioButton1.CheckedChanged += new System.EventHandler(this.RadioButton1_CheckedChanged);
            this.radioButton2.AutoSize = true;
            this.radioButton2.Location = new System.Drawing.Point(770, 40);
            this.radioButton2.Name = "radioButton2";
            this.radioButton2.Text = "Google";
            this.radioButton2.CheckedChanged += new System.EventHandler(this.RadioButton2_CheckedChanged);
            this.radioButton3.AutoSize = true;
            this.radioButton3.Location = new System.Drawing.Point(770, 58);
            this.radioButton3.Name = "radioButton3";
            this.radioButton3.Text = "OpenStreetMap";
            this.radioButton3.CheckedChanged += new System.EventHandler(this.RadioButton3_CheckedChanged);
            this.radioButton4.AutoSize = true;
            this.radioButton4.Location = new System.Drawing.Point(770, 76);
            this.radioButton4.Name = "radioButton4";
            this.radioButton4.Text = "Bing";
            this.radioButton4.CheckedChanged += new System.EventHandler(this.RadioButton4_CheckedChanged);
            this.radioButton5.AutoSize = true;
            this.radioButton5.Location = new System.Drawing.Point(770, 94);
            this.radioButton5.Name = "radioButton5";
            this.radioButton5.Text = "WikiMapia";
            this.radioButton5.CheckedChanged += new System.EventHandler(this.RadioButton5_CheckedChanged);
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(770, 120);
            this.label2.Name = "label2";
            this.label2.Text = "Широта:";
            this.txtLat.Location = new System.Drawing.Point(840, 117);
            this.txtLat.Name = "txtLat";
            this.txtLat.Size = new System.Drawing.Size(120, 20);
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(770, 144);
            this.label3.Name = "label3";
            this.label3.Text = "Долгота:";
            this.txtLong.Location = new System.Drawing.Point(840, 141);
            this.txtLong.Name = "txtLong";
            this.txtLong.Size = new System.Drawing.Size(120, 20);
            this.button1.Location = new System.Drawing.Point(770, 166);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(92, 23);
            this.button1.Text = "Маркер";
            this.button1.Click += new System.EventHandler(this.Button1_Click);
            this.button2.Location = new System.Drawing.Point(868, 166);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(92, 23);
            this.button2.Text = "Область";
            this.button2.Click += new System.EventHandler(this.Button2_Click);
            this.chkSetLocationReceive.AutoSize = true;
            this.chkSetLocationReceive.Location = new System.Drawing.Point(770, 194);
            this.chkSetLocationReceive.Name = "chkSetLocationReceive";
            this.chkSetLocationReceive.Text = "Подставлять координаты";
            this.chkLocationWatch.AutoSize = true;
            this.chkLocationWatch.Location = new System.Drawing.Point(770, 212);
            this.chkLocationWatch.Name = "chkLocationWatch";
            this.chkLocationWatch.Text = "Следить за кнопкой";
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(770, 236);
            this.label4.Name = "label4";
            this.label4.Text = "Центр, шир.:";
            this.txtPositionLat.Location = new System.Drawing.Point(840, 233);
            this.txtPositionLat.Name = "txtPositionLat";
            this.txtPositionLat.ReadOnly = true;
            this.txtPositionLat.Size = new System.Drawing.Size(120, 20);
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(770, 260);
            this.label5.Name = "label5";
            this.label5.Text = "Центр, долг.:";
            this.txtPositionLong.Location = new System.Drawing.Point(840, 257);
            this.txtPositionLong.Name = "txtPositionLong";
            this.txtPositionLong.ReadOnly = true;
            this.txtPositionLong.Size = new System.Drawing.Size(120, 20);
            // 
            // trayIcon
            // 
            this.trayIcon.ContextMenuStrip = this.contextTrayIcon;
            this.trayIcon.Text = "Alarm Button Monitor";
            this.trayIcon.MouseClick += new System.Windows.Forms.MouseEventHandler(this.TrayIcon_MouseClick);
            // 
            // contextTrayIcon
            // 
            this.contextTrayIcon.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.trmenushowItem,
            this.trmenuconfigItem,
            this.toolStripSeparator2,
            this.выходToolStripMenuItem});
            this.contextTrayIcon.Name = "contextTrayIcon";
            this.trmenushowItem.Name = "trmenushowItem";
            this.trmenushowItem.Text = "Показать";
            this.trmenushowItem.Click += new System.EventHandler(this.TrmenushowItem_Click);
            this.trmenuconfigItem.Name = "trmenuconfigItem";
            this.trmenuconfigItem.Text = "Настройки";
            this.trmenuconfigItem.Click += new System.EventHandler(this.MenuconfigItem_Click);
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.выходToolStripMenuItem.Name = "выходToolStripMenuItem";
            this.выходToolStripMenuItem.Text = "Выход";
            this.выходToolStripMenuItem.Click += new System.EventHandler(this.MenuexitItem_Click);
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
            // 
            // FormMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(984, 661);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "FormMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Alarm Button Monitor";
            this.Activated += new System.EventHandler(this.FormMain_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormMain_FormClosing);
            this.Load += new System.EventHandler(this.FormMain_Load);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.contextButtonsList.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabEvents.ResumeLayout(false);
            this.tabAlarms.ResumeLayout(false);
            this.contextAlarmsList.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.tabReports.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.tabMap.ResumeLayout(false);
            this.tabMap.PerformLayout();
            this.contextTrayIcon.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
