/*
 * Keeps the report list view in step with the report status manager in two ways: a full rebuild on
 * creation and on each LoadList call, and single rows appended as OnReport fires. Both paths use
 * the same filter and row format. In report-only mode, a report must match the selected button's
 * Phone1. A report whose matched button has PointReport off is skipped. Full rebuilds collect rows
 * off the UI thread, then swap them into the list inside a synchronized invoke, and a newer
 * LoadList cancels the older run's token.
 */
using AlarmButtonMonitor.Buttons;
using AlarmButtonMonitor.Database;
using AlarmButtonMonitor.Events;
using System.Windows.Forms;
using System;
using System.Threading.Tasks;
using System.Collections.Generic;

namespace AlarmButtonMonitor.ViewModel
{
    /// <summary>
    /// 事件列表
    /// </summary>
    public class ListReportStatus : MainModel
    {
        /// <summary>
        /// When true, rows are added without scrolling the list to its last item.
        /// </summary>
        public bool CancleScroll { get; set; } = false;
        private ReportStatusManager CManager { get; set; }
        /// <summary>
        /// 檢索button 
        /// </summary>
        private ButtonsManager BManager { get; set; }

        /// <summary>
        /// Source for the latest LoadList run; cancelling it makes that run skip its list update.
        /// </summary>
        private System.Threading.CancellationTokenSource ListTask { get; set; }

        /// <summary>
        /// The first load runs synchronously with index -1, so in report-only mode the list is
        /// cleared and the selection prompt is shown.
        /// </summary>
        public ListReportStatus(FormMain frm) : base(frm)
        {
            CManager = Monitor.reportStatusManager;
            BManager = Monitor.MButtons;
            CManager.OnReport += ReportTrigger;
            //首次載入在視窗的執行緒
            LoadReport();
        }

        /// <summary>
        /// The list view is only touched inside ThreadSafeInvoke.
        /// </summary>
        private void ReportTrigger(ReportStatus e)
        {
            ThreadSafeInvoke(delegate
            {
                UpdateList(e);
            });
        }
        private void UpdateList(ReportStatus e)
        {
            var a = base.formMain;
            ItemButton m = null;
            //只列出選擇的目標
            if (a.rdReportOnly.Checked == true)
            {
                var index = SelectButtonIndex();
                // -1 means zero or several rows are selected, so the report is not appended.
                if (index <= 0)
                {
                    return;
                }
                m = BManager.GetButton(index);
                // If GetButton returns null, m stays null and the phone lookup below decides
                // instead.
                if (m != null && !e.Phone.Equals(m.Phone1))
                {
                    return;
                }
            }
            var b = m ?? BManager.GetPhone(e.Phone);
            // A phone with no known button is still listed, labelled as an unedited target.
            if (b != null && !b.PointReport)
            {
                return;
            }
            string name;
            if (b == null || string.IsNullOrWhiteSpace(b.Name))
            {
                name = $"未編輯目標 {e.Phone}";
            }
            else
            {
                name = $"{b.Name} 電話索引 {b.Phone1}";
            }
            // Columns are report index, time added, fail or success text, and display name.
            var item = new ListViewItem(new string[] { e.Index.ToString(), e.TimeAdd.ToString(), e.IsFail ? "失敗" : "成功", name });
            item.ForeColor = e.IsFail ? EventColor.PointFail_bg : System.Drawing.Color.Black;
            a.listReports.BeginUpdate();
            a.listReports.Items.Add(item);
            if (CancleScroll == false)
            {
                a.listReports.EnsureVisible(a.listReports.Items.Count - 1);
            }
            a.listReports.EndUpdate();
        }
        public void LoadList()
        {
            // The selection is read here, before the background task starts.
            var index = SelectButtonIndex();
            // Cancelling the previous token stops only its final list update, not its row
            // building.
            ListTask?.Cancel();
            ListTask = new System.Threading.CancellationTokenSource();
            var token = ListTask.Token;
            Task.Run(() =>
             {
                 LoadReport(index, token);
             },
            token);
        }
        private void LoadReport(int index = -1, System.Threading.CancellationToken token = default)
        {
            ItemButton button = null;
            List<ListViewItem> itemsr = new List<ListViewItem>();
            bool only = formMain.rdReportOnly.Checked;
            //全部列出
            if (only == false)
            {
                SelectVisible(false);
            }
            //未選擇
            else if (index <= 0)
            {
                SelectVisible(true);
            }
            else
            {
                button = BManager.GetButton(index);
                SelectVisible(false);
            }
            // Iterates over an array copy of the reports.
            var reports = CManager.Reports.ToArray();
            for (var j = 0; j < reports.Length; j++)
            {
                var a = reports[j];
                if (only == true)
                {
                    if (button == null)
                    {
                        // No button for the selected index means no rows, so the list ends up
                        // empty.
                        break;
                    }
                    if (!a.Phone.Equals(button.Phone1))
                    {
                        continue;
                    }
                }
                // In report-only mode the selected button is reused; otherwise each report's phone
                // is looked up.
                var button1 = button ?? BManager.GetPhone(a.Phone);
                if (button1 != null && !button1.PointReport)
                {
                    continue;
                }
                string name;
                if (button1 == null || string.IsNullOrWhiteSpace(button1.Name))
                {
                    name = $"未編輯目標 {a.Phone}";
                }
                else
                {
                    name = $"{button1.Name} 電話索引 {button1.Phone1}";
                }
                var item = new ListViewItem(new string[] { a.Index.ToString(), a.TimeAdd.ToString(), a.IsFail ? "失敗" : "成功", name });
                item.ForeColor = a.IsFail ? EventColor.PointFail_bg : System.Drawing.Color.Black;
                itemsr.Add(item);
            }
            /////畫方法
            MainModel.SynchronizedInvoke(formMain.listReports, delegate
             {
                 // Cancellation is checked only here, so a superseded run still builds rows but
                 // never replaces the list.
                 if (token.IsCancellationRequested) return;
                 formMain.listReports.BeginUpdate();
                 // Clear plus AddRange between BeginUpdate and EndUpdate replaces the whole list
                 // in one redraw.
                 formMain.listReports.Items.Clear();
                 formMain.listReports.Items.AddRange(itemsr.ToArray());
                 if (CancleScroll == false && formMain.listReports.Items.Count > 0)
                 {
                     formMain.listReports.EnsureVisible(formMain.listReports.Items.Count - 1);
                 }
                 formMain.listReports.EndUpdate();
             });
        }
        /// <summary>
        /// Shows or hides the target-selection label on the form's thread.
        /// </summary>
        private void SelectVisible(bool e)
        {
            var a = base.formMain.lbReportObjectSelect;
            MainModel.SynchronizedInvoke(base.formMain,
                    delegate
                    {
                        a.Visible = e;
                    });
        }
        /// <summary>
        /// 回傳選取按鈕的索引
        /// </summary>
        /// <returns></returns>
        public int SelectButtonIndex()
        {
            var a = base.formMain.listButtons;
            try
            {
                // Only a single selection yields an index, taken from the first column; "12" gives
                // 12, while "abc" throws and falls through to -1.
                var count = a.SelectedItems.Count;
                if (count == 1)
                {
                    return int.Parse(a.SelectedItems[0].SubItems[0].Text);
                }
            }
            catch
            {
            }
            return -1;
        }
    }
}
