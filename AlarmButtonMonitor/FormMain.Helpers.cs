using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using EVBEBEX.AlarmButtonMonitorApi;
using AlarmButtonMonitor.ViewModel;
using AlarmButtonMonitor.Services;

namespace AlarmButtonMonitor
{
    public partial class FormMain : Form
    {
        internal static object GetAppConfig()
            => Setting.AppConfig.Instance();

        internal static bool GetTopWindow(object obj)
            => ((Setting.AppConfig)obj).TopWindow;

        internal static void SetTopMost(object obj, bool value)
            => ((Form)obj).TopMost = value;

        internal static object GetAlarmMonitor()
            => AlarmMonitor.Instance;

        internal static bool ReturnTrue()
            => true;

        internal static bool ReturnFalse()
            => false;

        internal static void SetParent(object obj, object value)
            => ((Control)obj).Parent = (Control)value;

        internal static object GetFormIcon(object obj)
            => ((Form)obj).Icon;

        internal static void SetNotifyIconIcon(object obj, object value)
            => ((NotifyIcon)obj).Icon = (Icon)value;

        internal static void SetNotifyIconVisible(object obj, bool visible)
            => ((NotifyIcon)obj).Visible = visible;

        internal static void SetRadioButtonChecked(object obj, bool value)
            => ((RadioButton)obj).Checked = value;

        internal static void ButtonsMenuOpen(object obj)
            => ((ListButtons)obj).Menu_Open();

        internal static DialogResult ShowFormDialog(object obj)
            => ((Form)obj).ShowDialog();

        internal static void ButtonsMenuAddButton(object obj)
            => ((ListButtons)obj).Menu_AddButton();

        internal static void ButtonsMenuDelete(object obj)
            => ((ListButtons)obj).Menu_Delete();

        internal static object GetSelectedItems(object obj)
            => ((ListView)obj).SelectedItems;

        internal static int GetSelectedItemsCount(object obj)
            => ((ListView.SelectedListViewItemCollection)obj).Count;

        internal static void SetEventsCancleScroll(object obj, bool value)
            => ((ListEvents)obj).CancleScroll = value;

        internal static void ButtonsMenuEdit(object obj)
            => ((ListButtons)obj).Menu_Edit();

        internal static MouseButtons GetMouseButton(object obj)
            => ((MouseEventArgs)obj).Button;

        internal static void SetShowInTaskbar(object obj, bool value)
            => ((Form)obj).ShowInTaskbar = value;

        internal static void ShowControl(object obj)
            => ((Control)obj).Show();

        internal static void SetWindowState(object obj, FormWindowState value)
            => ((Form)obj).WindowState = value;

        internal static object GetNotifyIconContextMenu(object obj)
            => ((NotifyIcon)obj).ContextMenuStrip;

        internal static Point GetCursorPosition()
            => Cursor.Position;

        internal static void ShowDropDown(object obj, Point value)
            => ((ToolStripDropDown)obj).Show(value);

        internal static void DisposeComponent(object obj)
            => ((Component)obj).Dispose();

        internal static void ExitEnvironment(int exitCode)
            => Environment.Exit(exitCode);

        internal static CloseReason GetCloseReason(object obj)
            => ((FormClosingEventArgs)obj).CloseReason;

        internal static void SetCancel(object obj, bool value)
            => ((CancelEventArgs)obj).Cancel = value;

        internal static FormWindowState GetWindowState(object obj)
            => ((Form)obj).WindowState;

        internal static void HideControl(object obj)
            => ((Control)obj).Hide();

        internal static void ButtonsListSort(object obj, object value)
            => ((ListButtons)obj).ListObject_Sort((ColumnClickEventArgs)value);

        internal static DateTime GetNow()
            => DateTime.Now;

        internal static object ToCharArray(object obj)
            => ((string)obj).ToCharArray();

        internal static object SplitString(object obj, object separators, StringSplitOptions options)
            => ((string)obj).Split((char[])separators, options);

        internal static void SetItemForeColor(object obj, Color value)
            => ((ListViewItem)obj).ForeColor = value;

        internal static void SetItemBackColor(object obj, Color value)
            => ((ListViewItem)obj).BackColor = value;

        internal static void ListBeginUpdate(object obj)
            => ((ListView)obj).BeginUpdate();

        internal static object GetListItems(object obj)
            => ((ListView)obj).Items;

        internal static object AddListItem(object obj, object value)
            => ((ListView.ListViewItemCollection)obj).Add((ListViewItem)value);

        internal static bool IsFocused(object obj)
            => ((Control)obj).Focused;

        internal static bool ContainsFocus(object obj)
            => ((Control)obj).ContainsFocus;

        internal static int GetListItemsCount(object obj)
            => ((ListView.ListViewItemCollection)obj).Count;

        internal static void EnsureItemVisible(object obj, int index)
            => ((ListView)obj).EnsureVisible(index);

        internal static void ListEndUpdate(object obj)
            => ((ListView)obj).EndUpdate();

        internal static void ButtonsMenuCopy(object obj)
            => ((ListButtons)obj).Menu_Copy();

        internal static void ButtonsMenuCopyToBuffer(object obj)
            => ((ListButtons)obj).Menu_CopyToBuffer();

        internal static void ButtonsListLoadObjects(object obj)
            => ((ListButtons)obj).ListLoadObjects();

