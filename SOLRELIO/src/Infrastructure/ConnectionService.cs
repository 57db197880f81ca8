using System;
using System.Collections.Generic;
using SOLRELIO.Common;
using SOLRELIO.Connection;
using SOLRELIO.Core;
using SOLRELIO.Network;
using SOLRELIO.Util;
using System.Diagnostics;

namespace SOLRELIO.Infrastructure
{
    /// <summary>
    /// Provides support for managign n/w related operations 
    /// </summary>
    public class ConnectionService : IConnectionService
    {
        #region Private Member variables
        /// <summary>
        /// Used for the DI container and device registry when devices are built.
        /// </summary>
        private IDPIApplication _SOLRELIOApplication;
        private DeviceCollection _DeviceList;
        /// <summary>
        /// Nothing shown here adds to this list, so Close closes only channels that are already in
        /// it.
        /// </summary>
        private ServerConnectionList _ServerConnectionList = new ServerConnectionList();
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes an instance Connection service class
        /// <param name="solrelioApplication"> SOLRELIO application object .This is needed for device object creany</param>
        /// </summary>
        public ConnectionService(IDPIApplication solrelioApplication)
        {
            SOLRELIOApplication = solrelioApplication;
            DeviceList = new DeviceCollection();
        }

        #endregion

        #region IConnectionService Members

        /// <summary>
        /// Gets or sets solrelio application object
        /// </summary>
        public IDPIApplication SOLRELIOApplication
        {
            get { return _SOLRELIOApplication; }
            set { _SOLRELIOApplication = value; }
        }

        /// <summary>
        /// Gets or sets device collection
        /// </summary>
        public DeviceCollection DeviceList
        {
            get { return _DeviceList; }
            protected set { _DeviceList = value; }
        }

        /// <summary>
        /// Disconnects all the connected devices
        /// </summary>
        public void DisconnectAllDevices()
        {
            // Each call removes the device at index 0, so the loop ends once the list is empty; a
            // DeviceID missing from the list would loop forever.
            while (DeviceList.Count > 0)
            {
                DisconnectDevice(DeviceList[0].DeviceID);
            }
        }

        /// <summary>
        /// Disconnects device with the given device id
        /// </summary>
        /// <param name="deviceID"> unique id of the device to be disconnected</param>
        public void DisconnectDevice(string deviceID)
        {
            // Throws for a null or empty id; an id not in the list is ignored.
            Guard.StringNotNullOrEmpty(deviceID, "deviceID");
            if (DeviceList.Contains(deviceID))
            {
                IDevice device = DeviceList[deviceID];
                // The device is removed before Stop and Disconnect, so a throwing Stop still
                // leaves it out of the list.
                DeviceList.Remove(deviceID);
                device.Stop();
                device.Disconnect();
            }
        }

        /// <summary>
        /// Gets the device associated with the given device id
        /// </summary>
        /// <returns> collection of devices </returns>
        public DeviceCollection GetDevices()
        {
            return DeviceList;
        }

        /// <summary>
        /// Gets the device associated with the given device id
        /// </summary>
        /// <param name="deviceID"> unique id assigned to the device</param>
        /// <returns> device object</returns>
        public IDevice GetDevice(string deviceID)
        {
            // A null or unknown id gives null rather than an exception.
            if (DeviceList.Contains(deviceID))
            {
                return DeviceList[deviceID];
            }
            else  return null;
            
        }

        /// <summary>
        /// Checks to see if a device is connected to a given host 
        /// </summary>
        /// <param name="deviceID"> unique id assigned to the device </param>
        /// <returns> <b>true</b> indicates if the device is connected 
        /// <b>false</b> indicates if the device is not connected</returns>
        public bool IsDeviceConnected(string deviceID)
        {
            if (DeviceList.Contains(deviceID))
            {
                return true;
            }
            else return false;
        }

        /// <summary>
        /// Errors when adding, such as a duplicate key, are logged and swallowed, so the caller is
        /// not told of them.
        /// </summary>
        public void AddConnectedDevice(IDevice clientDevice)
        {
            try
            {
                DeviceList.Add(clientDevice);
            }
            catch (Exception ex)
            {
                Debug.Assert(false, ex.Message);
                Log.Error("Exception Captured", ex);
            }
        }

