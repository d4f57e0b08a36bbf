using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace CYSANIX.SimplePush
{
    // Всплывающие сообщения в правом нижнем углу экрана, одно над другим
    public class PushManager
    {
        private readonly List<Form> shown = new List<Form>();

        // Окно сообщения в своём потоке, поэтому вызывать можно из любого потока
        public void ShowPush(ItemPush push)
        {
            var thread = new Thread(() =>
            {
                var form = new PushForm(push);
                var area = Screen.PrimaryScreen.WorkingArea;
                lock (shown)
                {
                    form.Location = new Point(area.Right - form.Width, area.Bottom - form.Height * (shown.Count + 1));
                    shown.Add(form);
                }
                form.FormClosed += (s, e) => { lock (shown) shown.Remove(form); };

                Application.Run(form);
            });
            thread.IsBackground = true;
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
        }
    }
}