        internal static int GetSelectedTabIndex(object obj)
            => ((TabControl)obj).SelectedIndex;

        internal static bool GetRadioButtonChecked(object obj)
            => ((RadioButton)obj).Checked;

        internal static void AlarmsLoadList(object obj)
            => ((ListAlarms)obj).LoadList();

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

        internal static void ClearSelectedItems(object obj)
            => ((ListView.SelectedListViewItemCollection)obj).Clear();

        internal static void SetAlarmsCancleScroll(object obj, bool value)
            => ((ListAlarms)obj).CancleScroll = value;

        internal static void SetDialogFilter(object obj, object value)
            => ((FileDialog)obj).Filter = (string)value;

        internal static void SetDialogFileName(object obj, object value)
            => ((FileDialog)obj).FileName = (string)value;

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

        internal static DialogResult ShowCommonDialog(object obj)
            => ((CommonDialog)obj).ShowDialog();

        internal static object GetDialogFileName(object obj)
            => ((FileDialog)obj).FileName;

        internal static void GetBackup(object obj, object fileName)
            => ((AlarmMonitor)obj).GetBackup((string)fileName);

        internal static object StartProcess(object fileName)
            => System.Diagnostics.Process.Start((string)fileName);

        internal static void AlarmsMenuCopyUrlMap(object obj)
            => ((ListAlarms)obj).Menu_CopyUrlMap();

        internal static void ExecuteBackup(object obj)
            => ((BackupService)obj).ExecuteBackup();

        internal static void MapTestMarkerBuild(object obj)
            => ((MapTest)obj).MarkerBuild();

        internal static void MapTestMarkerChange(object obj)
            => ((MapTest)obj).MarkerChange();

        internal static void SetMapLanguage(GMap.NET.LanguageType language)
            => GMap.NET.MapProviders.GMapProvider.Language = language;

        internal static void SetMapMaxZoom(object obj, int value)
            => ((GMap.NET.WindowsForms.GMapControl)obj).MaxZoom = value;

        internal static void SetMapMinZoom(object obj, int value)
            => ((GMap.NET.WindowsForms.GMapControl)obj).MinZoom = value;

        internal static void SetMapProvider(object obj, object value)
            => ((GMap.NET.WindowsForms.GMapControl)obj).MapProvider = (GMap.NET.MapProviders.GMapProvider)value;

        internal static void ClearMemoryCache(object obj)
            => ((GMap.NET.CacheProviders.MemoryCache)obj).Clear();

        internal static void SetMapPosition(object obj, GMap.NET.PointLatLng value)
            => ((GMap.NET.WindowsForms.GMapControl)obj).Position = value;

        internal static void SetMapZoom(object obj, double value)
            => ((GMap.NET.WindowsForms.GMapControl)obj).Zoom = value;

        internal static void ButtonsMenuAddPhone(object obj)
            => ((ListButtons)obj).Menu_AddPhone();

        internal static void SetControlText(object obj, object value)
            => ((Control)obj).Text = (string)value;

        internal static void ButtonsMenuEditPoint(object obj)
            => ((ListButtons)obj).Menu_EditPoint();

        internal static void SetReportStatusCancleScroll(object obj, bool value)
            => ((ListReportStatus)obj).CancleScroll = value;

        internal static void DisposeObject(object obj)
            => ((IDisposable)obj).Dispose();

        internal static Type GetTypeFromHandle(RuntimeTypeHandle handle)
            => Type.GetTypeFromHandle(handle);

        internal static void SuspendControlLayout(object obj)
            => ((Control)obj).SuspendLayout();

        internal static void BeginInitialize(object obj)
            => ((ISupportInitialize)obj).BeginInit();

        internal static object GetPanel1(object obj)
            => ((SplitContainer)obj).Panel1;

        internal static object GetPanel2(object obj)
            => ((SplitContainer)obj).Panel2;

        internal static void SuspendPanelLayout(object obj)
            => ((Control)obj).SuspendLayout();

        internal static object GetToolStripItems(object obj)
            => ((ToolStrip)obj).Items;

        internal static void AddToolStripItems(object obj, object value)
            => ((ToolStripItemCollection)obj).AddRange((ToolStripItem[])value);

        internal static void SetControlLocation(object obj, Point value)
            => ((Control)obj).Location = value;

        internal static void SetControlName(object obj, object value)
            => ((Control)obj).Name = (string)value;

        internal static void SetControlSize(object obj, Size value)
            => ((Control)obj).Size = value;

        internal static void SetControlTabIndex(object obj, int value)
            => ((Control)obj).TabIndex = value;

        internal static void SetToolStripItemName(object obj, object value)
            => ((ToolStripItem)obj).Name = (string)value;

        internal static void SetToolStripItemSize(object obj, Size value)
            => ((ToolStripItem)obj).Size = value;

        internal static void SetToolStripItemText(object obj, object value)
            => ((ToolStripItem)obj).Text = (string)value;

        internal static void SetToolStripItemAutoSize(object obj, bool value)
            => ((ToolStripItem)obj).AutoSize = value;

        internal static void SetToolStripItemTextAlign(object obj, ContentAlignment value)
            => ((ToolStripItem)obj).TextAlign = value;

        internal static Color GetBlackColor()
            => Color.Black;
    }
}
