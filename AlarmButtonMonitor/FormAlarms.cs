using System.Drawing;
using System.Windows.Forms;

namespace AlarmButtonMonitor
{
    /// <summary>
    /// Окно тревог, открываемое с вкладки карты.
    /// </summary>
    public class FormAlarms : Form
    {
        public FormAlarms()
        {
            ClientSize = new Size(400, 300);
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Тревоги";
        }
    }
}
