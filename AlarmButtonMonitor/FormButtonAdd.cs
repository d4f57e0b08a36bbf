/*
 * A small window for entering a button ID made of hexadecimal digits. Every edit to the text box
 * is filtered, and both the Add button and the Enter key hand off to a ViewModel.ButtonAdd object
 * that is built with a reference to this form. That object is disposed and released when the form
 * closes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace AlarmButtonMonitor
{
    public class FormButtonAdd : Form
    {
        /// <summary>
        /// Matches exactly one hex character, so it is applied to one character at a time.
        /// </summary>
        private Regex IsHex = new Regex("^[a-fA-F0-9]$");
        private ViewModel.ButtonAdd VMAdd;

        private IContainer components = null;
        public Label label1;
        public TextBox txtButtonID;
        public Label label48;
        public Label label47;
        public Button btnAdd;

        public FormButtonAdd()
        {
            InitializeComponent();

            TopMost = Setting.AppConfig.Instance().TopWindow;

            this.VMAdd = new ViewModel.ButtonAdd(this);
        }

        /// <summary>
        /// Example: typing "a1-b2" gives "A1B2". Characters that are not hex digits are dropped,
        /// and anything past the first 10 digits is cut off.
        /// </summary>
        private void TxtButtonID_TextChanged(object sender, EventArgs e)
        {
            string hex = "";

            txtButtonID.Text = txtButtonID.Text.ToUpper();

            for(int i = 0; i < txtButtonID.Text.Length; i++)
            {
                if(IsHex.IsMatch( txtButtonID.Text.Substring(i, 1) ))
                {
                    hex += txtButtonID.Text.Substring(i, 1);
                }
            }

            if(hex.Length > 10)
            {
                hex = hex.Substring(0, 10);
            }

            txtButtonID.Text = hex.ToUpper();

            // Replacing Text moves the caret, so it is put back at the end for continued typing.
            txtButtonID.SelectionStart = txtButtonID.Text.Length;
        }

        private void FormButtonAdd_Load(object sender, EventArgs e)
        {
        }

        private void BtnAdd_Click(object sender, EventArgs e)
        {
            VMAdd.Button_Add();
        }

        private void TxtButtonID_KeyUp(object sender, KeyEventArgs e)
        {
            // Enter runs the same add path as clicking Add.
            if (Keys.Enter == e.KeyCode)
            {
                VMAdd.Button_Add();
            }
        }

        private void FormButtonAdd_FormClosing(object sender, FormClosingEventArgs e)
        {
            // VMAdd is released here rather than in Dispose.
            this.VMAdd.Dispose();
            VMAdd = null;
        }

        #region Override
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FormButtonAdd));
            this.label1 = new Label();
            this.txtButtonID = new TextBox();
            this.label48 = new Label();
            this.label47 = new Label();
            this.btnAdd = new Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 25);
            this.label1.Name = "label1";
            this.label1.Size = new Size(126, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Button ID";
            // 
            // txtButtonID
            // 
            this.txtButtonID.Location = new Point(151, 22);
            this.txtButtonID.Name = "txtButtonID";
            this.txtButtonID.Size = new Size(111, 20);
            this.txtButtonID.TabIndex = 1;
            this.txtButtonID.TextChanged += new EventHandler(this.TxtButtonID_TextChanged);
            this.txtButtonID.KeyUp += new KeyEventHandler(this.TxtButtonID_KeyUp);
            // 
            // label48
            // 
            this.label48.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.label48.BackColor = Color.Transparent;
            this.label48.ForeColor = Color.Gray;
            this.label48.Location = new Point(25, 80);
            this.label48.Name = "label48";
            this.label48.Size = new Size(348, 29);
            this.label48.TabIndex = 21;
            this.label48.Text = "Please enter the SOS button number written on the Button backside in the address field. There are the top 10 digits excluding [BTN] and register.";
            // 
            // label47
            // 
            this.label47.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.label47.ForeColor = Color.Gray;
            this.label47.Location = new Point(10, 60);
            this.label47.Name = "label47";
            this.label47.Size = new Size(364, 16);
            this.label47.TabIndex = 22;
            this.label47.Text = "Remember to turn the 'device' to '0100100011' mode.";
            // 
            // btnAdd
            // 
            this.btnAdd.Location = new Point(279, 20);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new Size(94, 23);
            this.btnAdd.TabIndex = 23;
            this.btnAdd.Text = "Add";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new EventHandler(this.BtnAdd_Click);
            // 
            // FormButtonAdd
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(385, 128);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.label48);
            this.Controls.Add(this.label47);
            this.Controls.Add(this.txtButtonID);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.Name = "FormButtonAdd";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Add SOS button";
            this.FormClosing += new FormClosingEventHandler(this.FormButtonAdd_FormClosing);
            this.Load += new EventHandler(this.FormButtonAdd_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
