/*
 * Schedule window for the reports of one phone, chosen by an index. On Load the PointTimeModel
 * fills the controls through LoadData, and every later control event is handed to a model method,
 * ending with Save. The model is built after InitializeComponent, so the public controls it
 * receives already exist.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace AlarmButtonMonitor.GUI
{
    /// <summary>
    /// Окно расписания отчётов (контрольных точек) телефона.
    /// </summary>
    public class FormTimePoint : Form
    {
        private ViewModel.PointTimeModel model;
        /// <summary>
        /// Kept until Load, because the data is loaded then rather than in the constructor.
        /// </summary>
        private int index;

        public Label lbName;
        public Label lbNum;
        public Label lbPhone;
        public Label lbZone;
        public Label lbLastTime;
        public CheckBox chkControl;
        public CheckBox chkD1;
        public CheckBox chkD2;
        public CheckBox chkD3;
        public CheckBox chkD4;
        public CheckBox chkD5;
        public CheckBox chkD6;
        public CheckBox chkD7;
        public CheckBox chkDAll;
        public NumericUpDown numStart;
        public NumericUpDown numEnd;
        public CheckBox chkAllTime;
        public RadioButton rbShort;
        public RadioButton rbLong;
        public RadioButton rbVeryLong;
        public Button btnSave;

        public FormTimePoint(int index)
        {
            this.index = index;

            InitializeComponent();

            model = new ViewModel.PointTimeModel(this);
        }

        private void FormTimePoint_Load(object sender, EventArgs e)
        {
            model.LoadData(index);
        }

        private void ChkDay_Click(object sender, EventArgs e)
        {
            model.CheckAll_Update();
        }

        private void ChkDAll_Click(object sender, EventArgs e)
        {
            model.CheckAll_Edit();
        }

        /// <summary>
        /// Both hour boxes share this handler; ValueChanged also fires when Value is set in code,
        /// so loading data can trigger it.
        /// </summary>
        private void NumTime_ValueChanged(object sender, EventArgs e)
        {
            model.TimeRange_Update();
        }

        private void ChkAllTime_Click(object sender, EventArgs e)
        {
            model.AllTime_Set();
        }

        private void RbShort_Click(object sender, EventArgs e)
        {
            model.NumInterval_SetShort();
        }

        private void RbLong_Click(object sender, EventArgs e)
        {
            model.NumInterval_SetLong();
        }

        private void RbVeryLong_Click(object sender, EventArgs e)
        {
            model.NumInterval_SetVeryLong();
        }

        private void BtnSave_Click(object sender, EventArgs e)
        {
            model.Save();
        }

        private Label Caption(string text, int x, int y)
        {
            Label label = new Label() { AutoSize = true, Location = new Point(x, y), Text = text };
            Controls.Add(label);
            return label;
        }

        /// <summary>
        /// AutoCheck is off on chkAllTime and the three interval buttons, so a click alone never
        /// changes them and their state is left to the model. Day boxes sit 45 pixels apart from x
        /// = 50, Monday first, so chkD7 (Sunday) lands at 320. numStart runs 0 to 23 and numEnd 0
        /// to 24.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            Caption("Имя:", 12, 12);
            this.lbName = Caption("", 125, 12);
            Caption("Номер объекта:", 12, 32);
            this.lbNum = Caption("", 125, 32);
            Caption("Телефон:", 12, 52);
            this.lbPhone = Caption("", 125, 52);
            Caption("Зона:", 12, 72);
            this.lbZone = Caption("", 125, 72);
            Caption("Последний отчёт:", 12, 92);
            this.lbLastTime = Caption("", 125, 92);
            this.chkControl = new CheckBox() { AutoSize = true, Location = new Point(15, 116), Text = "Контролировать отчёты" };
            Caption("Дни:", 12, 144);
            string[] days = { "Пн", "Вт", "Ср", "Чт", "Пт", "Сб", "Вс" };
            CheckBox[] boxes = new CheckBox[7];
            for (int i = 0; i < 7; i++)
            {
                boxes[i] = new CheckBox() { Location = new Point(50 + i * 45, 140), Size = new Size(45, 20), Text = days[i] };
                boxes[i].Click += new EventHandler(this.ChkDay_Click);
            }
            this.chkD1 = boxes[0];
            this.chkD2 = boxes[1];
            this.chkD3 = boxes[2];
            this.chkD4 = boxes[3];
            this.chkD5 = boxes[4];
            this.chkD6 = boxes[5];
            this.chkD7 = boxes[6];
            this.chkDAll = new CheckBox() { AutoSize = true, Location = new Point(50, 164), Text = "Все дни" };
            this.chkDAll.Click += new EventHandler(this.ChkDAll_Click);
            Caption("С (час):", 12, 196);
            this.numStart = new NumericUpDown() { Location = new Point(70, 193), Size = new Size(50, 20), Maximum = 23 };
            this.numStart.ValueChanged += new EventHandler(this.NumTime_ValueChanged);
            Caption("до:", 130, 196);
            this.numEnd = new NumericUpDown() { Location = new Point(160, 193), Size = new Size(50, 20), Maximum = 24 };
            this.numEnd.ValueChanged += new EventHandler(this.NumTime_ValueChanged);
            this.chkAllTime = new CheckBox() { AutoCheck = false, AutoSize = true, Location = new Point(225, 195), Text = "Круглосуточно" };
            this.chkAllTime.Click += new EventHandler(this.ChkAllTime_Click);
            Caption("Интервал:", 12, 228);
            this.rbShort = new RadioButton() { AutoCheck = false, Location = new Point(85, 226), Size = new Size(80, 20), Text = "30 минут" };
            this.rbShort.Click += new EventHandler(this.RbShort_Click);
            this.rbLong = new RadioButton() { AutoCheck = false, Location = new Point(178, 226), Size = new Size(80, 20), Text = "1 час" };
            this.rbLong.Click += new EventHandler(this.RbLong_Click);
            this.rbVeryLong = new RadioButton() { AutoCheck = false, Location = new Point(265, 226), Size = new Size(80, 20), Text = "2 часа" };
            this.rbVeryLong.Click += new EventHandler(this.RbVeryLong_Click);
            this.btnSave = new Button() { Location = new Point(275, 258), Size = new Size(90, 23), Text = "Сохранить" };
            this.btnSave.Click += new EventHandler(this.BtnSave_Click);
            this.Controls.Add(this.chkControl);
            this.Controls.AddRange(boxes);
            this.Controls.AddRange(new Control[] { this.chkDAll, this.numStart, this.numEnd, this.chkAllTime,
                this.rbShort, this.rbLong, this.rbVeryLong, this.btnSave });
            this.ClientSize = new Size(378, 292);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Name = "FormTimePoint";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Расписание отчётов";
            this.Load += new EventHandler(this.FormTimePoint_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
