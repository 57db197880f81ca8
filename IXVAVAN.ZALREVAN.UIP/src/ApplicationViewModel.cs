/*
 * Prepares an FDI device application for a HART connection. It finds a device definition, then
 * builds and registers a data source. It also loads the language resources, creates the device
 * object from the type the definition names, and reads the device tag to confirm the connection.
 * The container, package, resource provider and the _DeviceDefinition and _Device fields are not
 * declared here and come from the FDIApplication base. InitializeDataSource has to succeed before
 * BuildDevice, because BuildDevice reads the definition it stores; CheckDeviceValidity and
 * ReadFeatures then work on the device BuildDevice creates.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows;
using SOLRELIO;
using SOLRELIO.Common;
using SOLRELIO.Core;
using SOLRELIO.FDI;
using SOLRELIO.Network;
using SOLRELIO.Util;
using Fdi.DeviceAccess;
using Fdi.Frame;
using StatusCode = SOLRELIO.Common.StatusCode;

namespace IXVAVAN.ZALREVAN.UIP
{
    public class ApplicationViewModel : FDIApplication
    {
        #region Properties
        #region FDI Master Variables group
        /// <summary>
        /// Handed to the data source in InitializeDataSource and disposed with this object; the
        /// data source is initialized with whatever value it holds at that moment, null included.
        /// </summary>
        private FDIChannelMaster _FDIChannel;
        public FDIChannelMaster Channel
        {
            get { return _FDIChannel; }
            set { _FDIChannel = value; }
        }
        #endregion
        #endregion

        #region Fields
        /// <summary>
        /// Supplied by the constructor. InitializeDataSource refuses to run without it and fills in
        /// vendor code, vendor name and port before giving it to the data source, and
        /// CheckDeviceValidity later stores the device tag in it.
        /// </summary>
        private FDIDeviceIdentity _DeviceIdentity = null;
        #endregion

        #region Constructor
        public ApplicationViewModel(IDeviceAccess deviceaccess, IFrame frame, FDIDeviceIdentity deviceIdentity, AssemblyPackageInformation assemblyPackageInformation, int langId)
            : base(deviceaccess, frame, assemblyPackageInformation, langId)
        {
            _DeviceIdentity = deviceIdentity;
            Log.Debug("Application Initialized");
        }
        #endregion
  
        #region Public methods
        /// <summary>
        /// Override for InitializeDataSource
        /// </summary>
        public override bool InitializeDataSource()
        {
            Log.Debug("Enter Application.InitializeDataSource");
            try
            {
                NamedProperties properties = new NamedProperties();
                IFDIDataSource dataSource = null;
                if (_DeviceIdentity == null)
                {
                    Log.Debug("_Identity null, Exit Application.InitializeDataSource");
                    return false;
                }

                Log.Debug("Application.InitializeDataSource: Verifying Device Type");
                // The same key is read again below to pick the data source definition, so both
                // lookups use this one connection type string.
                properties["CONNECTION_TYPE"] = "DPI.FDI.Hart";
                dataSource = new FDIDataSource(properties, this);
                if (dataSource == null)
                {
                    Log.Debug("dataSource is null, Exit Application.InitializeDataSource");
                    return false;
                }
                if (DeviceRegistry == null)
                {
                    Log.Debug("DeviceRegistry is null, Exit Application.InitializeDataSource ");
                    return false;
                }
                if (DeviceRegistry.Configuration == null)
                {
                    Log.Debug("DeviceRegistry.Configuration is null, Exit Application.InitializeDataSource ");
                    return false;
                }

                Log.Debug("Application.InitializeDataSource: Getting device definition");
                // Looked up with fixed arguments; if the configuration has no match, a
                // DeviceDefinition already registered in the container is used as the fallback.
                _DeviceDefinition = DeviceRegistry.Configuration.GetDeviceDefinition("31","-1","-1","hart");

                if (_DeviceDefinition == null)
                {
                    _DeviceDefinition = Container.Resolve<DeviceDefinition>();
                }

                if (_DeviceDefinition == null)
                {
                    Log.Debug(String.Format("Device definition not found in DeviceRegistry Configuration file, Device Type = {0}, SoftwareRevision = {1}",_DeviceIdentity.DeviceTypeCode.ToString(), _DeviceIdentity.SoftwareRevision.ToString()));
                    Log.Debug("Exit Application.InitializeDataSource");
                    return false;
                }

                // The definition must carry a data source entry for the connection type set above,
                // because its configuration path is needed a few lines down.
                DataSourceDefinition dataSourceDefinition = _DeviceDefinition.GetDataSource(properties["CONNECTION_TYPE"]);
                if (dataSourceDefinition == null)
                {
                    Log.Debug("Data Source Definition null, Exit Application.InitializeDataSource");
                    return false;
                }

                Log.Debug("Application.InitializeDataSource: Initialzing DataSource with Device Definition object");
                // The data source gets the definition and both configuration paths, resolved to
                // absolute paths in the package, before it is given the channel.
                dataSource.Initialize(_DeviceDefinition);
                dataSource.ConfigurationPath = _Package.GetFileAbsoultePath(dataSourceDefinition.ConfigurationPath);
                dataSource.DDConfigurationPath = _Package.GetFileAbsoultePath(_DeviceDefinition.ClientDeviceDefinition.DeviceConfigurationPath);

                Log.Debug("Application.InitializeDataSource: Initialzing DataSource with Channel object");
                dataSource.Initialize(Channel);

                // Convert.ToInt32 throws on a vendor code string that is not a number, and the
                // catch below then makes the method return false; for example "26" becomes 26.
                _DeviceIdentity.VendorCode = Convert.ToInt32(_DeviceDefinition.VendorCode);
                _DeviceIdentity.VendorName = _DeviceDefinition.Vendor;
                _DeviceIdentity.Port = "PORT";
                dataSource.Identity = _DeviceIdentity;
                // Assigned to DataSource and registered as the container's IDataSource only after
                // every earlier step succeeded, so a failure before this point leaves neither set
                // to the new object.
                DataSource = dataSource;

                Log.Debug("Application.InitializeDataSource: Registering datasource to Container");
                Container.RegisterInstance<IDataSource>(DataSource);
            }
            catch (Exception e)
            {
                // In debug builds the assertion stops on any exception before it is logged; in
                // release builds Debug.Assert is compiled out, and the method only logs and
                // returns false.
                Debug.Assert(false, e.Message);
                Log.Error("Exception Captured in Application.InitializeDataSource ", e);
                return false;
            }
            Log.Debug("Exit Application.InitializeDataSource");
            return true;
        }


        public override void LoadResourceFile()
        {
            Log.Debug("Enter Application.LoadResourceFile");
            // For example, with _LanguageID 1033 the package resolves
            // AppData\Languages\1033\Application.lang.
            string languageFile = _Package.GetFileAbsoultePath(string.Format(@"AppData\Languages\{0}\Application.lang", _LanguageID));
            // A failed load is only logged. It neither throws nor stops the caller.
            if (!_ResourceProvider.Load(languageFile))
            {
                Log.WriteErrorMessage(String.Format("Application::BuildDevice: Failed to load the resource file for the language ID {0}", _LanguageID));
            }
            Log.Debug("Exit Application.LoadResourceFile");
        }
        

        public override bool BuildDevice()
        {
            Log.Debug("Enter Application.BuildDevice");
            try
            {

                // _DeviceDefinition comes from InitializeDataSource; if it or its UI or client
                // part is null, the NullReferenceException is caught below and the method returns
                // false.
                string UIType = _DeviceDefinition.UIDeviceDefinition.Type;

                string UIDeviceType = _DeviceDefinition.UIDeviceDefinition.ConfigurationPath;
                string ClientType = _DeviceDefinition.ClientDeviceDefinition.Type;
                string ClientDeviceType = _DeviceDefinition.ClientDeviceDefinition.ConfigurationPath;

                Type deviceType = null;
                Assembly deviceAssembly = null;
                // Loads the client type the definition names; a null type means it could not be
                // loaded and ends the build with false.
                TypeLoader.Load(ClientType, out deviceType, out deviceAssembly);

                if (deviceType == null)
                {
                    Log.WriteErrorMessage(String.Format("Application::BuildDevice: Failed to get the object type for {0}", ClientType));
                    return false;
                }

                // Registered before resolving, so the definition is already in the container when
                // the device type mapped to IDevice on the next line is built.
                Container.RegisterInstance<DeviceDefinition>(_DeviceDefinition);
                Container.RegisterType(typeof(IDevice), deviceType);
                _Device = Container.Resolve<IDevice>();
                // If resolution yields null, setup is skipped and the method still returns true.
                if (_Device != null)
                {
                    // Paths and control factory are set before Initialize, and only the
                    // initialized device is also registered under the definition's name.
                    _Device.DeviceConfigurationPath = Package.GetFileAbsoultePath(UIDeviceType);
                    _Device.FDADeviceConfigurationPath = Package.GetFileAbsoultePath(ClientDeviceType);
                    _Device.ControlFactory = new FDIControlFactory();
                    _Device.Initialize();
                    Container.RegisterInstance<IDevice>(_DeviceDefinition.Name, _Device);
                }
            }
            catch (Exception e)
            {
                Debug.Assert(false, e.Message);
                Log.Error("Exception Captured in OnStartup ", e);
                return false;
            }
            Log.Debug("Exit Application.BuildDevice");
            return true;            
        }

        public override bool CheckDeviceValidity()
        {
            Log.Debug("Enter Application.CheckDeviceValidity");
            try
            {
                SOLRELIO.Data.Item deviceItem = new SOLRELIO.Data.Item("Tag");
                SOLRELIO.Data.ItemValueResult itemValue = null;
                OperationContext context = new OperationContext();
                DiagnosticInfo info = null;

                // Reads the Tag item as a connection check; the tag is stored only when the status
                // is good and a non-null value came back.
                StatusCode status = Device.Read(context, deviceItem, out itemValue, out info);
                if (status != null && StatusCode.IsGood(status) && itemValue != null && itemValue.Value != null)
                {
                    _DeviceIdentity.DeviceTag = itemValue.Value.ToString();
                }
                else
                {
                    // The failure is shown in a message box and logged, but the method returns
                    // true here as well as after a caught exception, so callers learn of it only
                    // from the UI and the log.
                    Frame.FrameUi.ShowMessageBox(_ResourceProvider.GetString("res_FailedToConnect"), Device.ResourceProvider.GetString("res_EDP300UIP"), MessageBoxButton.OK, MessageBoxImage.Hand);
                    Log.Error("Failed to connect to the device!");
                }
            }
            catch (Exception e)
            {
                Debug.Assert(false, e.Message);
                Log.Error("Exception captured in Application.CheckDeviceValidity ", e);
            }
            Log.Debug("Exit Application.CheckDeviceValidity");
            return true;
            
        }

        /// <summary>
        /// Read Features from the device
        /// </summary>
        public override void ReadFeatures()
        {
            // The cast to FDIDevice throws if BuildDevice produced another device type, and this
            // method does not catch it.
            SOLRELIO.Log.Debug("Enter Application.ReadFeatures");
            ((FDIDevice)_Device).ReadFeatures();
            SOLRELIO.Log.Debug("Exit Application.ReadFeatures");
        }
        #endregion

        #region Public Methods 

        /// <summary>
        /// IDisposable implementation.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
        }

        /// <summary>
        /// Releases the memory allocation.
        /// If disposable is true specific classes will be disposed
        /// </summary>
        /// <param name="disposable"></param>
        protected override void Dispose(bool disposable)
        {
            //Checks deterministic finalization
            if (disposable)
            {
                //Release managed resources
                if (Channel != null)
                {
                    // Channel is disposed and cleared only on explicit disposal, before the base
                    // class releases its own resources.
                    Channel.Dispose();
                    Channel = null;
                }
            }
            base.Dispose(disposable);
        }
        #endregion
    }
}
