/*
 * Extends IDPIApplication with the FDI frame and device access handles, the device definition, and
 * four setup steps that FDIApplication leaves abstract.
 */
using SOLRELIO.Common;
using SOLRELIO.Core;
using Fdi.DeviceAccess;
using Fdi.Frame;

namespace SOLRELIO.FDI
{
    public interface IFDIApplication : IDPIApplication
    {
        IFrame Frame { get; set; }

        IDeviceAccess DeviceAccess { get; set; }

        DeviceDefinition DeviceDefinition { get; set; }

        void ReadFeatures();

        bool InitializeDataSource();

        bool CheckDeviceValidity();

        void LoadResourceFile();
    }
}
