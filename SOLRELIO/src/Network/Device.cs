/*
 * Represents one network device by wrapping an IDataSource that serves every read and write, plus
 * a container from which the resource provider and package are resolved at construction.
 * Single-item reads are wrapped into a one-element collection and passed to the data source, and
 * writes go straight through. The device configuration is loaded from a path that callers must set
 * before InitializeDeviceConfiguration runs. Dispose releases the resource provider, the
 * configuration and the data source.
 */
using System;
using System.Diagnostics;
using SOLRELIO.Common;
using SOLRELIO.Core;
using SOLRELIO.Data;
using SOLRELIO.UI;
using SOLRELIO.Localization;

namespace SOLRELIO.Network
{
  
    /// <summary>
    /// Device class defines Device object.
    /// This is the main representative of a physical device connected to the network
    /// </summary>
    public class Device:DPIBase
    {
        #region Members

        /// <summary>
        /// Owned by the device: Dispose releases it and sets it to null, after which Identity,
        /// DeviceID, Read and Write throw because they dereference it.
        /// </summary>
        protected IDataSource _DataSource = null;
        protected String _FDADeviceConfigurationPath = null;
        protected FDADeviceConfiguration _FDADeviceConfiguration = null;
        protected Int32 _DeviceStatus = 0;
        protected Int32 _DeviceCommunicationStatus = 0;
        private IDPIContainer _DPIContainer = null;
        private IDPIPackage _Pakage = null;
        private IControlFactory m_controlFactory;  

        protected IResourceProvider _ResourceProvider = null;
        private String _ResourcePath = string.Empty;  

        public IDPIPackage Pakage
        {
            get { return this._Pakage; }         
        }

        public IControlFactory ControlFactory
        {
            get { return m_controlFactory; }
            set { m_controlFactory = value; }
        } 
        #endregion

        #region Properties

        public IDataSource DataSource
        {
            get
            {
                return _DataSource;
            }
            set
            {

            }
        }

        public DeviceIdentity Identity
        {
            get
            {
                return this.DataSource.Identity;
            }
        }

        public IResourceProvider ResourceProvider
        {
            get
            {
                return _ResourceProvider;
            }
            set
            {
                _ResourceProvider = value;
            }
        }

        public String ResourcePath
        {
            get
            {
                return _ResourcePath;
            }
            set
            {
                _ResourcePath = value;
            }
        } 

        public String DeviceID
        {
            get
            {
                return this.DataSource.Identity.DeviceID;
            }
        }

        public String FDADeviceConfigurationPath
        {
            get
            {
                return _FDADeviceConfigurationPath;
            }
            set
            {
                _FDADeviceConfigurationPath = value;
            }
        }

        public FDADeviceConfiguration FDADeviceConfiguration
        {
            get
            {
                return _FDADeviceConfiguration;
            }
            set
            {
                _FDADeviceConfiguration = value;
            }
        }

        public Int32 DeviceCommunicationStatus
        {
            get
            {
                return _DeviceCommunicationStatus;
            }
            // Unlike the other setters, this one raises a property-changed notification, so bound
            // views see status changes; assigning the same value raises it again.
            set
            {
                _DeviceCommunicationStatus = value;
                OnPropertyChanged("DeviceCommunicationStatus");
            }
        }


        public IDPIContainer DPIContainer
        {
            get
            {
                return this._DPIContainer;
            }
            set
            {
                this._DPIContainer = value;
            }
        }
        #endregion

        #region Constructor/Destructor/Dispose

        /// <summary>
        /// Container must not be null, because the resource provider and package are resolved from
        /// it immediately; dataSource is stored as given and then used for every read and write.
        /// </summary>
        public Device(IDPIContainer container,IDataSource dataSource)
        {
            _DataSource = dataSource;
            this._DPIContainer = container;
            _ResourceProvider = container.Resolve<IResourceProvider>();
            _Pakage = container.Resolve<IDPIPackage>();
        }
        #endregion

        #region Methods        

        #region Device operations
     
        /// <summary>
        /// Presets the out values to Bad_NodeIdInvalid and Bad so that they still report failure if
        /// the data source returns empty arrays, then delegates to the collection overload with a
        /// one-element collection.
        /// </summary>
        public StatusCode Read(OperationContext context, Item itemToRead, out ItemValueResult resultValue, out DiagnosticInfo diagnosticInfo)
        {
            ItemValueResult[] result = new ItemValueResult[1];
            DiagnosticInfo[] diagnosticinfos = new DiagnosticInfo[1];
            resultValue = new ItemValueResult(itemToRead.Name);
            resultValue.StatusCode = StatusCode.Bad_NodeIdInvalid;
            diagnosticInfo = new DiagnosticInfo();
            diagnosticInfo.StatusCode = StatusCode.Bad;

            ItemCollection itemCollection=new ItemCollection();
            itemCollection.Add(itemToRead);
            // The arrays allocated above are replaced by whatever the data source assigns to the
            // out parameters.
            StatusCode statusCode = Read(context, itemCollection, out result, out diagnosticinfos);
            // Only the first element is used because exactly one item was requested; for example,
            // a result array of length 1 replaces the preset resultValue with its single element.
            if (result.Length > 0)
            {
                resultValue = result[0];
            }
            if (diagnosticinfos.Length > 0)
            {
                diagnosticInfo = diagnosticinfos[0];
            }
            return statusCode;
        }


        private StatusCode Read(OperationContext context, ItemCollection itemCollection, out ItemValueResult[] results, out DiagnosticInfo[] di)
        {
            return _DataSource.Read(context, itemCollection, out results, out di);
        }

        /// <summary>
        /// No preset values here: the out results and the status code are exactly what the data
        /// source returns.
        /// </summary>
        public StatusCode Write(OperationContext context, ItemValue itemToWrite, out ItemResult result, out DiagnosticInfo diagnosticInfo)
        {
            return _DataSource.Write(context, itemToWrite, out result, out diagnosticInfo);

        }

        #endregion

        #region Private Operations
        /// <summary>
        /// Requires FDADeviceConfigurationPath to be set first. A load failure is not rethrown: it
        /// asserts in debug builds and is logged, and _FDADeviceConfiguration keeps the newly
        /// created object instead of becoming null.
        /// </summary>
        public virtual void InitializeDeviceConfiguration()
        {
            try
            {
                this._FDADeviceConfiguration = new FDADeviceConfiguration();

                this._FDADeviceConfiguration.Load(this._FDADeviceConfigurationPath);
            }
            catch (Exception ex)
            {
                Debug.Assert(false, ex.Message);
                Log.Error("Failed to load FDA device configuration file" + this._FDADeviceConfigurationPath, ex);
            }
        }

        public void Dispose()
        {
            Dispose(true);
            // Cleanup has already run, so finalization of this object is suppressed.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// With disposable true, releases the owned members; the configuration and data source
        /// fields are set to null, so a repeated call does not dispose them twice, while the
        /// resource provider field is not cleared.
        /// </summary>
        protected override void Dispose(Boolean disposable)
        {
            if (disposable)
            {
                // clean up any managed resources
                if (_ResourceProvider != null)
                {
                    _ResourceProvider.Dispose();
                };
                if (_FDADeviceConfiguration != null)
                {
                    this._FDADeviceConfiguration.Dispose();
                    this._FDADeviceConfiguration = null;
                };
                if (this._DataSource != null)
                {
                    this._DataSource.Dispose();
                    this._DataSource = null;
                }
            }
            // Forces a full garbage collection on every call, whatever value is passed.
            GC.Collect();
        }
        #endregion

        #endregion
    }
}
