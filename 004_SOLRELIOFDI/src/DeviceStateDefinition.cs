using SOLRELIO.Configuration;
using SOLRELIO.UI;
using SOLRELIO.Util;
using System.Xml.Serialization;
using DPI.Interfaces.Core;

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
