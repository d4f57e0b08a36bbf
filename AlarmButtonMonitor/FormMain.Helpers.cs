/*
 * Thin static adapters that let callers work with WinForms controls, dialogs, list views and the
 * app's own list, map and monitor types through parameters typed as object. Each one casts its
 * arguments to one expected type and then reads a property, sets a property or calls a single
 * method. A wrong argument type throws InvalidCastException at the cast. Some getters return
 * collections or instances as object, and later helpers expect exactly those objects back.
 */
using System;
using System.Windows.Forms;
using EVBEBEX.AlarmButtonMonitorApi;
using AlarmButtonMonitor.ViewModel;

namespace AlarmButtonMonitor
{
    public partial class FormMain : Form
    {
        internal static bool GetTopWindow(object obj)
            => ((Setting.AppConfig)obj).TopWindow;

        internal static void SetTopMost(object obj, bool value)
            => ((Form)obj).TopMost = value;

        /// <summary>
        /// Returns the shared AlarmMonitor.Instance as object; GetBackup expects this same object
        /// as its first argument and casts it back to AlarmMonitor.
        /// </summary>
        internal static object GetAlarmMonitor()
            => AlarmMonitor.Instance;

        internal static DialogResult ShowFormDialog(object obj)
            => ((Form)obj).ShowDialog();

        /// <summary>
        /// Returns the ListView's selected-items collection rather than the ListView, so
        /// GetSelectedItemsCount and ClearSelectedItems must be given this result and not the
        /// control.
        /// </summary>
        internal static object GetSelectedItems(object obj)
            => ((ListView)obj).SelectedItems;

        internal static int GetSelectedItemsCount(object obj)
            => ((ListView.SelectedListViewItemCollection)obj).Count;

        internal static void SetEventsCancleScroll(object obj, bool value)
            => ((ListEvents)obj).CancleScroll = value;

        internal static void ButtonsMenuEdit(object obj)
            => ((ListButtons)obj).Menu_Edit();

        internal static object GetListItems(object obj)
            => ((ListView)obj).Items;

        /// <summary>
        /// Expects the collection returned by GetListItems; passing the ListView itself fails the
        /// cast.
        /// </summary>
        internal static int GetListItemsCount(object obj)
            => ((ListView.ListViewItemCollection)obj).Count;

        /// <summary>
        /// The index must fall within the list's items; EnsureVisible scrolls so that row is shown.
        /// </summary>
        internal static void EnsureItemVisible(object obj, int index)
            => ((ListView)obj).EnsureVisible(index);

        internal static void ButtonsListLoadObjects(object obj)
            => ((ListButtons)obj).ListLoadObjects();

        internal static void ReportStatusLoadList(object obj)
            => ((ListReportStatus)obj).LoadList();

        internal static void SetToolStripItemEnabled(object obj, bool value)
            => ((ToolStripItem)obj).Enabled = value;

        internal static void AlarmsMenuOpenMap(object obj)
            => ((ListAlarms)obj).Menu_OpenMap();

        internal static void AlarmsMenuCopyLocation(object obj)
            => ((ListAlarms)obj).Menu_CopyLocation();

        internal static Keys GetKeyCode(object obj)
            => ((KeyEventArgs)obj).KeyCode;

        /// <summary>
        /// Clearing the selected-items collection deselects every item in its ListView.
        /// </summary>
        internal static void ClearSelectedItems(object obj)
            => ((ListView.SelectedListViewItemCollection)obj).Clear();

        internal static void SetAlarmsCancleScroll(object obj, bool value)
            => ((ListAlarms)obj).CancleScroll = value;

        /// <summary>
        /// A null value casts to a null string without error, but any non-string value throws.
        /// </summary>
        internal static void SetDialogFilter(object obj, object value)
            => ((FileDialog)obj).Filter = (string)value;

        internal static void SetDialogFileName(object obj, object value)
            => ((FileDialog)obj).FileName = (string)value;

        /// <summary>
        /// string.Concat treats a null argument as empty, so "report" and null give "report".
        /// </summary>
        internal static object ConcatStrings(object first, object second)
            => string.Concat((string)first, (string)second);

        internal static void SetDialogInitialDirectory(object obj, object value)
            => ((FileDialog)obj).InitialDirectory = (string)value;

        internal static void SetDialogRestoreDirectory(object obj, bool value)
            => ((FileDialog)obj).RestoreDirectory = value;

        internal static void SetDialogAutoUpgradeEnabled(object obj, bool value)
            => ((FileDialog)obj).AutoUpgradeEnabled = value;

        internal static void SetDialogMultiselect(object obj, bool value)
            => ((OpenFileDialog)obj).Multiselect = value;

        /// <summary>
        /// Covers CommonDialog types such as the FileDialog instances configured by the setters
        /// above, unlike ShowFormDialog, which shows a Form modally.
        /// </summary>
        internal static DialogResult ShowCommonDialog(object obj)
            => ((CommonDialog)obj).ShowDialog();

        internal static object GetDialogFileName(object obj)
            => ((FileDialog)obj).FileName;

        /// <summary>
        /// Both arguments are cast here, the monitor to AlarmMonitor and the file name to string.
        /// </summary>
        internal static void GetBackup(object obj, object fileName)
            => ((AlarmMonitor)obj).GetBackup((string)fileName);

        /// <summary>
        /// The fileName string is passed to Process.Start, and its result is returned boxed as
        /// object.
        /// </summary>
        internal static object StartProcess(object fileName)
            => System.Diagnostics.Process.Start((string)fileName);

        internal static void AlarmsMenuCopyUrlMap(object obj)
            => ((ListAlarms)obj).Menu_CopyUrlMap();

        internal static void MapTestMarkerBuild(object obj)
            => ((MapTest)obj).MarkerBuild();

        internal static void MapTestMarkerChange(object obj)
            => ((MapTest)obj).MarkerChange();

        /// <summary>
        /// Sets a static property on GMapProvider, so the language applies to every GMap provider
        /// in the process, not to one map control.
        /// </summary>
        internal static void SetMapLanguage(GMap.NET.LanguageType language)
            => GMap.NET.MapProviders.GMapProvider.Language = language;

        internal static void ButtonsMenuAddPhone(object obj)
            => ((ListButtons)obj).Menu_AddPhone();

        internal static void SetControlText(object obj, object value)
            => ((Control)obj).Text = (string)value;

        internal static void ButtonsMenuEditPoint(object obj)
            => ((ListButtons)obj).Menu_EditPoint();

        internal static void SetReportStatusCancleScroll(object obj, bool value)
            => ((ListReportStatus)obj).CancleScroll = value;

        /// <summary>
        /// Accepts any object implementing IDisposable, whatever its concrete type.
        /// </summary>
        internal static void DisposeObject(object obj)
            => ((IDisposable)obj).Dispose();
    }
}
