/*
 * Event handlers for the configuration form: one limits a code box to four characters that match
 * regPswd, one passes the top-window checkbox to the view model, and one disposes the designer
 * component container.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using AlarmButtonMonitor.ViewModel;

namespace AlarmButtonMonitor
{
    public partial class FormConfig : Form
    {
        private void txtCodePointFail_TextChanged(object sender, EventArgs e)
        {
            string tmp = String.Empty;
            // Non-matching characters are dropped one by one, wherever they were typed or pasted.
            for (int i = 0; i < txtCodePointFail.Text.Length; i++)
            {
                if (regPswd.IsMatch(txtCodePointFail.Text.Substring(i, 1)))
                {
                    tmp += txtCodePointFail.Text.Substring(i, 1);
                }
            }
            // For example, six matching characters are cut to their first four.
            if (tmp.Length > 4)
            {
                tmp = tmp.Substring(0, 4);
            }
            // If this assignment raises TextChanged again, that pass finds the text already
            // filtered and leaves it unchanged.
            txtCodePointFail.Text = tmp;
            // Replacing Text moves the caret, so it is put back at the end for further typing.
            txtCodePointFail.Select(txtCodePointFail.Text.Length, 0);
        }

        private void chkTopWindow_CheckedChanged(object sender, EventArgs e)
        {
            vm.Set_TopWindow();
        }

        /// <summary>
        /// 釋放任何使用中的資源。
        /// </summary>
        /// <param name="disposing">如果應該處置 Managed 資源則為 true，否則為 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
