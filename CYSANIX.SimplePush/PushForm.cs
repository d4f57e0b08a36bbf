/*
 * Builds a small tool window from an ItemPush, showing the icon, a bold coloured title and the
 * content. When a link action exists, it adds a link that runs the action and then closes the
 * window. The window stays above other windows, is absent from the taskbar, and closes itself at
 * the first timer tick.
 */
using System.Drawing;
using System.Windows.Forms;

namespace CYSANIX.SimplePush
{
    // Окно сообщения: поверх всех окон, закрывается само через 10 секунд
    internal class PushForm : Form
    {
        /// <summary>
        /// This is a Windows Forms timer, so Tick and its Close run on the form's thread; 10000 ms
        /// gives the 10-second lifetime.
        /// </summary>
        private readonly Timer timer = new Timer { Interval = 10000 };

        public PushForm(ItemPush push)
        {
            Text = push.Title;
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            // Manual placement leaves the position to whoever shows the form, since the
            // constructor sets no Location.
            StartPosition = FormStartPosition.Manual;
            ShowInTaskbar = false;
            TopMost = true;
            ClientSize = new Size(320, 90);

            // A null icon leaves the picture box empty while keeping the text column at x 64.
            Controls.Add(new PictureBox { Image = push.Icon, SizeMode = PictureBoxSizeMode.Zoom, Bounds = new Rectangle(8, 8, 48, 48) });
            Controls.Add(new Label { Text = push.Title, ForeColor = push.TitleColor, Font = new Font(Font, FontStyle.Bold), Bounds = new Rectangle(64, 8, 248, 20) });
            Controls.Add(new Label { Text = push.Content, Bounds = new Rectangle(64, 30, 248, 32) });

            if (push.LinkAction != null)
            {
                var link = new LinkLabel { Text = push.LinkTitle, LinkColor = push.LinkColor, Bounds = new Rectangle(64, 64, 248, 20) };
                link.LinkClicked += (s, e) =>
                {
                    push.LinkAction();
                    Close();
                };
                Controls.Add(link);
            }

            timer.Tick += (s, e) => Close();
            timer.Start();
        }

        /// <summary>
        /// The timer is not held in a components container, so it is disposed here to stop it
        /// ticking once the form is gone.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
                timer.Dispose();
            base.Dispose(disposing);
        }
    }
}
