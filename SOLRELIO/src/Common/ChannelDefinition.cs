/*
 * Describes a channel by the type names of its provider, device finder, finder data source and
 * device connector, plus the finder data source's configuration path. Each is an XML-bound string
 * with no default or logic of its own.
 */
using System;

using SOLRELIO.Configuration;

namespace SOLRELIO.Common
{
    [Serializable]
    public class ChannelDefinition : ElementDefinition
    {
        [ConfigXMLField("providerType")]
        public string ProviderType { get; set; }

        [ConfigXMLField("deviceFinderType")]
        public string DeviceFinderType { get; set; }

        [ConfigXMLField("deviceFinderDataSourceConfigurationPath")]
        public string DeviceFinderDataSourceConfigurationPath { get; set; }

        [ConfigXMLField("deviceFinderDataSourceType")]
        public string DeviceFinderDataSourceType { get; set; }

        [ConfigXMLField("deviceConnectorType")]
        public string DeviceConnectorType { get; set; }
    }
}
