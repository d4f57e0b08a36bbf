/*
 * Dialog for entering one phone number: the form hands itself to PhoneAddModel, which does the
 * adding when the button is clicked or Enter is pressed (btnAdd is the AcceptButton), while the
 * text box is re-filtered on every change.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CYSANIX.DataAssistant.Filters;

namespace AlarmButtonMonitor
{
    /// <summary>
    /// Окно добавления телефона (кнопки модема).
    /// </summary>
    public class FormPhoneAdd : Form
    {
        private ViewModel.PhoneAddModel VMAdd;

        public Label label1;
        public TextBox txtButtonPhone;
        public Button btnAdd;

        public FormPhoneAdd()
        {
            InitializeComponent();

            VMAdd = new ViewModel.PhoneAddModel(this);
        }

        private void BtnAdd_Click(object sender, EventArgs e)
        {
            VMAdd.AddPhoneButton();
        }

        private void TxtButtonPhone_TextChanged(object sender, EventArgs e)   // только цифры
        {
            // Assigning Text moves the caret, so its position is saved here, adjusted by FilterInt
            // through ref, and put back afterwards.
            int intCursor = txtButtonPhone.SelectionStart;

            txtButtonPhone.Text = StringIsNum.FilterInt(txtButtonPhone.Text, ref intCursor, 11, false);

            txtButtonPhone.SelectionStart = intCursor;
        }

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.txtButtonPhone = new TextBox();
            this.btnAdd = new Button();
            this.SuspendLayout();
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 15);
            this.label1.Text = "Телефон (11 цифр)";
            this.txtButtonPhone.Location = new Point(130, 12);
            this.txtButtonPhone.Name = "txtButtonPhone";
            this.txtButtonPhone.Size = new Size(130, 20);
            this.txtButtonPhone.TabIndex = 0;
            this.txtButtonPhone.TextChanged += new EventHandler(this.TxtButtonPhone_TextChanged);
            this.btnAdd.Location = new Point(270, 10);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new Size(90, 23);
            this.btnAdd.TabIndex = 1;
            this.btnAdd.Text = "Добавить";
            this.btnAdd.Click += new EventHandler(this.BtnAdd_Click);
            this.AcceptButton = this.btnAdd;
            this.ClientSize = new Size(372, 45);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtButtonPhone);
            this.Controls.Add(this.btnAdd);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Name = "FormPhoneAdd";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Добавить телефон";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
