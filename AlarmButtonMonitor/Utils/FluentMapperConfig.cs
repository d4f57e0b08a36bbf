/*
 * Registers the button, point-time and report-status column maps with Dapper once per process,
 * then enables Dommel so its queries resolve the same mappings.
 */
using Dapper.FluentMap;
using Dapper.FluentMap.Dommel;
using Dapper.FluentMap.Configuration;
using AlarmButtonMonitor.Buttons.Database;
using AlarmButtonMonitor.Database;

namespace AlarmButtonMonitor.Utils
{
    public class FluentMapperConfig
    {
        private static bool isStarted;
        public static void Initialize()
        {
            // Later calls return early, so the maps are registered only once.
            if (isStarted)
                return;

            FluentMapper.Initialize(e =>
            {
                e.AddMap(new ButtonMap());
                e.AddMap(new PointTimeMap());
                e.AddMap(new ReportStatusMap());

                e.ForDommel();
            });

            isStarted = true;
        }
    }
}