        /// <summary>
        /// Closes an instance of Connection service
        /// </summary>
       public void Close()
        {
            // Graceful Shutdown of all connections
            foreach (INetworkChannel connection in _ServerConnectionList)
            {
                // Each channel is closed on its own, so one failure does not stop the rest from
                // closing.
                try
                {
                    connection.Close();
                }
                catch (Exception ex)
                {
                    Debug.Assert(false, ex.Message);
                    Log.Error("Exception while closing connection ", ex);
                    
                }
            }

            // Devices are disconnected after the channels are closed.
            while (DeviceList.Count > 0)
            {
                DisconnectDevice(DeviceList[0].DeviceID);
            }
        }

       /// <summary>
       /// Initiates a connection to the specified server url
       /// </summary>
       /// <param name="serverUrl"> url to which the application intends to connect </param>
       /// <param name="deviceConnectionString"> device connetion string </param>
       /// <param name="deviceConnection"> device connection</param>
       /// <returns> <b>Reason Code</b> </returns>
        public StatusCode ConnectDevice(string serverUrl, string deviceConnectionString, out IDataSourceConnector deviceConnection)
        {
            StatusCode returnCode = StatusCode.Bad;
            deviceConnection = null;

            try
            {
                // A new LocalNetwork channel is made for each connection and is not kept, so Close
                // does not reach it.
                INetworkChannel channel = new LocalNetwork();

                // A freshly constructed object is never null, so this check always passes.
                if (channel != null)
                {
                    channel.Open(serverUrl);
                    // The status from Connect is the result; on an exception Bad is returned and
                    // deviceConnection may still be null.
                    returnCode = channel.Connect(deviceConnectionString, SOLRELIOApplication, out deviceConnection);
                }
            }
            catch (Exception e)
            {
                Debug.Assert(false, e.Message);
                Log.Error("Failed to connect the server, url = " + serverUrl, e);
                return StatusCode.Bad;
            }
            return returnCode;
        }

        /// <summary>
        /// Sets up a device in response to a data source availability event
        /// </summary>
        /// <param name="dataSource"> data source </param>
        /// <returns> device object</returns>
        public IDevice SetupDevice(IDataSource dataSource)
        {
            // Null dataSource or Identity gives null without logging.
            if (dataSource == null)
                return null;
            
            if ( dataSource.Identity == null)
                return null;

            // A device already in the list is returned as is; no new instance is built.
            if (DeviceList.Contains(dataSource.DeviceID))
            {
                Log.Info("Device " + dataSource.DeviceID + " already connected");
                return DeviceList[dataSource.DeviceID];
            }

            IDevice device = null;

            // Throws if the definition lookup fails, since this line is outside any try.
            DeviceDefinition deviceDefinition = SOLRELIOApplication.DeviceRegistry.Configuration.GetDeviceDefinition(dataSource.Identity);

            string deviceType = deviceDefinition.ClientDeviceDefinition.Type;
            string deviceConfigurationType = deviceDefinition.ClientDeviceDefinition.DeviceConfigurationType;
            string deviceConfigurationPath = deviceDefinition.ClientDeviceDefinition.DeviceConfigurationPath;

            string configurationType = deviceDefinition.ClientDeviceDefinition.ConfigurationType;
            string configurationPath = deviceDefinition.ClientDeviceDefinition.ConfigurationPath;
     
            Type clientContextType = null;
            StatusCode returnCode = StatusCode.Bad;

            Type hostConfigurationType = null;
            System.Reflection.Assembly assembly = null;

            // A load failure is only logged; the type stays null and the registration below still
            // runs with it.
            try
            {
                // Load device interaction type
                TypeLoader.Load(deviceType, out clientContextType, out assembly);
                // This reuses the assembly out variable, so only the assembly from the second load
                // is kept.
                TypeLoader.Load(deviceConfigurationType, out hostConfigurationType, out assembly);
            }
            catch (Exception ex)
            {
                Debug.Assert(false, ex.Message);
                Log.Error("Error while loading data types ", ex);
                System.Diagnostics.Debug.WriteLine("Error while loading data types ", ex.Message);
                returnCode = StatusCode.Bad;
            }

            // These registrations replace any earlier ones, so the container resolves the device
            // against the current data source and definition; this order must come before Resolve.
            SOLRELIOApplication.Container.RegisterInstance<IDataSource>(dataSource);
            SOLRELIOApplication.Container.RegisterInstance<DeviceDefinition>(deviceDefinition);
            // The IDevice mapping is changed on every setup, so later unnamed IDevice resolves get
            // this last type.
            SOLRELIOApplication.Container.RegisterTypeWithLifetimeManager(typeof(IDevice), clientContextType);

            try
            {
                device = SOLRELIOApplication.Container.Resolve<IDevice>();
                if (device != null)
                {
                    returnCode = StatusCode.Good;
                    device.DeviceConfigurationPath = deviceConfigurationPath;
                    device.FDADeviceConfigurationPath = configurationPath;
                    // Initialize runs after both paths are set, so it can read them.
                    device.Initialize();

                    // The device is registered under its id in the container, but it is not added
                    // to DeviceList here.
                    SOLRELIOApplication.Container.RegisterInstance<IDevice>(device.DeviceID, device);
                }
            }
            catch (Exception ex)
            {
                // Build errors are logged and null is returned; the DiagnosticInfo made here is
                // not passed on.
                Debug.Assert(false, ex.Message);
                returnCode = StatusCode.Bad;
                Log.Error("Error while creating Device object", ex);
                DiagnosticInfo diagnosticInfo = new DiagnosticInfo();
                diagnosticInfo.StatusCode = returnCode;
                diagnosticInfo.AdditionalInfo = ex.Message;
            }
           
            return device;
        }

