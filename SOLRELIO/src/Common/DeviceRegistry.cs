using System;
using SOLRELIO.Core;

namespace SOLRELIO.Common
{
    /// <summary>
    /// Registry for all items held by Device MetaData
    /// </summary>
    public class DeviceRegistry : IDisposable
    {
        ///<summary>
        ///Holds information about all components stored in registry
        ///</summary>
        ///<value>DeviceRegistryConfiguration</value>
            private DeviceRegistryConfiguration _Configuration;
        /// <summary>
        /// Stays available even when loading failed, but is then not initialized; after Dispose it
        /// is null.
        /// </summary>
        public DeviceRegistryConfiguration Configuration
        {
            get { return _Configuration; }
        }
        /// <summary>
        /// Constructor to initialize device registry configuration
        /// </summary>
        /// <param name="package">DPIPackage</param>
        public DeviceRegistry(IDPIPackage package)
        {
            _Configuration = new DeviceRegistryConfiguration();            

            // The registry file path is resolved relative to the package, so each package supplies
            // its own device registry.
            string configFile = package.GetFileAbsoultePath("Repositories/DeviceRegistry.xml");

            bool isLoaded= _Configuration.Load(configFile);

            // Initialize runs only after a successful load, so a missing or unreadable file leaves
            // the configuration empty without throwing.
            if (isLoaded)
            {
                _Configuration.Initialize();
            }
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Releases the configuration when disposing
        /// </summary>
        /// <param name="disposing"></param>
        private void Dispose(bool disposing)
        {
           
            if (disposing)
            {
                #region Dispose Managed resources
                // The null check and reset make a second Dispose call a no-op.
                if (_Configuration != null)
                {
                    _Configuration.Dispose();
                    _Configuration = null;
                }
                #endregion
            }
        }
    }
}
