/*
 * Carries descriptive device data as XML-bound strings: image and icon paths, version, device type
 * code, vendor code and name, and device type.
 */
using System;

using SOLRELIO.Configuration;

using NLog;

namespace SOLRELIO.Common
{
    [Serializable]
    public class DeviceInformationDefinition : ElementDefinition
    {
        /// <summary>
        /// Each of these stays null unless it is set, since no defaults or checks are applied here.
        /// </summary>
        [ConfigXMLField("smallImagePath")]
        public string SmallImagePath { get; set; }
        
        [ConfigXMLField("smallIconPath")]
        public string SmallIconPath { get; set; }

        [ConfigXMLField("version")]
        public string Version { get; set; }

        [ConfigXMLField("deviceTypeCode")]
        public string DeviceTypeCode { get; set; }

        [ConfigXMLField("vendorCode")]
        public string VendorCode { get; set; }

        [ConfigXMLField("vendorName")]
        public string VendorName { get; set; }

        [ConfigXMLField("deviceType")]
        public string DeviceType { get; set; }
    }
}