        /// <summary>
        /// Builds the UI side of a device from the UI definition, without checking DeviceList for
        /// an existing device.
        /// </summary>
        public IDevice SetupUIDevice(IDataSource dataSource, DeviceDefinition deviceDefinition)
        {
            if (dataSource == null)
            {
                Log.Error("SetupUIDevice : DataSource is NULL");
                return null;
            }

            if (deviceDefinition == null)
            {
                Log.Error("SetupUIDevice : DeviceDefinition is NULL");
                return null;
            }

            IDevice device = null;

            string deviceType = deviceDefinition.UIDeviceDefinition.Type;
            string deviceConfigurationType = deviceDefinition.UIDeviceDefinition.ConfigurationType;
            string deviceConfigurationPath = deviceDefinition.UIDeviceDefinition.ConfigurationPath;

            // The FDA path comes from the client definition, while the type and the other path
            // come from the UI definition.
            string configurationType = deviceDefinition.ClientDeviceDefinition.ConfigurationType;
            string configurationPath = deviceDefinition.ClientDeviceDefinition.ConfigurationPath;

            Type uiContextType = null;
            StatusCode returnCode = StatusCode.Bad;

            Type hostConfigurationType = null;
            System.Reflection.Assembly assembly = null;

            try
            {
                // Load device interaction type
                TypeLoader.Load(deviceType, out uiContextType, out assembly);
                TypeLoader.Load(deviceConfigurationType, out hostConfigurationType, out assembly);
            }
            catch (Exception ex)
            {
                Debug.Assert(false, ex.Message);
                Log.Error("Error while loading data types ", ex);
                System.Diagnostics.Debug.WriteLine("Error while loading data types ", ex.Message);
                returnCode = StatusCode.Bad;
            }

            SOLRELIOApplication.Container.RegisterInstance<IDataSource>(dataSource);
            SOLRELIOApplication.Container.RegisterInstance<DeviceDefinition>(deviceDefinition);
            // This replaces the IDevice mapping set by the client setup, so the order of setups
            // decides the type that unnamed resolves give.
            SOLRELIOApplication.Container.RegisterTypeWithLifetimeManager(typeof(IDevice), uiContextType);

            try
            {
                device = SOLRELIOApplication.Container.Resolve<IDevice>();
                if (device != null)
                {
                    returnCode = StatusCode.Good;
                    device.DeviceConfigurationPath = deviceConfigurationPath;
                    device.FDADeviceConfigurationPath = configurationPath;
                    device.Initialize();

                    // Named by DeviceID, the same name the client device is registered under, so
                    // the later setup replaces the earlier entry.
                    SOLRELIOApplication.Container.RegisterInstance<IDevice>(device.DeviceID, device);
                }
            }
            catch (Exception ex)
            {
                Debug.Assert(false, ex.Message);
                returnCode = StatusCode.Bad;
                Log.Error("Error while creating Device object", ex);
                DiagnosticInfo diagnosticInfo = new DiagnosticInfo();
                diagnosticInfo.StatusCode = returnCode;
                diagnosticInfo.AdditionalInfo = ex.Message;
            }

            return device;
        }

