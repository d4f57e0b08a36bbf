// Stands in for Dapper.FluentMap.Dommel (third-party, not served): ForDommel.
using Dapper.FluentMap.Configuration;

namespace Dapper.FluentMap.Dommel
{
    public static class FluentMapConfigurationExtensions
    {
        /// <summary>
        /// Dommel's resolvers read the Dommel maps from FluentMapper.EntityMaps; here SqlTableAssistant reads them there itself,
        /// so nothing is left to set up
        /// </summary>
        public static FluentMapConfiguration ForDommel(this FluentMapConfiguration config)
        {
            return config;
        }
    }
}
