using System;
using System.Collections.Generic;
using SOLRELIO.Data;
using SOLRELIO.Network;
using SOLRELIO.Configuration;
using SOLRELIO.Util;
using System.Windows.Threading;
using System.Linq;

namespace SOLRELIO.Common
{

    public class DeviceRegistryConfiguration : Configuration.Configuration
    {
        public List<DeviceDefinition> DeviceDefinitionList
        {
            get { return _DeviceDefinitionList; }
        }

        public Dictionary<string, DeviceInformationDefinition> DeviceInformationDictionary
        {
            get { return _DeviceInformationDictionary; }
        }

        internal void InitializeDeviceInformation()
        {
            _DeviceInformationDictionary = new Dictionary<string, DeviceInformationDefinition>();

            //Get the DeviceInformation section of the configuration. 
            Section deviceInfoSection = GetSection("deviceInformationSection");
            
            //Make sure that the section is valid
            if (deviceInfoSection == null)
                return;

            //Loop through all the items within the DeviceInformation section and add them to our DeviceInformation dictionary
            foreach (DeviceInformationDefinition devInfoDefn in deviceInfoSection.Children)
            {
                // Type code "61" is keyed by code plus device type, since several device types
                // share that code; all others are keyed by code alone and a later duplicate
                // replaces the earlier one.
                if (!devInfoDefn.DeviceTypeCode.Equals("61"))
                {
                    _DeviceInformationDictionary[devInfoDefn.DeviceTypeCode] = devInfoDefn;

                    Log.Debug("Initialize Device Information : " + devInfoDefn.Name);
                }
                else
                {
                    _DeviceInformationDictionary[devInfoDefn.DeviceTypeCode + devInfoDefn.DeviceType] = devInfoDefn;

                    Log.Debug("Initialize Device Information : " + devInfoDefn.Name);
                }
            }
        }

        //Loop through all our Device definitions and put each one in the dictionary
        internal void InitialzeDeviceList()
        {
            Section deviceInfoSection = GetSection("deviceSection");

            _DeviceDefinitionList = new List<DeviceDefinition>();
            
            // Throws if the configuration has no "deviceSection".
            foreach (DeviceDefinition devDefn in deviceInfoSection.Children)
            {
                _DeviceDefinitionList.Add(devDefn);
            }
        }

        public override bool Load(string configurationFilePath)
        {
            Guard.ArgumentNotNullOrEmptyString(configurationFilePath, "configurationFilePath");

            bool result = base.Load(configurationFilePath);
            return result;
        }

        /// <summary>
        /// The device list is built first; both lookups need Initialize to have run, or they meet
        /// null collections.
        /// </summary>
        public override void Initialize()
        {
            InitialzeDeviceList();
            InitializeDeviceInformation();
        }

        /// <summary>
        /// Gets the device info
        /// </summary>
        /// <param name="deviceTypeCode"></param> 
        /// <returns></returns>
        public DeviceInformationDefinition GetDeviceInformation(string deviceTypeCode)
        {
            if (_DeviceInformationDictionary.ContainsKey(deviceTypeCode))
                return _DeviceInformationDictionary[deviceTypeCode];
            else
                return null;
        }

        public DeviceInformationDefinition GetDeviceInformation(string vendorCode, string deviceTypeCode)
        {
            // This overload uses the plain code key, so it cannot find "61" entries, which are
            // stored under code plus type.
            if (_DeviceInformationDictionary.ContainsKey(deviceTypeCode))
            {
                DeviceInformationDefinition definition = _DeviceInformationDictionary[deviceTypeCode];
                if (definition.VendorCode.Equals(vendorCode))
                    return _DeviceInformationDictionary[deviceTypeCode];
            }
            return null;
        }

        public DeviceDefinition GetDeviceDefinition(DeviceIdentity deviceIdentity)
        {
            //First call the method to get the definition from typecode
            return GetDeviceDefinition(deviceIdentity.DeviceTypeCode);
        }

