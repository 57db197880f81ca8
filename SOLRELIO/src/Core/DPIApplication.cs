using System;
using System.IO.Ports;

using SOLRELIO.Util;
using SOLRELIO.Common;
using SOLRELIO.Configuration;
using SOLRELIO.Client;

namespace SOLRELIO.Core
{
	/// <summary>
	/// This is an abstract class to manage different DPI application running on the DPI FrameWork.
	/// </summary>
	public abstract class DPIApplication : IDPIApplication, IDisposable
	{
		#region Private member variables
		private SOLRELIO.UI.IDPIContainer _Container;
        #endregion

        #region Public Methods
        /// <summary>
        ///This method should be over ridden by user to build device the way he wants
        /// </summary>
        /// <returns></returns>
		public abstract bool BuildDevice();
        #endregion
        #region Properties
        /// <summary>
		/// Gets or sets the container      
		/// </summary>
		/// <value></value>
		public SOLRELIO.UI.IDPIContainer Container
		{

			get { return _Container;}
			set { _Container = value;}
		}

		#endregion

		#region Protected Member variables

		/// <summary>
		/// Member variable for device
		/// </summary>
		protected SOLRELIO.Network.IDevice _Device  = null;

		/// <summary>
		/// Member variable for data source
		/// </summary>
		protected SOLRELIO.Network.IDataSource _DataSource = null;

		/// <summary>
		/// Member variable for DPIPackage
		/// </summary>
		protected IDPIPackage _Package = null;

		/// <summary>
		/// Member variable for Resource provider
		/// </summary>
		protected SOLRELIO.Localization.IResourceProvider _ResourceProvider = null;
		
		/// <summary>
		/// Member variable for Device Registry
		/// </summary>
		protected SOLRELIO.Common.DeviceRegistry _DeviceRegistry = null;

		/// <summary>
		/// Member variable for language ID.
		/// </summary>
		protected int _LanguageID = 1033;

		#endregion Protected Member variables

		#region Constructor
		
		/// <summary>
		/// DPIApplication constructor. The parameter is the Package information for the 
		/// </summary>
		/// <param name="assemblyPackageInformation"></param>
		/// <param name="languageID"></param>
		public DPIApplication( AssemblyPackageInformation assemblyPackageInformation, int languageID = 1033)
		{
            // The container is created first because every registration below goes into it, and
            // the application registers itself so resolved components get this same instance.
            Container = new SOLRELIOContainer();

			// The package must exist before the resource provider and device registry, since both
			// are handed this package.
			_Package = new DPIPackage( assemblyPackageInformation );

			_LanguageID = languageID;
			_ResourceProvider = new SOLRELIO.Localization.ResourceProvider();
			_ResourceProvider.Package = _Package;

			// The registry is built from the package, so replacing Package later does not change
			// the package this registry was built with.
			_DeviceRegistry = new SOLRELIO.Common.DeviceRegistry( _Package );
		
			// Register all the instances
			Container.RegisterInstanceWithLifetimeManager<IDPIApplication>( this );
			Container.RegisterInstanceWithLifetimeManager<SOLRELIO.Common.DeviceRegistry>( _DeviceRegistry );
			// The container registers itself, so components resolved from it can ask for the
			// container.
			Container.RegisterInstanceWithLifetimeManager<SOLRELIO.UI.IDPIContainer>( Container );
			Container.RegisterInstanceWithLifetimeManager<IDPIPackage>( _Package );
			// Registration happens once here; assigning ResourceProvider, DeviceRegistry or
			// Package later does not update what the container hands out.
			Container.RegisterInstanceWithLifetimeManager<SOLRELIO.Localization.IResourceProvider>( _ResourceProvider );
		}

		#endregion Constructor

		#region Public Properties
		/// <summary>
		/// Get or set the Device object to the application object
		/// </summary>
		public SOLRELIO.Network.IDevice Device
		{
			get{return _Device;}
			set{_Device = value;}
		}

		/// <summary>
		/// Get or set the DataSource object to the application object
		/// </summary>
		public SOLRELIO.Network.IDataSource DataSource
		{
			get{return _DataSource;}
			set{_DataSource = value;}
		}
		#endregion  Public Properties

		#region Public Propperties

		/// <summary>
		/// Gets or sets the Package object to the application object
		/// </summary>
		public IDPIPackage Package
		{
			get{return _Package;}
			set{_Package = value;}
		}

		/// <summary>
		/// Gets or sets the ResourceProvider object to the application object
		/// </summary>
		public SOLRELIO.Localization.IResourceProvider ResourceProvider
		{
			get{return _ResourceProvider;}
			set{_ResourceProvider = value;}
		}

		/// <summary>
		/// Gets or sets the DeviceRegistry object to the application object; 
		/// holds how many instance of a device running.
		/// </summary>
		public SOLRELIO.Common.DeviceRegistry DeviceRegistry
		{
			get{return _DeviceRegistry;}
			set{_DeviceRegistry = value;}
		}

        public virtual void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);

        }
        /// <summary>
        /// Cleanup runs only when called with true and only while Container is still set, so a
        /// second call finds it null and does nothing.
        /// </summary>
        protected virtual void Dispose(bool disposable)
        {
            if (disposable == true)
            {
                if (Container != null)
                {
                    Container.Dispose();
                    // Clearing Container marks the object disposed; Package and ResourceProvider
                    // are left as they are.
                    Container = null;
                    _DeviceRegistry = null;
                    _Device = null;
                    _DataSource = null;
                }
            }
        }
		#endregion Public Propperties
	}
}
