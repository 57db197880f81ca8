/*
 * Describes a data source by its configuration path and type, its unique-id type, and its read,
 * write and retry delays, each bound to an XML attribute.
 */
using System;

using SOLRELIO.Configuration;

namespace SOLRELIO.Common
{
    [Serializable]
    public class DataSourceDefinition : ElementDefinition
    {
        [ConfigXMLField("configurationPath")]
        public string ConfigurationPath { get; set; }

        [ConfigXMLField("configurationType")]
        public string ConfigurationType { get; set; }

        [ConfigXMLField("uniqueIdType")]
        public string UniqueIdType { get; set; }

        /// <summary>
        /// The delays have no default here, so an unset delay stays 0. This class does not fix
        /// their unit.
        /// </summary>
        [ConfigXMLField("readDelay")]
        public int ReadDelay { get; set; }

        [ConfigXMLField("writeDelay")]
        public int WriteDelay { get; set; }

        [ConfigXMLField("retryDelay")]
        public int RetryDelay { get; set; }
    }
}
