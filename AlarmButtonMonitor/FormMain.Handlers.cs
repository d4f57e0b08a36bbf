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
        #region Part2

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void rS3ThrLbAH(Object e, CancelEventArgs m)
        {
            bool hasSelection = GetSelectedItemsCount(GetSelectedItems(listAlarms)) > 0;

            SetToolStripItemEnabled(toolStripMenuItem2, hasSelection);
            SetToolStripItemEnabled(toolStripMenuItem3, hasSelection);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void o52TMgWojV(Object e, MouseEventArgs m)
        {
            AlarmsMenuOpenMap(ViewModelAlarms);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void r4XTPJkjmq(Object e, EventArgs m)
        {
            AlarmsMenuOpenMap(ViewModelAlarms);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void yUoTSTffWw(Object e, EventArgs m)
        {
            AlarmsMenuCopyLocation(ViewModelAlarms);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void kHXTgYpcwY(Object e, KeyEventArgs m)
        {
            if (GetKeyCode(m) == Keys.Next || GetKeyCode(m) == Keys.End)
            {
                ClearSelectedItems(GetSelectedItems(listEvents));
                EnsureItemVisible(listEvents, GetListItemsCount(GetListItems(listEvents)) - 1);

                SetEventsCancleScroll(ViewModelEvents, false);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void gw4TZYBNxO(Object e, EventArgs m)
        {
            if (GetSelectedItemsCount(GetSelectedItems(listAlarms)) <= 0)
            {
                SetAlarmsCancleScroll(ViewModelAlarms, false);
                return;
            }
            
            SetAlarmsCancleScroll(ViewModelAlarms, true);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void b28TlnQ3vr(Object e, KeyEventArgs m)
        {
            if (GetKeyCode(m) == Keys.Next || GetKeyCode(m) == Keys.End)
            {
                ClearSelectedItems(GetSelectedItems(listAlarms));
                EnsureItemVisible(listAlarms, GetListItemsCount(GetListItems(listAlarms)) - 1);

                SetAlarmsCancleScroll(ViewModelAlarms, false);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void KaQTR1MjhF(Object e, EventArgs m)
        {
            SetDialogFilter(DialogOpenFile, Strings.Get(4342));
            SetDialogFileName(DialogOpenFile, "");
            SetDialogInitialDirectory(DialogOpenFile, ConcatStrings(PathHelper.PathBackup, Strings.Get(4432)));

            SetDialogRestoreDirectory(DialogOpenFile, false);
            SetDialogAutoUpgradeEnabled(DialogOpenFile, false);
            SetDialogMultiselect(DialogOpenFile, false);

            if (ShowCommonDialog(DialogOpenFile) != DialogResult.OK) return;

            GetBackup(GetAlarmMonitor(), GetDialogFileName(DialogOpenFile));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void B53TrOgnef(Object e, EventArgs m)
        {
            StartProcess(PathHelper.PathBackup);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void zKqT3qy4lS(Object e, EventArgs m)
        {
            AlarmsMenuCopyUrlMap(ViewModelAlarms);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void e4qTUrkwL2(Object e, EventArgs m)
        {
            AlarmButtonMonitor.Utils.Factory.Resolve<BackupService>().ExecuteBackup();
            StartProcess(PathHelper.PathBackup);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void A8uTOTtfjE(Object e, EventArgs m)
        {
            MapTestMarkerBuild(ViewModelMap);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void zLnTH6F0QF(Object e, EventArgs m)
        {
            MapTestMarkerChange(ViewModelMap);

            ShowFormDialog(new FormAlarms());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void t2TTuMI3Uu(Object e, EventArgs m) // Yandex
        {
            SetMapLanguage(LanguageType.Russian);
            YandexMapProvider provider = YandexMapProvider.Instance;

            tPsTk0wXsv(provider);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void eNSTDlOeNO(Object e, EventArgs m) // Google
        {
            SetMapLanguage(LanguageType.Russian);
            GoogleMapProvider provider = GoogleMapProvider.Instance;

            tPsTk0wXsv(provider);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void p6mTJcSg6v(Object e, EventArgs m) /// OpenStreetMap
        {
            SetMapLanguage(LanguageType.Russian);

            OpenStreetMapProvider provider = OpenStreetMapProvider.Instance;

            tPsTk0wXsv(provider);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void tPsTk0wXsv(GMapProvider e)
        {
            if (e.MaxZoom.HasValue)
            {
                gmap.MaxZoom = e.MaxZoom.Value;
            }

            gmap.MinZoom = e.MinZoom;

            gmap.MapProvider = e;

            GMaps.Instance.MemoryCache.Clear();

            GMaps.Instance.Mode = AccessMode.ServerAndCache;

            gmap.Position = new PointLatLng(55.679917, 37.864887);

            gmap.Zoom = 5;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void D6vTQwIb4j(Object e, EventArgs m) // BingMap
        {
            SetMapLanguage(LanguageType.Russian);
            BingMapProvider provider = BingMapProvider.Instance;

            tPsTk0wXsv(provider);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void wrlTKHwADm(Object e, EventArgs m) // WikiMap
        {
            SetMapLanguage(LanguageType.Russian);
            WikiMapiaMapProvider provider = WikiMapiaMapProvider.Instance;

            tPsTk0wXsv(provider);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void k0lTbor4lJ(Object e, EventArgs m)
        {
            ButtonsMenuAddPhone(ViewModelButtons);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void eHpTLfdSwZ(Object e, EventArgs m)
        {
            ButtonsListLoadObjects(ViewModelButtons);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void bAQTGK4iAf(Object e, EventArgs m)
        {
            ButtonsListLoadObjects(ViewModelButtons);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void J6JTW5jMA3(Object e, EventArgs m)
        {
           ButtonsListLoadObjects(ViewModelButtons);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void EWNTnFGT1A(Object e, EventArgs m)
        {
            SetControlText(txtSearchObject, string.Empty);
            ButtonsListLoadObjects(ViewModelButtons);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void QWTTyimb3q(Object e, EventArgs m)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void KyYTNf0pZR(Object e, EventArgs m)
        {
            ButtonsMenuEdit(ViewModelButtons);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void IlmTVjJ92c(Object e, EventArgs m)
        {
            ButtonsMenuEditPoint(ViewModelButtons);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void aPrT5vf13d(Object e, EventArgs m)
        {
            if (GetSelectedItemsCount(GetSelectedItems(listReports)) > 0)
                SetReportStatusCancleScroll(ViewModelReports, true);
            else
                SetReportStatusCancleScroll(ViewModelReports, false);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void B27Tctflu4(Object e, KeyEventArgs m)
        {
            if (GetKeyCode(m) == Keys.Next || GetKeyCode(m) == Keys.End)
            {
                ClearSelectedItems(GetSelectedItems(listReports));
                EnsureItemVisible(listReports, GetListItemsCount(GetListItems(listReports)) - 1);

                SetReportStatusCancleScroll(ViewModelReports, false);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void jfJT4M6msc(Object e, EventArgs m)
        {
            ReportStatusLoadList(ViewModelReports);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void blxT7mJont(Object e, EventArgs m)
        {
            ReportStatusLoadList(ViewModelReports);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void JpPT2EXQ0G(Object e, EventArgs m)
        {
            SetTopMost(this, GetTopWindow(cfg));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                DisposeObject(components);
            }
            base.Dispose(disposing);
        }
        #endregion
    }
}
