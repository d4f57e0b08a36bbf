// Stands in for GMap.NET (GMap.NET.WindowsForms): a plain control holding the map's state
// (provider, position, zoom, overlays with markers and polygons). Nothing is drawn.
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using GMap.NET.MapProviders;

namespace GMap.NET.WindowsForms
{
    public class GMapControl : UserControl
    {
        private PointLatLng position;

        public event PositionChanged OnPositionChanged;

        public GMapProvider MapProvider { get; set; }
        /// <summary>
        /// The value is stored as given here, while GMap.NET's control clamps Zoom to
        /// MinZoom..MaxZoom.
        /// </summary>
        public double Zoom { get; set; }
        public int MinZoom { get; set; }
        public int MaxZoom { get; set; }
        /// <summary>
        /// This is a plain list here, whereas GMap.NET uses an observable collection that links
        /// each added overlay to the control.
        /// </summary>
        public List<GMapOverlay> Overlays { get; } = new List<GMapOverlay>();

        public PointLatLng Position
        {
            get => position;
            set
            {
                position = value;
                OnPositionChanged?.Invoke(value);
            }
        }
    }

    public class GMapOverlay
    {
        public GMapOverlay(string id)
        {
            Id = id;
        }

        public string Id { get; }
        public List<GMapMarker> Markers { get; } = new List<GMapMarker>();
        public List<GMapPolygon> Polygons { get; } = new List<GMapPolygon>();
    }

    public abstract class GMapMarker
    {
        protected GMapMarker(PointLatLng position)
        {
            Position = position;
        }

        public PointLatLng Position { get; set; }
    }

    public class GMapPolygon
    {
        public GMapPolygon(List<PointLatLng> points, string name)
        {
            Points = points;
            Name = name;
        }

        public List<PointLatLng> Points { get; }
        public string Name { get; }
        public Brush Fill { get; set; }
        public Pen Stroke { get; set; }
    }
}

namespace GMap.NET.WindowsForms.Markers
{
    public enum GMarkerGoogleType
    {
        red_big_stop
    }

    public class GMarkerGoogle : GMapMarker
    {
        public GMarkerGoogle(PointLatLng position, GMarkerGoogleType type) : base(position)
        {
            Type = type;
        }

        public GMarkerGoogleType Type { get; }
    }
}

namespace GMap.NET.WindowsForms.ToolTips
{
    // A marker's tool tip; the program names this namespace only
    public class GMapToolTip
    {
    }
}
