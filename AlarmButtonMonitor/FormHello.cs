/*
 * Shows a fixed-size start-up window with two labels, an image and a link. The layout is built in
 * InitializeComponent, and the label colours are then replaced when the form loads. Clicking the
 * image opens the web site through the shell, and any error is shown in a message box. Clicking
 * the link sets NotAnswerReg in the shared AppConfig, saves it, hides this window and opens
 * FormMain.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using AppNetConfiguration;
using AlarmButtonMonitor.Setting;

namespace AlarmButtonMonitor
{
    public class FormHello : Form {
        [System.Runtime.CompilerServices.MethodImpl(
		  System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public FormHello()
        {
            InitializeComponent();
        }

        [System.Runtime.CompilerServices.MethodImpl(
		  System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void FormHello_Load(object sender, EventArgs e)
        {
            // Load runs after InitializeComponent, so this white text replaces the designer's
            // black text and sits on the green background.
            this.BackColor = ColorTranslator.FromHtml("#76c043");
            lblValmelin.ForeColor = Color.White;
            lblDeveloper.ForeColor = Color.White;
        }

        [System.Runtime.CompilerServices.MethodImpl(
		  System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void linkAlarmServer_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The window is hidden, not closed, so it stays alive while FormMain is open.
            this.Hide();
            // The flag is set and saved before FormMain is created.
            AppConfig.Instance().NotAnswerReg = true;
            AppConfig.Instance().WriteAwait();
            new FormMain().Show();
        }

        [System.Runtime.CompilerServices.MethodImpl(
		  System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void Link_OpenWeb_Clicked(object sender, EventArgs e)
        {
			try
			{
				// Process.Start is given a bare host name, which relies on the shell to open it;
				// any exception goes to the catch below.
				System.Diagnostics.Process.Start("www.valmelin.net");
			}
			catch(Exception ex)
			{
				MessageBox.Show("www.valmelin.net" + ex.Message, "www.valmelin.net");
			}
        }

        [System.Runtime.CompilerServices.MethodImpl(
		  System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            // The designer container is released only on an explicit Dispose, not during
            // finalization.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(
		  System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources =
			  new System.ComponentModel.ComponentResourceManager(typeof(FormHello));
            linkAlarmServer = new System.Windows.Forms.LinkLabel();
            lblDeveloper = new System.Windows.Forms.Label();
            lblValmelin = new System.Windows.Forms.Label();
            pictureBox1 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(pictureBox1)).BeginInit();
            SuspendLayout();

            // linkAlarmServer
            linkAlarmServer.AutoSize = true;
            linkAlarmServer.Font = new System.Drawing.Font("Kinnari UPC", 12F,
			  System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            linkAlarmServer.LinkColor = System.Drawing.Color.DeepSkyBlue;
            linkAlarmServer.Location = new System.Drawing.Point(205, 269);
            linkAlarmServer.Name = "linkAlarmServer";
            linkAlarmServer.Size = new System.Drawing.Size(234, 20);
            linkAlarmServer.TabIndex = 7;
            linkAlarmServer.TabStop = true;
            linkAlarmServer.Text = "เปิดหน้าจอโปรแกรม Alarm server";
            linkAlarmServer.VisitedLinkColor = System.Drawing.Color.DimGray;
            linkAlarmServer.LinkClicked +=
              new LinkLabelLinkClickedEventHandler(linkAlarmServer_LinkClicked);

            // lblDeveloper
            lblDeveloper.Font = new System.Drawing.Font("Kinnari UPC", 12F,
			  System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            lblDeveloper.ForeColor = System.Drawing.Color.Black;
            lblDeveloper.Location = new System.Drawing.Point(12, 55);
            lblDeveloper.Name = "lblDeveloper";
            lblDeveloper.Size = new System.Drawing.Size(604, 112);
            lblDeveloper.TabIndex = 6;
            lblDeveloper.Text = resources.GetString("lblDeveloper.Text");
            lblDeveloper.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

            // lblValmelin
            lblValmelin.AutoSize = true;
            lblValmelin.Font = new System.Drawing.Font("Kinnari UPC", 20.25F,
			  System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            lblValmelin.ForeColor = System.Drawing.Color.Black;
            lblValmelin.Location = new System.Drawing.Point(156, 10);
            lblValmelin.Name = "lblValmelin";
            lblValmelin.Size = new System.Drawing.Size(304, 31);
            lblValmelin.TabIndex = 5;
            lblValmelin.Text = "lblValmelin";

            // pictureBox1
            pictureBox1.Cursor = System.Windows.Forms.Cursors.Hand;
            pictureBox1.Image = ((System.Drawing.Image)
			  (resources.GetObject("pictureBox1.Image")));
            pictureBox1.Location = new System.Drawing.Point(152, 188);
            pictureBox1.Name = "pictureBox1";
            pictureBox1.Size = new System.Drawing.Size(330, 56);
            pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            pictureBox1.TabIndex = 4;
            pictureBox1.TabStop = false;
            pictureBox1.Click += new EventHandler(Link_OpenWeb_Clicked);

            // FormHello
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(628, 323);
            Controls.Add(linkAlarmServer);
            Controls.Add(lblDeveloper);
            Controls.Add(lblValmelin);
            Controls.Add(pictureBox1);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FormHello";
            StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            Text = "Alarm server";
            Load += new EventHandler(FormHello_Load);
            ((System.ComponentModel.ISupportInitialize)(pictureBox1)).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.LinkLabel linkAlarmServer;
        private System.Windows.Forms.Label lblDeveloper;
        private System.Windows.Forms.Label lblValmelin;
        private System.Windows.Forms.PictureBox pictureBox1;
    }
}
