using SOLRELIO.Configuration;
using System.Xml.Serialization;

namespace SOLRELIO.FDI
{
    /// <summary>
    /// Defines the state of the device.
    /// </summary>
    public class DeviceStateDefinition : ConfigurationElement
    {
        /// <summary>
        /// The value comes from the "priority" attribute of the configuration XML.
        /// </summary>
        private int _priority;

        /// <summary>
        /// Priority of the state
        /// </summary>
        [ConfigXMLField("priority")]
        public int Priority
        {
            get { return _priority; }
            set { _priority = value; }
        }
    }
}
