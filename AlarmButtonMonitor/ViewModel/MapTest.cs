/*
 * Drives the map on the main form. Map moves are copied into two position text boxes. Each
 * location added to the monitor is marshalled to the UI thread, where check boxes decide whether
 * its coordinates fill the latitude and longitude boxes and whether the map recentres on it. Two
 * public methods add a marker overlay and a polygon overlay.
 */
namespace AlarmButtonMonitor.ViewModel
{
    using AlarmButtonMonitor.Buttons;
    using GMap.NET;
    using GMap.NET.WindowsForms;
    using GMap.NET.WindowsForms.Markers;
    using GMap.NET.WindowsForms.ToolTips;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Globalization;

    public partial class MapTest : MainModel
    {
        private GMapControl map;

        public MapTest(FormMain frm) : base(frm)
        {
            map = formMain.gmap;
            // Both handlers are attached here, so the form must already hold its map and the
            // monitor its location list.
            map.OnPositionChanged += gMap_OnPositionChanged;
            Monitor.Locations.LocationAdd += ItemLocationAdded;
        }


        void gMap_OnPositionChanged(PointLatLng point)
        {
            // Formatted in the current culture, so a decimal comma may appear; the parsers below
            // turn commas into dots.
            formMain.txtPositionLat.Text = point.Lat.ToString();
            formMain.txtPositionLong.Text = point.Lng.ToString();
        }

        private void ItemLocationAdded(ItemButtonLocation loc)
        {
            // Goes through ThreadSafeInvoke so form controls are touched on the UI thread; a parse
            // error inside is swallowed there.
            ThreadSafeInvoke(() => MemLocationCenterMap(loc));
        }

        private void MemLocationCenterMap(ItemButtonLocation loc)
        {
            if (formMain.chkSetLocationReceive.Checked)
            {
                formMain.txtLat.Text = loc.Location.Latitude;
                formMain.txtLong.Text = loc.Location.Longitude;
            }

            if (formMain.chkLocationWatch.Checked)
            {
                // Commas become dots before invariant parsing, so "52,37" and "52.37" both give
                // 52.37.
                var position = new PointLatLng(double.Parse(loc.Location.Latitude.Replace(',', '.'), CultureInfo.InvariantCulture),
                    double.Parse(loc.Location.Longitude.Replace(',', '.'), CultureInfo.InvariantCulture));

                map.Position = position;
            }
        }

        public void MarkerBuild()
        {
            // Parses the text boxes the same way, but here a bad number throws to the caller. Each
            // call adds a new overlay, so repeated calls pile up overlays.
            PointLatLng point = new PointLatLng(double.Parse(formMain.txtLat.Text.Replace(',', '.'), CultureInfo.InvariantCulture), double.Parse(formMain.txtLong.Text.Replace(',', '.'), CultureInfo.InvariantCulture));

            var ol = new GMapOverlay("2181231");


            var marker = new GMarkerGoogle(point, GMarkerGoogleType.red_big_stop);

            map.Overlays.Add(ol);

            ol.Markers.Add(marker);
        }


        public void MarkerChange()
        {
            GMapOverlay markersOverlay = new GMapOverlay("2183213");

            // The polygon has just two fixed corners, so it draws as a line with an empty fill
            // area.
            GMapPolygon polygon = new GMapPolygon(new List<PointLatLng>()
            {
                new PointLatLng(0.0,0.0),
                new PointLatLng(32.237,101.428),


            },"2185669");

            // Alpha 50 of 255 makes the fill mostly transparent.
            polygon.Fill = new SolidBrush(Color.FromArgb(50, Color.Red));
            polygon.Stroke = new Pen(Color.Red, 1);

            map.Overlays.Add(markersOverlay);
            markersOverlay.Polygons.Add(polygon);
        }
    }
}
