using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace CYSANIX.SimplePush
{
    // Всплывающие сообщения в правом нижнем углу экрана, одно над другим
    public class PushManager
    {
        private readonly List<Form> shown = new List<Form>();

        // Окна сообщений показываются в потоке окна, создавшего менеджер
        private readonly Control owner = new Control();

        public PushManager()
        {
            // Creating the handle here binds BeginInvoke to the constructing thread, which must
            // run a message loop for pushes to appear.
            owner.CreateControl();
        }

        // Вызывать можно из любого потока
        public void ShowPush(ItemPush push)
        {
            owner.BeginInvoke((MethodInvoker)(() =>
            {
                var form = new PushForm(push);
                var area = Screen.PrimaryScreen.WorkingArea;
                // Нижнее свободное место
                int slot = 1;
                // Picks the lowest free slot counted from the bottom. With slots 1 and 2 taken
                // this gives 3. A closed form frees its slot for reuse, and slots match by exact
                // Top computed with this form's height.
                while (shown.Exists(o => o.Top == area.Bottom - form.Height * slot))
                    slot++;
                form.Location = new Point(area.Right - form.Width, area.Bottom - form.Height * slot);
                shown.Add(form);
                form.FormClosed += (s, e) => shown.Remove(form);
                form.Show();
            }));
        }
    }
}
