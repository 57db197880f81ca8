using SOLRELIO.Util;
using System;
using System.Linq;
using System.IO;
using System.Reflection;
using SOLRELIO.Core;
using SOLRELIO.Common;
using Fdi.Frame;
using Fdi.DeviceAccess;

namespace SOLRELIO.FDI
{
    /// <summary>
    /// Base class that provides common facilities for DPI FDI Application.
    /// This class implements IDPIApplication without providing any implementation
    /// to its abstract methods. It provides basic functionalities like helpers methods
    /// which are common to all FDI DPI implementations.
    /// </summary>
    public abstract class FDIApplication : DPIApplication, IFDIApplication
    {
        /// <summary>
        /// This cache is filled on the first Path read and then reused.
        /// </summary>
        private static string _Path = null;
        private IFrame _Frame;
        private IDeviceAccess _DeviceAccess;

        /// <summary>
        /// Gets and Sets the frame object
        /// </summary>
        public IFrame Frame
        {
            get { return _Frame; }
            set { _Frame = value; }
        }

        /// <summary>
        /// Gets and Sets the DeviceAccess object
        /// </summary>
        public IDeviceAccess DeviceAccess
        {
            get { return _DeviceAccess; }
            set { _DeviceAccess = value; }
        }

        /// <summary>
        /// Device definition containing the information of the device card configured in the AMS Suite
        /// </summary>
        protected DeviceDefinition _DeviceDefinition = null;

        /// <summary>
        /// Constructor.
        /// </summary>
        public FDIApplication(AssemblyPackageInformation assemblyPackageInformation, int langID)
            : base(assemblyPackageInformation, langID)
        {
        }

        public FDIApplication(IDeviceAccess deviceaccess, IFrame frame, AssemblyPackageInformation assemblyPackageInformation, int langID)
            : base(assemblyPackageInformation, langID)
        {
            this.Frame = frame;
            this.DeviceAccess = deviceaccess;
        }

        /// <summary>
        /// Gets/Sets the Device Definition.
        /// </summary>
        public DeviceDefinition DeviceDefinition
        {
            get
            {
                return _DeviceDefinition;
            }
            set
            {
                _DeviceDefinition = value;
            }
        }

        /// <summary>
        /// <seealso cref="GetAbsoultePath"/>
        /// 应用程序的路径
        /// </summary>
        public static string Path
        {
            get
            {
                if (string.IsNullOrEmpty(_Path))
                {
                    // CodeBase is a URI, so GetDirectoryName leaves a "file:\" prefix. That prefix
                    // is stripped on the next line.
                    _Path = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase);

                    if (_Path.Contains("file:\\"))
                    {
                        _Path = _Path.Replace("file:\\", "");
                    }
                }
                return _Path;
            }
        }

        /// <summary>
        /// Build device with given device constraints
        /// </summary>
        /// <returns>真表示该操作成功，否则失败</returns>
        public override bool BuildDevice()
        {
            // This base returns false, so a derived class must override it to build a device.
            return false;
        }

        /// <summary>
        /// 为提供的相对路径，返回机器中基于应用的绝对路径
        /// </summary>
        /// <param name="relativePath">相对路径</param>
        /// <returns>返回的绝对路径</returns>
        public static string GetAbsoultePath(string relativePath)
        {
            Guard.StringNotNullOrEmpty(relativePath, "relativePath");

            // Leading backslashes are removed so the joined path has only one separator.
            if (relativePath.StartsWith("\\")) relativePath = relativePath.TrimStart(new char[] { '\\' });

            // Path is taken as given and is not checked for a trailing separator.
            return Path + "\\" + relativePath;
        }

        /// <summary>
        /// Get the common path for a particular resource
        /// </summary>
        /// <param name="relativePath"></param>
        /// <returns></returns>
        public static string GetCommonAppDataPath(string relativePath)
        {
            // relativePath is not checked here, so null throws on StartsWith.
            if (relativePath.StartsWith("\\")) relativePath = relativePath.TrimStart(new char[] { '\\' });

            return Path + "\\" + relativePath;
        }

        /// <summary>
        /// 清理所有里面创建的资源，使得应用程序能够优雅的关闭
        /// </summary>
        public override void Dispose()
        {
            if (_Device != null)
            {
                // The device is stopped before the references are dropped, so it is shut down and
                // not just dereferenced.
                _Device.Stop();
            }
            Container = null;
            _DeviceRegistry = null;
            _Device = null;
            _DataSource = null;
        }

        public abstract void ReadFeatures();
        public abstract bool InitializeDataSource();
        public abstract bool CheckDeviceValidity();
        public abstract void LoadResourceFile();
    }
}
