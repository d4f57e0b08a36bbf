using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using AlarmButtonMonitor.Db;
using AlarmButtonMonitor.Lng;
using AlarmButtonMonitor.Model;
using AlarmButtonMonitor.Models;
using AlarmButtonMonitor.Protocols;
using AlarmButtonMonitor.Services;
using AlarmButtonMonitor.Setting;
using AlarmButtonMonitor.Utils;
using AlarmButtonMonitor.ViewModel;
using CYSANIX.DataWorker;
using CYSANIX.SimplePush;
using GMap.NET;
using GMap.NET.MapProviders;
using EVBEBEX.AlarmButtonMonitorApi;
using EVBEBEX.AlarmButtonMonitorApi.Request;
using CYSANIX.ComputerProperties.DriveSpaceFree;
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
            bool hasSelection = SFnBK0uaFujWh4m3s9Z(Ld5RbruhGb9aI6bKQ4c(listAlarms)) > 0;

            Eq84YcmR6PM8sEh8bHQ(VGumBAByRw, hasSelection);
            Eq84YcmR6PM8sEh8bHQ(hUSmp2JLkc, hasSelection);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void o52TMgWojV(Object e, MouseEventArgs m)
        {
            UfZ3DcmJdqbKQuKX4HK(rKMmIucno0);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void r4XTPJkjmq(Object e, EventArgs m)
        {
            UfZ3DcmJdqbKQuKX4HK(rKMmIucno0);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void yUoTSTffWw(Object e, EventArgs m)
        {
            RqLhHMm3RcVWpF3Tylp(rKMmIucno0);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void kHXTgYpcwY(Object e, KeyEventArgs m)
        {
            if (yU4E4DmWAFZovRIdHiL(m) == Keys.Next || yU4E4DmWAFZovRIdHiL(m) == Keys.End)
            {
                SxPmQpmOf9PyWT6rDMZ(Ld5RbruhGb9aI6bKQ4c(listEvents));
                ni6d6Om7EiuHMODCTGD(listEvents, EprIqMm2ThVP9hvYkCe(O8aZb3mjqMQQV73IDyr(listEvents)) - 1);

                RswCdEulWqxVRkY5GeO(WoUmAsATmE, false);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void gw4TZYBNxO(Object e, EventArgs m)
        {
            if (SFnBK0uaFujWh4m3s9Z(Ld5RbruhGb9aI6bKQ4c(listAlarms)) <= 0)
            {
                wIlUQpmyqDiBKmjaA8p(rKMmIucno0, false);
                return;
            }
            
            wIlUQpmyqDiBKmjaA8p(rKMmIucno0, true);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void b28TlnQ3vr(Object e, KeyEventArgs m)
        {
            if (yU4E4DmWAFZovRIdHiL(m) == Keys.Next || yU4E4DmWAFZovRIdHiL(m) == Keys.End)
            {
                SxPmQpmOf9PyWT6rDMZ(Ld5RbruhGb9aI6bKQ4c(listAlarms));
                ni6d6Om7EiuHMODCTGD(listAlarms, EprIqMm2ThVP9hvYkCe(O8aZb3mjqMQQV73IDyr(listAlarms)) - 1);

                wIlUQpmyqDiBKmjaA8p(rKMmIucno0, false);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void KaQTR1MjhF(Object e, EventArgs m)
        {
            ilTyEHmF7csW2fGjiLG(DialogOpenFile, OLN5sfuCcPFEdShAlVg(4342));
            wigu7QmZ1ggpjphjer8(DialogOpenFile, "");
            S8ikv4mHxWyl4VjFQTi(DialogOpenFile, bs6iO0mnn0EL9iRtZWn(PathCheck.PathBackup, OLN5sfuCcPFEdShAlVg(4432)));

            LvmH3imcLJQJkLZVEac(DialogOpenFile, false);
            TdSt4LmKpIThuFdGgXE(DialogOpenFile, false);
            wLscJ3mtfMHKTjflu9B(DialogOpenFile, false);

            if (AAH55MmTGDKARTK8teF(DialogOpenFile) != DialogResult.OK) return;

            yjD6KimsNhLdjUnLUK3(XMKQIjuTnPgpom0QbwK(), dEcVZGm0xfxRwwmFdNB(DialogOpenFile));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void B53TrOgnef(Object e, EventArgs m)
        {
            wwNYWfmPub38oCnj5m6(PathCheck.PathBackup);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void zKqT3qy4lS(Object e, EventArgs m)
        {
            HutKM7mNQSOO2y6DUnj(rKMmIucno0);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void e4qTUrkwL2(Object e, EventArgs m)
        {
            AlarmButtonMonitor.Utils.Factory.Resolve<BackupService>().DbExport();
            wwNYWfmPub38oCnj5m6(PathCheck.PathBackup);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void A8uTOTtfjE(Object e, EventArgs m)
        {
            R5fNwNmdTZrdRX0uJww(W40mTOdaLS);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void zLnTH6F0QF(Object e, EventArgs m)
        {
            yFDAxbmwgHs4Dg9VZbc(W40mTOdaLS);

            GgFV1suYDS37WHgqq7K(new FormAlarms());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void t2TTuMI3Uu(Object e, EventArgs m) // Yandex
        {
            dKDtIEm8DRr4TxKJwhR(LanguageType.Russian);
            YandexMapProvider provider = YandexMapProvider.Instance;

            tPsTk0wXsv(provider);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void eNSTDlOeNO(Object e, EventArgs m) // Google
        {
            dKDtIEm8DRr4TxKJwhR(LanguageType.Russian);
            GoogleMapProvider provider = GoogleMapProvider.Instance;

            tPsTk0wXsv(provider);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void p6mTJcSg6v(Object e, EventArgs m) /// OpenStreetMap
        {
            dKDtIEm8DRr4TxKJwhR(LanguageType.Russian);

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
            dKDtIEm8DRr4TxKJwhR(LanguageType.Russian);
            BingMapProvider provider = BingMapProvider.Instance;

            tPsTk0wXsv(provider);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void wrlTKHwADm(Object e, EventArgs m) // WikiMap
        {
            dKDtIEm8DRr4TxKJwhR(LanguageType.Russian);
            WikiMapiaMapProvider provider = WikiMapiaMapProvider.Instance;

            tPsTk0wXsv(provider);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void k0lTbor4lJ(Object e, EventArgs m)
        {
            qE7cnvmbtPJSk0Gf52W(er9TzQnETt);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void eHpTLfdSwZ(Object e, EventArgs m)
        {
            RBpFZqmBlcXbBtnLhqf(er9TzQnETt);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void bAQTGK4iAf(Object e, EventArgs m)
        {
            RBpFZqmBlcXbBtnLhqf(er9TzQnETt);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void J6JTW5jMA3(Object e, EventArgs m)
        {
           RBpFZqmBlcXbBtnLhqf(er9TzQnETt);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void EWNTnFGT1A(Object e, EventArgs m)
        {
            yfwVaamYoYjKJPwqK6A(txtSearchObject, string.Empty);
            RBpFZqmBlcXbBtnLhqf(er9TzQnETt);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void QWTTyimb3q(Object e, EventArgs m)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void KyYTNf0pZR(Object e, EventArgs m)
        {
            x4e9CIu9Y4NTU7jmhwA(er9TzQnETt);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void IlmTVjJ92c(Object e, EventArgs m)
        {
            YwN2YimxxffRYAyWcTb(er9TzQnETt);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void aPrT5vf13d(Object e, EventArgs m)
        {
            if (SFnBK0uaFujWh4m3s9Z(Ld5RbruhGb9aI6bKQ4c(listReports)) > 0)
                t5vXNtmgc5u33N6vTOY(A6jmmNldeH, true);
            else
                t5vXNtmgc5u33N6vTOY(A6jmmNldeH, false);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void B27Tctflu4(Object e, KeyEventArgs m)
        {
            if (yU4E4DmWAFZovRIdHiL(m) == Keys.Next || yU4E4DmWAFZovRIdHiL(m) == Keys.End)
            {
                SxPmQpmOf9PyWT6rDMZ(Ld5RbruhGb9aI6bKQ4c(listReports));
                ni6d6Om7EiuHMODCTGD(listReports, EprIqMm2ThVP9hvYkCe(O8aZb3mjqMQQV73IDyr(listReports)) - 1);

                t5vXNtmgc5u33N6vTOY(A6jmmNldeH, false);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void jfJT4M6msc(Object e, EventArgs m)
        {
            H3MFZ8mQibTM5SXBnrC(A6jmmNldeH);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void blxT7mJont(Object e, EventArgs m)
        {
            H3MFZ8mQibTM5SXBnrC(A6jmmNldeH);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void JpPT2EXQ0G(Object e, EventArgs m)
        {
            clVUCput6eBH1BOts2T(this, odceFXuKesnfNxcN07g(TS7m1K9trF));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            if (disposing && (JMtmeA1Vx6 != null))
            {
                eoiJMvmIkFhpfxXTDSr(JMtmeA1Vx6);
            }
            rJ6AfSmoUYd9XeZXIOl(this, disposing);
        }
        #endregion
    }
}
