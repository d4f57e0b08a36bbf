/*
 * A fixed palette of foreground and background colors used to paint event and status entries, with
 * most kinds having a paired "_bg" field. The static constructor fills every field once, before
 * first use; the fields stay writable, so any reassignment changes the color for all later
 * readers.
 */
using System.Drawing;
using System.Runtime.CompilerServices;

namespace AlarmButtonMonitor
{
    public struct EventColor
    {
        public static Color Default;
        public static Color Default_bg;
        public static Color System;
        public static Color System_bg;
        public static Color Error;
        public static Color Error_bg;
        public static Color Alarm;
        public static Color Alarm_bg;
        /// <summary>
        /// Unlike the other entries, the two status colors have no background pair.
        /// </summary>
        public static Color Error_status;
        public static Color Ok_status;
        public static Color Point;
        public static Color Point_bg;
        public static Color PointFail;
        public static Color PointFail_bg;

        [MethodImpl(MethodImplOptions.NoInlining)]
        static EventColor()
        {
            Default = Color.White;
            Default_bg = Color.DarkGray;
            System = Color.DimGray;
            System_bg = Color.Gainsboro;
            Error = Color.White;
            Error_bg = Color.RosyBrown;
            Alarm = Color.White;
            Alarm_bg = Color.Crimson;
            Error_status = Color.Red;
            Ok_status = Color.Green;
            Point = Color.Black;
            Point_bg = Color.LightGreen;
            PointFail = Color.White;
            PointFail_bg = Color.Crimson;
        }
    }
}
