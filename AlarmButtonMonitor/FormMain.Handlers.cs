/*
 * Event handlers for the main window, each forwarding to a view-model or helper method. The
 * alarms, events and reports lists share one pattern: selecting a row sets that view model's
 * "CancleScroll" flag to true, and pressing PageDown or End clears the selection, scrolls to the
 * last row and sets the flag back to false. Other handlers open and create backups, switch the map
 * tile provider, reload the buttons list when its filter or search text changes, and reapply the
 * topmost setting when the window is activated.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using AlarmButtonMonitor.Protocols;
using AlarmButtonMonitor.Services;
using AlarmButtonMonitor.Setting;
using AlarmButtonMonitor.Utils;
using AlarmButtonMonitor.ViewModel;
using CYSANIX.SimplePush;
using GMap.NET;
using GMap.NET.MapProviders;
using EVBEBEX.AlarmButtonMonitorApi;
using GMap.NET.WindowsForms;
using GMap.NET.WindowsForms.Markers;
using GMap.NET.WindowsForms.ToolTips;

namespace AlarmButtonMonitor
{
    public partial class FormMain : Form
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ContextAlarmsList_Opening(object sender, CancelEventArgs e)
        {
            // The count of selected alarm rows decides whether the context menu's entries can be
            // used.
            bool hasSelection = GetSelectedItemsCount(GetSelectedItems(listAlarms)) > 0;

            // Both entries are enabled or disabled together and the menu still opens either way,
            // so with nothing selected it shows with these entries greyed out.
            SetToolStripItemEnabled(toolStripMenuItem2, hasSelection);
            SetToolStripItemEnabled(toolStripMenuItem3, hasSelection);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ListAlarms_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            AlarmsMenuOpenMap(ViewModelAlarms);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ToolStripMenuItem2_Click(object sender, EventArgs e)
        {
            AlarmsMenuOpenMap(ViewModelAlarms);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ToolStripMenuItem3_Click(object sender, EventArgs e)
        {
            AlarmsMenuCopyLocation(ViewModelAlarms);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ListEvents_KeyDown(object sender, KeyEventArgs e)
        {
            // Keys.Next is the same key as PageDown, so either PageDown or End jumps to the newest
            // row.
            if (GetKeyCode(e) == Keys.Next || GetKeyCode(e) == Keys.End)
            {
                // Clearing the selection first leaves no row selected once the view jumps to the
                // end.
                ClearSelectedItems(GetSelectedItems(listEvents));
                // The target index is the item count minus one, the last row; with an empty list
                // the value passed is -1.
                EnsureItemVisible(listEvents, GetListItemsCount(GetListItems(listEvents)) - 1);

                // Setting the flag to false matches the state that an empty selection gives in the
                // alarms and reports handlers.
                SetEventsCancleScroll(ViewModelEvents, false);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ListAlarms_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Zero selected rows sets the flag to false and any selection sets it to true; the
            // early return keeps the true branch from running.
            if (GetSelectedItemsCount(GetSelectedItems(listAlarms)) <= 0)
            {
                SetAlarmsCancleScroll(ViewModelAlarms, false);
                return;
            }
            
            SetAlarmsCancleScroll(ViewModelAlarms, true);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ListAlarms_KeyDown(object sender, KeyEventArgs e)
        {
            if (GetKeyCode(e) == Keys.Next || GetKeyCode(e) == Keys.End)
            {
                ClearSelectedItems(GetSelectedItems(listAlarms));
                // Same jump-to-end sequence as the events list, applied to the alarms list and its
                // view model.
                EnsureItemVisible(listAlarms, GetListItemsCount(GetListItems(listAlarms)) - 1);

                SetAlarmsCancleScroll(ViewModelAlarms, false);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ToolStripMenuItem7_Click(object sender, EventArgs e)
        {
            // Both the filter and the initial folder's subpath come from the string table; the
            // folder is the backup path with that subpath appended.
            SetDialogFilter(DialogOpenFile, Strings.Get(4342));
            SetDialogFileName(DialogOpenFile, "");
            SetDialogInitialDirectory(DialogOpenFile, ConcatStrings(PathHelper.PathBackup, Strings.Get(4432)));

            // The dialog is fixed to single-file selection, with RestoreDirectory and
            // AutoUpgradeEnabled both turned off.
            SetDialogRestoreDirectory(DialogOpenFile, false);
            SetDialogAutoUpgradeEnabled(DialogOpenFile, false);
            SetDialogMultiselect(DialogOpenFile, false);

            // Any result other than OK, such as Cancel, leaves without touching the alarm monitor.
            if (ShowCommonDialog(DialogOpenFile) != DialogResult.OK) return;

            // The one chosen file path is passed with the alarm monitor to GetBackup.
            GetBackup(GetAlarmMonitor(), GetDialogFileName(DialogOpenFile));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ToolStripMenuItem8_Click(object sender, EventArgs e)
        {
            StartProcess(PathHelper.PathBackup);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ToolStripMenuItem4_Click(object sender, EventArgs e)
        {
            AlarmsMenuCopyUrlMap(ViewModelAlarms);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ToolStripMenuItem6_Click(object sender, EventArgs e)
        {
            // BackupService is taken from the factory on each click, not kept in a field.
            AlarmButtonMonitor.Utils.Factory.Resolve<BackupService>().ExecuteBackup();
            // The backup folder is opened only after ExecuteBackup returns.
            StartProcess(PathHelper.PathBackup);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Button1_Click(object sender, EventArgs e)
        {
            MapTestMarkerBuild(ViewModelMap);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Button2_Click(object sender, EventArgs e)
        {
            MapTestMarkerChange(ViewModelMap);

            // The test marker is changed before a new FormAlarms is shown.
            ShowFormDialog(new FormAlarms());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RadioButton1_CheckedChanged(object sender, EventArgs e) // Yandex
        {
            // Each provider handler sets the map language to Russian before switching providers.
            SetMapLanguage(LanguageType.Russian);
            SelectMapProvider(YandexMapProvider.Instance);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RadioButton2_CheckedChanged(object sender, EventArgs e) // Google
        {
            SetMapLanguage(LanguageType.Russian);
            SelectMapProvider(GoogleMapProvider.Instance);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RadioButton3_CheckedChanged(object sender, EventArgs e) /// OpenStreetMap
        {
            SetMapLanguage(LanguageType.Russian);

            SelectMapProvider(OpenStreetMapProvider.Instance);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SelectMapProvider(GMapProvider provider)
        {
            // Some providers give no maximum zoom; then the control keeps its current maximum.
            if (provider.MaxZoom.HasValue)
            {
                gmap.MaxZoom = provider.MaxZoom.Value;
            }

            gmap.MinZoom = provider.MinZoom;

            // The zoom bounds are set before the provider is assigned.
            gmap.MapProvider = provider;

            // Clearing the in-memory tile cache keeps tiles from the previous provider out of the
            // new map.
            GMaps.Instance.MemoryCache.Clear();

            // ServerAndCache lets tiles be fetched from the server and also use the cache.
            GMaps.Instance.Mode = AccessMode.ServerAndCache;

            // The view is reset to this fixed point at zoom 5 on every provider switch, so the
            // user's current position and zoom are lost.
            gmap.Position = new PointLatLng(55.679917, 37.864887);

            gmap.Zoom = 5;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RadioButton4_CheckedChanged(object sender, EventArgs e) // BingMap
        {
            SetMapLanguage(LanguageType.Russian);
            SelectMapProvider(BingMapProvider.Instance);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RadioButton5_CheckedChanged(object sender, EventArgs e) // WikiMap
        {
            SetMapLanguage(LanguageType.Russian);
            SelectMapProvider(WikiMapiaMapProvider.Instance);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ToolStripMenuItem9_Click(object sender, EventArgs e)
        {
            ButtonsMenuAddPhone(ViewModelButtons);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ToolStripMenuItem10_Click(object sender, EventArgs e)
        {
            ButtonsListLoadObjects(ViewModelButtons);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void MenushowactItem_CheckedChanged(object sender, EventArgs e)
        {
            // Toggling this menu item reloads the objects list, just as the reload menu item does.
            ButtonsListLoadObjects(ViewModelButtons);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void TxtSearchObject_TextChanged(object sender, EventArgs e)
        {
           // The list is rebuilt on every change to the search text, so each keystroke triggers a
           // reload.
           ButtonsListLoadObjects(ViewModelButtons);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Button3_Click(object sender, EventArgs e)
        {
            // Emptying the search box and then reloading gives the full, unfiltered list.
            SetControlText(txtSearchObject, string.Empty);
            ButtonsListLoadObjects(ViewModelButtons);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void TxtSearchObject_Click(object sender, EventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void MenubtneditProfileItem_Click(object sender, EventArgs e)
        {
            ButtonsMenuEdit(ViewModelButtons);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void MenubtneditPointItem_Click(object sender, EventArgs e)
        {
            ButtonsMenuEditPoint(ViewModelButtons);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ListReports_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Same selection rule as the alarms list: any selected report sets the flag to true,
            // none sets it to false.
            if (GetSelectedItemsCount(GetSelectedItems(listReports)) > 0)
                SetReportStatusCancleScroll(ViewModelReports, true);
            else
                SetReportStatusCancleScroll(ViewModelReports, false);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ListReports_KeyDown(object sender, KeyEventArgs e)
        {
            if (GetKeyCode(e) == Keys.Next || GetKeyCode(e) == Keys.End)
            {
                ClearSelectedItems(GetSelectedItems(listReports));
                // Same jump-to-end sequence as the other lists, applied to the reports list.
                EnsureItemVisible(listReports, GetListItemsCount(GetListItems(listReports)) - 1);

                SetReportStatusCancleScroll(ViewModelReports, false);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RdReportAll_Checked(object sender, EventArgs e)
        {
            // Both report radio buttons call the same loader, which reads the current choice
            // itself.
            ReportStatusLoadList(ViewModelReports);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RdReportOnly_Checked(object sender, EventArgs e)
        {
            ReportStatusLoadList(ViewModelReports);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FormMain_Activated(object sender, EventArgs e)
        {
            // The topmost setting is read from the config on every activation, so a changed
            // setting applies the next time the window is activated.
            SetTopMost(this, GetTopWindow(cfg));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            // Designer components are disposed only when disposing is true and the container
            // exists; the base class always runs last.
            if (disposing && (components != null))
            {
                DisposeObject(components);
            }
            base.Dispose(disposing);
        }
    }
}
