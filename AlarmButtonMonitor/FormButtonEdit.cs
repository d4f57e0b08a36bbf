using System;
using System.Drawing;
using System.Windows.Forms;

namespace AlarmButtonMonitor
{
    /// <summary>
    /// Окно редактирования кнопки (приложения или телефона).
    /// </summary>
    public class FormButtonEdit : Form
    {
        private ViewModel.ButtonEdit VMEdit;

        public Label label1;
        public TextBox txtButtonID;
        public Label label2;
        public TextBox txtPhone1;
        public Label label4;
        public TextBox txtPhone2;
        public Label label3;
        public CheckBox chkBtnEnabled;
        public CheckBox chkBtnSending;
        public Label label5;
        public TextBox txtObjNum;
        public Label label6;
        public TextBox txtObjZone;
        public Label label7;
        public TextBox txtObjName;
        public Label label9;
        public TextBox txtObjCity;
        public Label label10;
        public TextBox txtObjAdds;
        public CheckBox chkPointReport;
        public Label label8;
        public Button btnSave;

        public FormButtonEdit(int index)
        {
            InitializeComponent();

            VMEdit = new ViewModel.ButtonEdit(this, index);
        }

        private void FormButtonEdit_Load(object sender, EventArgs e)
        {
            VMEdit.Data_LoadButton();
        }

        private void BtnSave_Click(object sender, EventArgs e)
        {
            VMEdit.Button_Save();
        }

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.txtButtonID = new TextBox();
            this.label2 = new Label();
            this.txtPhone1 = new TextBox();
            this.label4 = new Label();
            this.txtPhone2 = new TextBox();
            this.label3 = new Label();
            this.chkBtnEnabled = new CheckBox();
            this.chkBtnSending = new CheckBox();
            this.label5 = new Label();
            this.txtObjNum = new TextBox();
            this.label6 = new Label();
            this.txtObjZone = new TextBox();
            this.label7 = new Label();
            this.txtObjName = new TextBox();
            this.label9 = new Label();
            this.txtObjCity = new TextBox();
            this.label10 = new Label();
            this.txtObjAdds = new TextBox();
            this.chkPointReport = new CheckBox();
            this.label8 = new Label();
            this.btnSave = new Button();
            this.SuspendLayout();
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 15);
            this.label1.Text = "ID кнопки";
            this.txtButtonID.Location = new Point(130, 12);
            this.txtButtonID.ReadOnly = true;
            this.txtButtonID.Size = new Size(200, 20);
            this.label2.AutoSize = true;
            this.label2.Location = new Point(12, 41);
            this.label2.Text = "Телефон";
            this.txtPhone1.Location = new Point(130, 38);
            this.txtPhone1.ReadOnly = true;
            this.txtPhone1.Size = new Size(200, 20);
            this.label4.AutoSize = true;
            this.label4.Location = new Point(12, 67);
            this.label4.Text = "Телефон 2";
            this.txtPhone2.Location = new Point(130, 64);
            this.txtPhone2.ReadOnly = true;
            this.txtPhone2.Size = new Size(200, 20);
            this.label3.ForeColor = Color.Gray;
            this.label3.Location = new Point(12, 88);
            this.label3.Size = new Size(318, 16);
            this.label3.Text = "Телефоны кнопки задаются в приложении";
            this.chkBtnEnabled.AutoSize = true;
            this.chkBtnEnabled.Location = new Point(15, 110);
            this.chkBtnEnabled.Text = "Кнопка включена";
            this.chkBtnSending.AutoSize = true;
            this.chkBtnSending.Location = new Point(15, 133);
            this.chkBtnSending.Text = "Передавать события на ПЦН";
            this.label5.AutoSize = true;
            this.label5.Location = new Point(12, 161);
            this.label5.Text = "Номер объекта";
            this.txtObjNum.Location = new Point(130, 158);
            this.txtObjNum.Size = new Size(80, 20);
            this.label6.AutoSize = true;
            this.label6.Location = new Point(220, 161);
            this.label6.Text = "Зона";
            this.txtObjZone.Location = new Point(270, 158);
            this.txtObjZone.Size = new Size(60, 20);
            this.label7.AutoSize = true;
            this.label7.Location = new Point(12, 187);
            this.label7.Text = "Имя";
            this.txtObjName.Location = new Point(130, 184);
            this.txtObjName.Size = new Size(200, 20);
            this.label9.AutoSize = true;
            this.label9.Location = new Point(12, 213);
            this.label9.Text = "Город";
            this.txtObjCity.Location = new Point(130, 210);
            this.txtObjCity.Size = new Size(200, 20);
            this.label10.AutoSize = true;
            this.label10.Location = new Point(12, 239);
            this.label10.Text = "Дополнительно";
            this.txtObjAdds.Location = new Point(130, 236);
            this.txtObjAdds.Size = new Size(200, 20);
            this.chkPointReport.AutoSize = true;
            this.chkPointReport.Location = new Point(15, 264);
            this.chkPointReport.Text = "Отчёты по расписанию";
            this.label8.ForeColor = Color.Gray;
            this.label8.Location = new Point(12, 286);
            this.label8.Size = new Size(318, 16);
            this.label8.Text = "Контроль отчётов только для телефонов";
            this.btnSave.Location = new Point(240, 308);
            this.btnSave.Size = new Size(90, 23);
            this.btnSave.Text = "Сохранить";
            this.btnSave.Click += new EventHandler(this.BtnSave_Click);
            this.ClientSize = new Size(345, 342);
            this.Controls.AddRange(new Control[] {
                this.label1, this.txtButtonID, this.label2, this.txtPhone1, this.label4, this.txtPhone2, this.label3,
                this.chkBtnEnabled, this.chkBtnSending, this.label5, this.txtObjNum, this.label6, this.txtObjZone,
                this.label7, this.txtObjName, this.label9, this.txtObjCity, this.label10, this.txtObjAdds,
                this.chkPointReport, this.label8, this.btnSave });
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Name = "FormButtonEdit";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Редактирование кнопки";
            this.Load += new EventHandler(this.FormButtonEdit_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
