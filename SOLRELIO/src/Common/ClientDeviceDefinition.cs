using System;

using SOLRELIO.Configuration;

namespace SOLRELIO.Common
{
    /// <summary>
    /// Client device definition class.
    /// </summary>
    [Serializable]
    public class ClientDeviceDefinition : ElementDefinition
    {
        /// <summary>
        /// Besides the three attributes shared with the server and UI parts, this part also carries
        /// a device configuration pair and a resource path. All fields stay null until set.
        /// </summary>
        private string configurationPath;
        private string configurationType;
        /// <summary>
        /// The XML attribute for this field is deviceConfigPath, shorter than the property name, so
        /// keep that spelling when editing the files.
        /// </summary>
        private string deviceConfigurationPath;
        /// <summary>
        /// DeviceConfigurationType is stored apart from ConfigurationType; nothing here keeps the
        /// two pairs consistent.
        /// </summary>
        private string deviceConfigurationType;
        private string uniqueIdType;
        private string resourcePath;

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
        /// Gets or sets the device configuration path.
        /// </summary>
        /// <value>The device configuration path.</value>
        [ConfigXMLField("deviceConfigPath")]
        public string DeviceConfigurationPath
        {
            get { return deviceConfigurationPath; }
            set { deviceConfigurationPath = value; }
        }
        /// <summary>
        /// Gets or sets the type of the device configuration.
        /// </summary>
        /// <value>The type of the device configuration.</value>
        [ConfigXMLField("deviceConfigurationType")]
        public string DeviceConfigurationType
        {
            get { return deviceConfigurationType; }
            set { deviceConfigurationType = value; }
        }
        [ConfigXMLField("uniqueIdType")]
        public string UniqueIdType
        {
            get { return uniqueIdType; }
            set { uniqueIdType = value; }
        }
        /// <summary>
        /// Gets or sets the resource path.
        /// </summary>
        /// <value>The resource path.</value>
        [ConfigXMLField("resourcePath")]
        public string ResourcePath
        {
            get { return resourcePath; }
            set { resourcePath = value; }
        }
    }
}
