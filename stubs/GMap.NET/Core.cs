// Stands in for GMap.NET (GMap.NET.Core): map points, providers and cache as plain state.
// Nothing is downloaded or drawn.
using System.Net;
using GMap.NET.CacheProviders;

namespace GMap.NET
{
    /// <summary>
    /// Plain data for map points, provider singletons and a shared settings object. The providers
    /// carry only zoom limits, starting at 1 and 17, and load nothing.
    /// </summary>
    public struct PointLatLng
    {
        public PointLatLng(double lat, double lng)
        {
            Lat = lat;
            Lng = lng;
        }

        public double Lat { get; set; }
        public double Lng { get; set; }
    }

    public delegate void PositionChanged(PointLatLng point);

    public enum LanguageType
    {
        Russian
    }

    public enum AccessMode
    {
        ServerAndCache
    }

    public class GMaps
    {
        public static readonly GMaps Instance = new GMaps();

        public MemoryCache MemoryCache { get; } = new MemoryCache();
        public AccessMode Mode { get; set; }
    }
}

namespace GMap.NET.CacheProviders
{
    public class MemoryCache
    {
        // The stand-in keeps no tiles: nothing to clear
        public void Clear()
        {
        }
    }
}

namespace GMap.NET.MapProviders
{
    public abstract class GMapProvider
    {
        public static IWebProxy WebProxy { get; set; }
        public static LanguageType Language { get; set; }

        public int MinZoom { get; protected set; } = 1;
        public int? MaxZoom { get; protected set; } = 17;
    }

    public class GoogleMapProvider : GMapProvider
    {
        public static readonly GoogleMapProvider Instance = new GoogleMapProvider();
    }

    public class YandexMapProvider : GMapProvider
    {
        public static readonly YandexMapProvider Instance = new YandexMapProvider();
    }

    public class OpenStreetMapProvider : GMapProvider
    {
        public static readonly OpenStreetMapProvider Instance = new OpenStreetMapProvider();
    }

    public class BingMapProvider : GMapProvider
    {
        public static readonly BingMapProvider Instance = new BingMapProvider();
    }

    public class WikiMapiaMapProvider : GMapProvider
    {
        public static readonly WikiMapiaMapProvider Instance = new WikiMapiaMapProvider();
    }
}
