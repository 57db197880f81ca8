using System;

using SOLRELIO.Configuration;

namespace SOLRELIO.Common
{
    /// <summary>
    /// UI device definition class.
    /// </summary>
    [Serializable]
    public class UIDeviceDefinition : ElementDefinition
    {
        /// <summary>
        /// Same three attributes as ServerDeviceDefinition; each field stays null until its setter
        /// runs, so a missing attribute reads back as null.
        /// </summary>
        private string configurationPath;
        private string configurationType;
        private string uniqueIdType;
        /// <summary>
        /// Gets or sets the configuration path.
        /// </summary>
        /// <value>The configuration path.</value>
        [ConfigXMLField("configurationPath")]
        public string ConfigurationPath
        {
            get { return configurationPath; }
            set { configurationPath = value; }
        }
        /// <summary>
        /// Gets or sets the type of the configuration.
        /// </summary>
        /// <value>The type of the configuration.</value>
        [ConfigXMLField("configurationType")]
        public string ConfigurationType
        {
            get { return configurationType; }
            set { configurationType = value; }
        }
        /// <summary>
        /// The ConfigXMLField string is the XML attribute name and must change together with the
        /// files.
        /// </summary>
        [ConfigXMLField("uniqueIdType")]
        public string UniqueIdType
        {
            get { return uniqueIdType; }
            set { uniqueIdType = value; }
        }
    }
}
