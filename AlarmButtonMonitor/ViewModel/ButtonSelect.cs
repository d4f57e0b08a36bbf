/*
 * Fills the list view on a button-selection form with the buttons held by the shared buttons
 * manager, leaving out the button whose Index was given to the constructor. A full load and a text
 * search each build their rows on a background thread, kept in _threadLoad. They then pass the
 * rows to SynchronizedInvoke, which replaces the list's items on the control, sorts them and
 * reselects the row that was selected before. Starting a load or search aborts the worker held in
 * _threadLoad and starts a new one, so the newest request fills the list. Column clicks change the
 * sort column or flip the sort order.
 */
using System;
using System.Windows.Forms;
using AlarmButtonMonitor.Buttons;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using CYSANIX.DataAssistant.ListTools;


namespace AlarmButtonMonitor.ViewModel
{
    public class ButtonSelect: MainModel
    {
        private FormButtonSelect frmSelect_;

        private ButtonsManager _btnsManager;

        private Thread _threadLoad;

        /// <summary>
        /// Column index given to ListViewItemComparer after every refresh; ListObject_Sort changes
        /// it.
        /// </summary>
        private int _sortColumn = 0;

        public int SortColumn { get => _sortColumn; set => _sortColumn = value; }

        /// <summary>
        /// Button index left out of the list; rows with this Index are skipped by both load and
        /// search.
        /// </summary>
        private int Index = 0;

        public ButtonSelect(FormButtonSelect frm, int index) : base(frm)
        {
            frmSelect_ = frm;
            _btnsManager = Monitor.MButtons;
            Index = index;
        }

        public void ListLoadObjects()
        {
            // The current-thread check lets the search worker call this for empty input without
            // aborting itself.
            if (_threadLoad != null && _threadLoad != Thread.CurrentThread)
            {
                _threadLoad.Abort();
            }

            _threadLoad = new Thread(ListThreadLoadObjects);
            _threadLoad.Start();
        }

        public void ListSearchObjects(string value)
        {
            if (_threadLoad != null)
            {
                _threadLoad.Abort();
            }

            _threadLoad = new Thread(() => ThreadListSearchObjects(value.ToLower()));

            _threadLoad.Start();
        }

        /// <summary>
        /// Reads the first column, which holds the button Index, of the selected row; for example
        /// "12" gives 12. Returns -1 when no row or several rows are selected, or when the text is
        /// not an integer.
        /// </summary>
        public int SelectItemIndex()
        {
            try
            {
                if (frmSelect_.listButtons.SelectedItems.Count == 1)
                {
                    return int.Parse(frmSelect_.listButtons.SelectedItems[0].SubItems[0].Text);
                }
            }
            catch 
            {
            }

            return -1;
        }