        public DeviceDefinition GetDeviceDefinition(string vendor, string deviceTypeCode, string version, string DeviceType)
        {
            // The version must be a decimal integer string or Convert throws before any lookup.
            int versionNumber = Convert.ToInt32(version);
            string versionString;

            do
            {
                // Follows 3.5 spec which requires numbering scheme to be distinct for any tag class. The "one version" number versions (10 or less) simply 
                //  match the original stamped firmware version #. The new 2 version number (11-99) versioning carry an implied "dot" between versions, 
                //  and only use the minimum version (numbers 11-99) in the offerring tag class. The individual version acceptance must be in the driver build. 
                //  As a result the offerring tag class could use version number increments greater than 1 between offering devices using this scheme and 
                //  tags accepting this range of versions may exclude some versions for which there is no driver build to support.
                versionString = versionNumber.ToString();
                // Three-digit versions are cut to their first two digits: 123 becomes 12. After
                // that the search steps down one version at a time until a match or below zero.
                if (versionNumber > 100)
                    versionString = (versionNumber / 10).ToString();
                versionNumber = Convert.ToInt32(versionString);

                try
                {
                    // Single throws when none or more than one definition matches; both cases are
                    // logged and the search moves to the next lower version.
                    return _DeviceDefinitionList.Where(definition => (definition.VendorCode == vendor)
                        && (definition.MinVersion <= versionNumber) && (definition.MaxVersion >= versionNumber)
                        && (definition.DeviceTypeCode == deviceTypeCode)
                        && definition.DeviceType == DeviceType).Single();
                }
                catch (Exception e)
                {
                    System.Diagnostics.Debug.Assert(false, e.Message);
                    Log.Error("Exception Captured in GetDeviceDefinition()", e);
                }

                versionNumber--;
            } while (versionNumber > -1);

            return null;
        }

        public DeviceDefinition GetDeviceDefinition(string name)
        {
            DeviceDefinition devDefn = null;

            Section section = GetSection("deviceSection");

            if (section.ContainsElement(name))
            {
                devDefn = section.GetElement(name) as DeviceDefinition;
            }
            return devDefn;
        }

        public DeviceInformationDefinition GetDeviceInformation(string vendorCode, string deviceTypeCode, string DeviceType)
        {
            if (_DeviceInformationDictionary.ContainsKey(deviceTypeCode + DeviceType))
            {
                DeviceInformationDefinition definition = _DeviceInformationDictionary[deviceTypeCode + DeviceType];
                if (definition.VendorCode.Equals(vendorCode))
                    return definition;
            }
            return null;
        }
        /// <summary>
        /// fetch a device definition that supports generic Deice type code
        /// </summary>
        /// <param name="deviceTypeCode"></param>
        /// <returns></returns>
        public DeviceDefinition GetDeviceDefinition(int deviceTypeCode)
        {
            // The first definition with this type code wins, regardless of vendor, version or
            // device type.
            DeviceDefinition devDef = _DeviceDefinitionList.Where<DeviceDefinition>(D => D.DeviceTypeCode == deviceTypeCode.ToString()).FirstOrDefault();
            return devDef;
        }
        #region IDevice Configuration


        /// <summary>
        /// seeketh out the requested channel configuration
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public ChannelDefinition GetChannelDefinition(string name)
        {
            Section section = GetSection("channelSection");
            if (section.ContainsElement(name))
            {
                return section.GetElement(name) as ChannelDefinition;
            }
            else
                return null;
        }


        #endregion

        //implement dispose pattern.
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_DeviceDefinitionList != null)
                {
                    System.Collections.IEnumerator enumerator = _DeviceDefinitionList.GetEnumerator() as System.Collections.IEnumerator;
                    if (enumerator != null)
                    {
                        while (enumerator.MoveNext())
                        {
                            DeviceDefinition D = enumerator.Current as DeviceDefinition;
                            if (D != null)
                            {
                                D.Dispose();
                                D = null;
                            }
                        }
                    }
                    _DeviceDefinitionList.Clear();
                    _DeviceDefinitionList = null;
                }
                if (_DeviceInformationDictionary != null)
                {
                    System.Collections.IEnumerator enumerator = _DeviceInformationDictionary.GetEnumerator() as System.Collections.IEnumerator;
                    if (enumerator != null)
                    {
                        while (enumerator.MoveNext())
                        {
                            DeviceInformationDefinition D = enumerator.Current as DeviceInformationDefinition;
                            if (D != null)
                            {
                                D.Dispose();
                                D = null;
                            }
                        }
                    }
                    _DeviceInformationDictionary.Clear();
                    _DeviceInformationDictionary = null;
                }
                // Call Base calls smart deletor for its child elements.
            }
            // The base dispose runs after the lists are cleared, and also when not disposing.
            base.Dispose(disposing);
        }

        //contains the definition of the device type code mapping.
        private List<DeviceDefinition> _DeviceDefinitionList = null;
        private Dictionary<string, DeviceInformationDefinition> _DeviceInformationDictionary = null;

    }

}