        /// <summary>
        /// Sets up a device in response to a data source availability event
        /// </summary>
        /// <param name="dataSource"> data source </param>
        /// <param name="deviceDefinition"> device definition </param>
        /// <returns> device object</returns>
        public IDevice SetupClientDevice(IDataSource dataSource, DeviceDefinition deviceDefinition)
        {
            // Logs and returns null for missing inputs.
            if (dataSource == null)
            {
                Log.Error("SetupClientDevice : DataSource is NULL");
                return null;
            }

            if (deviceDefinition == null)
            {
                Log.Error("SetupClientDevice : DeviceDefinition is NULL");
                return null;
            }

            // Returns an existing connected device instead of building a second one.
            if (DeviceList.Contains(dataSource.DeviceID))
            {
                Log.Info("Device " + dataSource.DeviceID + " already connected");
                return DeviceList[dataSource.DeviceID];
            }

            IDevice device = null;

            string deviceType = deviceDefinition.ClientDeviceDefinition.Type;
            string deviceConfigurationType = deviceDefinition.ClientDeviceDefinition.ConfigurationType;
            string deviceConfigurationPath = deviceDefinition.ClientDeviceDefinition.ConfigurationPath;

            Type clientContextType = null;
            StatusCode returnCode = StatusCode.Bad;
            System.Reflection.Assembly assembly = null;

            // Only the device type is loaded; the configuration type is not needed on this path.
            try
            {
                // Load device interaction type
                TypeLoader.Load(deviceType, out clientContextType, out assembly);
            }
            catch (Exception ex)
            {
                Debug.Assert(false, ex.Message);
                Log.Error("Error while loading data types ", ex);
                System.Diagnostics.Debug.WriteLine("Error while loading data types ", ex.Message);
                returnCode = StatusCode.Bad;
            }

            SOLRELIOApplication.Container.RegisterInstance<IDataSource>(dataSource);
            SOLRELIOApplication.Container.RegisterInstance<DeviceDefinition>(deviceDefinition);
            SOLRELIOApplication.Container.RegisterTypeWithLifetimeManager(typeof(IDevice), clientContextType);

            try
            {
                device = SOLRELIOApplication.Container.Resolve<IDevice>();
                if (device != null)
                {
                    returnCode = StatusCode.Good;
                    // Only the FDA path is set, from the client configuration path.
                    device.FDADeviceConfigurationPath = deviceConfigurationPath;

                    device.Initialize();

                    SOLRELIOApplication.Container.RegisterInstance<IDevice>(device.DeviceID, device);
                }
            }
            catch (Exception ex)
            {
                Debug.Assert(false, ex.Message);
                returnCode = StatusCode.Bad;
                Log.Error("Error while creating Device object", ex);
                DiagnosticInfo diagnosticInfo = new DiagnosticInfo();
                diagnosticInfo.StatusCode = returnCode;
                diagnosticInfo.AdditionalInfo = ex.Message;
            }

            return device;
        }

        /// <summary>
        /// Initiates a canned wait on the network for events from the NetworkChannel Layer.
        /// This method will block until there is a an event to process.
        /// </summary>
        /// <param name="serverUrl"> server Url </param>
        /// <param name="deviceConnectionString"> device connetion string </param>
        /// <param name="finder"> device finder </param>
        /// <returns> <b>Reason code</b> </returns>
        public StatusCode Poll(string serverUrl, string deviceConnectionString, out IDeviceFinder finder)
        {
            StatusCode returnCode = StatusCode.Bad;
            finder = null;

            INetworkChannel channel = new LocalNetwork();

            if (channel != null)
            {
                channel.Open(serverUrl);
                // Per the summary, this blocks until the channel layer has an event.
                returnCode = channel.Poll(deviceConnectionString, SOLRELIOApplication, out finder);
            }
            return returnCode;
        }
        #endregion
    }
}