        private void ThreadListSearchObjects(string value)
        {
            // With no buttons or empty search text, a full unfiltered load runs in place of the
            // search.
            if (_btnsManager.Buttons.Count <= 0 || value.Length <= 0)
            {
                ListLoadObjects();
                return;
            }

            List<ListViewItem> items = new List<ListViewItem>();

            value = value.ToUpperInvariant();

            // Loops over an array copy of the button collection rather than the collection itself.
            ItemButton[] list = _btnsManager.Buttons.ToArray();

            for (int i = 0; i < list.Length; i++)
            {
                ItemButton row = list[i];

                if (row.Index == Index)
                {
                    continue;
                }

                // A row matches when the search text appears anywhere in its ButtonID, Name,
                // Number or Adds.
                if (row.ButtonID.ToUpperInvariant().Contains(value) || row.Name.ToUpperInvariant().Contains(value) || row.Number.Contains(value) || row.Adds.ToUpperInvariant().Contains(value))
                {
                    // Columns are Index, ButtonID for mobile-app buttons or Phone1 for others,
                    // Number and Name; disabled buttons are drawn gray.
                    ListViewItem item = new ListViewItem(new string[] { row.Index.ToString(), row.IsMobileApp ? row.ButtonID : row.Phone1, row.Number, row.Name });

                    if (row.Enabled == false)
                    {
                        item.ForeColor = Color.Gray;
                    }
                    else
                    {
                        item.ForeColor = Color.Black;
                    }

                    items.Add(item);
                }
            }

            // Changes to the list view are passed through SynchronizedInvoke, while the rows are
            // built on the worker thread.
            SynchronizedInvoke(frmSelect_.listButtons, () =>
            {
                // The selection is read before Clear, because Clear removes it.
                int selected = SelectItemIndex();

                frmSelect_.listButtons.BeginUpdate();
                frmSelect_.listButtons.Items.Clear();

                frmSelect_.listButtons.Items.AddRange(items.ToArray());

                frmSelect_.listButtons.EndUpdate();

                frmSelect_.listButtons.Sort();

                // Sort runs with the comparer already installed; a new comparer is then set from
                // SortColumn and the current Sorting.
                frmSelect_.listButtons.ListViewItemSorter = new ListViewItemComparer(SortColumn, frmSelect_.listButtons.Sorting);

                // Only positive indexes are restored, so nothing is reselected after -1 (no
                // selection) or a button with Index 0.
                if (selected > 0)
                {
                    try
                    {
                        // Searches from item 0 in the first column only, without prefix matching,
                        // for the previously selected Index text.
                        var item = frmSelect_.listButtons.FindItemWithText(selected.ToString(), false, 0, false);

                        if (item != null)
                        {
                            frmSelect_.listButtons.Items[item.Index].Selected = true;
                        }
                    }
                    catch
                    {
                    }
                }
            });
        }

        /// <summary>
        /// Builds the same rows as the search worker, with no text filter, then refreshes the
        /// control the same way.
        /// </summary>
        private void ListThreadLoadObjects()
        {
            List<ListViewItem> items = new List<ListViewItem>();

            ItemButton[] list = _btnsManager.Buttons.ToArray(); 

            for (int i = 0; i < list.Length; i++)
            {
                ItemButton row = list[i];

                if (row.Index == Index)
                {
                    continue;
                }

                ListViewItem item = new ListViewItem(new string[] { row.Index.ToString(), row.IsMobileApp ? row.ButtonID : row.Phone1, row.Number, row.Name });

                 if (row.Enabled == false)
                {
                    item.ForeColor = Color.Gray;
                }
                else
                {
                    item.ForeColor = Color.Black;
                }

                items.Add(item);
            }

            SynchronizedInvoke(frmSelect_.listButtons, () =>
            {
                int selected = SelectItemIndex();

                frmSelect_.listButtons.BeginUpdate();
                frmSelect_.listButtons.Items.Clear();

                frmSelect_.listButtons.Items.AddRange(items.ToArray());

                frmSelect_.listButtons.EndUpdate();

                frmSelect_.listButtons.Sort();

                frmSelect_.listButtons.ListViewItemSorter = new ListViewItemComparer(SortColumn, frmSelect_.listButtons.Sorting);

                if (selected > 0)
                {
                    try
                    {
                        var item= frmSelect_.listButtons.FindItemWithText(selected.ToString(),false,0,false);

                        if (item!=null)
                        {
                            frmSelect_.listButtons.Items[item.Index].Selected = true;
                        }
                    }
                    catch
                    {
                    }
                }
            });
        }

        /// <summary>
        /// Clicking a new column sorts it ascending, and clicking the current column flips the
        /// order. For example, with column 0 ascending, a click on column 2 gives column 2
        /// ascending, and a second click gives descending.
        /// </summary>
        public void ListObject_Sort(ColumnClickEventArgs e)
        {
            if (e.Column != SortColumn && e.Column != -1)
            {
                SortColumn = e.Column;
                frmSelect_.listButtons.Sorting = SortOrder.Ascending;
            }
            else
            {
                if (frmSelect_.listButtons.Sorting == SortOrder.Ascending)
                {
                    frmSelect_.listButtons.Sorting = SortOrder.Descending;
                }
                else
                {
                    frmSelect_.listButtons.Sorting = SortOrder.Ascending;
                }
            }

            frmSelect_.listButtons.Sort();

            this.frmSelect_.listButtons.ListViewItemSorter = new ListViewItemComparer(e.Column, frmSelect_.listButtons.Sorting);
        }
    }
}
