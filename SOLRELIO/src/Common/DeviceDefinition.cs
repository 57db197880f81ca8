/*
 * Holds a device's settings as string, bool and int fields, each exposed through a property tagged
 * with ConfigXMLField and an XML field name. It also reaches child definitions through the
 * ContainsElement and GetElement calls inherited from ElementDefinition. The DataSources, server,
 * client and UI getters each test a fixed key before fetching it and cast the result with as, so a
 * missing key and a child of another type both yield null. GetDataSource builds on the DataSources
 * getter, so it returns null both when that child is absent and when it lacks the named entry.
 */
using SOLRELIO.Configuration;
using SOLRELIO.Util;
using System;

namespace SOLRELIO.Common
{
    /// <summary>
    /// Device definition class.
    /// </summary>
    [Serializable]
    public class DeviceDefinition : ElementDefinition
    {
        /// <summary>
        /// Backing fields keep their type defaults (null strings, zero versions) until set, except
        /// isSimulation, which the constructor sets.
        /// </summary>
        private string deviceType;
        private bool isSimulation;
        /// <summary>
        /// minVersion and maxVersion are independent ints; nothing here compares them, and both
        /// read 0 until assigned.
        /// </summary>
        private int minVersion;
        private int maxVersion;
        private string version;
        private string vendorCode;
        private string deviceTypeCode;
        private string iconPath;
        private string smallImagePath;
        private string mediumImagePath;
        private string imagePath;
        private string vendor;
        private string busCategory;
        private string busCategoryName;

        /// <summary>
        /// Constructor.
        /// </summary>
        public DeviceDefinition()
        {
            // A new definition counts as a simulation until IsSimulation is set to false; without
            // this line the bool default would make it false.
            IsSimulation = true;
        }
        [ConfigXMLField("deviceType")]
        public string DeviceType
        {
            get { return deviceType; }
            set { deviceType = value; }
        }
        [ConfigXMLField("simulation")]
        public bool IsSimulation
        {
            get { return isSimulation; }
            set { isSimulation = value; }
        }
        [ConfigXMLField("minVersion")]
        public int MinVersion
        {
            get { return minVersion; }
            set { minVersion = value; }
        }
        [ConfigXMLField("maxVersion")]
        public int MaxVersion
        {
            get { return maxVersion; }
            set { maxVersion = value; }
        }
        [ConfigXMLField("version")]
        public string Version
        {
            get { return version; }
            set { version = value; }
        }
        [ConfigXMLField("vendorCode")]
        public string VendorCode 
        {
            get { return vendorCode; }
            set { vendorCode = value; }
        }
        [ConfigXMLField("deviceTypeCode")]
        public string DeviceTypeCode
        {
            get { return deviceTypeCode; }
            set { deviceTypeCode = value; }
        }
        [ConfigXMLField("iconPath")]
        public string IconPath
        {
            get { return iconPath; }
            set { iconPath = value; }
        }
        [ConfigXMLField("smallImagePath")]
        public string SmallImagePath
        {
            get { return smallImagePath; }
            set { smallImagePath = value; }
        }
        [ConfigXMLField("mediumImagePath")]
        public string MediumImagePath
        {
            get { return mediumImagePath; }
            set { mediumImagePath = value; }
        }
        [ConfigXMLField("imagePath")]
        public string ImagePath
        {
            get { return imagePath; }
            set { imagePath = value; }
        }
        [ConfigXMLField("vendor")]
        public string Vendor
        {
            get { return vendor; }
            set { vendor = value; }
        }
        /// <summary>
        /// To get data sources definition.
        /// </summary>
        public DataSourcesDefinition DataSources 
        {
            get 
            {
                // Testing ContainsElement first means GetElement only runs for a key that is
                // present; the as cast then gives null if the stored child is not a
                // DataSourcesDefinition.
                if (ContainsElement("DataSources"))
                {
                    return GetElement("DataSources") as DataSourcesDefinition;
                }
                return null;
            }
        }
        /// <summary>
        /// To get a data source definition.
        /// </summary>
        /// <param name="name">The name of the data source definition.</param>
        /// <returns>The specified data source definition.</returns>
        public DataSourceDefinition GetDataSource(string name)
        {
            // The name passes through Guard before any lookup is made.
            Guard.ArgumentNotNullOrEmptyString(name, "name");
            // DataSources is read once into a local so the ContainsElement test and the GetElement
            // call both use the same object, and the parent lookup is not repeated.
            DataSourcesDefinition dataSources = DataSources;
            // Example: with a DataSources child that has no entry named x, GetDataSource("x")
            // returns null, the same result as when there is no DataSources child at all.
            if (dataSources != null && dataSources.ContainsElement(name))
                return dataSources.GetElement(name) as DataSourceDefinition;
            return null;
        }
        /// <summary>
        /// To Get Server Device Definition
        /// </summary>
        public ServerDeviceDefinition SeverDeviceDefinition
        {
            get
            {
                // Same test-then-fetch pattern keyed by ServerDevice; a child of another type
                // under that key also yields null.
                if (ContainsElement("ServerDevice"))
                    return GetElement("ServerDevice") as ServerDeviceDefinition;
                return null;
            }
        }
        /// <summary>
        /// To Get Client Device Definition
        /// </summary>
        public ClientDeviceDefinition ClientDeviceDefinition
        {
            get
            {
                // Keyed by ClientDevice, with null for an absent or mismatched child.
                if (ContainsElement("ClientDevice"))
                    return GetElement("ClientDevice") as ClientDeviceDefinition;
                return null;
            }
        }
        /// <summary>
        /// To get UI Device Defintion class
        /// </summary>
        public UIDeviceDefinition UIDeviceDefinition
        {
            get
            {
                // Keyed by UIDevice, with null for an absent or mismatched child.
                if (ContainsElement("UIDevice"))
                    return GetElement("UIDevice") as UIDeviceDefinition;
                return null;
            }
        }

        /// <summary>
        /// BusCategory and BusCategoryName are separate tagged strings, and nothing here keeps them
        /// consistent with each other.
        /// </summary>
        [ConfigXMLField("busCategory")]
        public string BusCategory
        {
            get
            {
                return busCategory;
            }

            set
            {
                busCategory = value;
            }
        }

        [ConfigXMLField("busCategoryName")]
        public string BusCategoryName
        {
            get
            {
                return busCategoryName;
            }

            set
            {
                busCategoryName = value;
            }
        }
    }
}
