// Plain stand-in for the uFdiUIP framework, written from this project's callers (not the vendor's code):
// creates the device model of a package on the FDI host's services.
using uFdiUIP.Core.Common;
using uFdiUIP.Core.Communication;
using uFdiUIP.Core.Delegates;
using uFdiUIP.Core.Util;
using uFdiUIP.DataTypes;
using uFdiUIP.Service;

namespace uFdiUIP.Core.Device
{
    /// <summary>Creates device models.</summary>
    public static class DeviceFactory
    {
        /// <summary>Creates the device model of a package; its reads go through the device model service.</summary>
        /// <param name="lcid">Culture of the UI.</param>
        /// <param name="packageName">Name of the package.</param>
        /// <param name="packageInformation">Where the package is installed.</param>
        /// <param name="extension">A further service the callers may hand in; they pass null and the stand-in uses none.</param>
        /// <param name="frameUiServices">The frame's UI services.</param>
        /// <param name="deviceModelService">Reads and writes of the device through the FDI host.</param>
        public static IDeviceModel CreateDeviceModel(uint lcid, string packageName, AssemblyPackageInformation packageInformation, object extension, FdiFrameUiServices frameUiServices, FdiDeviceModelService deviceModelService)
        {
            return new DeviceModel(deviceModelService);
        }

        /// <summary>The device model the factory creates.</summary>
        private sealed class DeviceModel : IDeviceModel
        {
            private readonly ResourceProvider _ResourceProvider = new ResourceProvider();
            private FdiDeviceModelService _Service;

            internal DeviceModel(FdiDeviceModelService service)
            {
                _Service = service;
            }

            public ResourceProvider ResourceProvider
            {
                get { return _ResourceProvider; }
            }

            /// <summary>True when there is a device model service to read through.</summary>
            public bool Initialize()
            {
                return _Service != null;
            }

            /// <summary>Nothing to start: reads go through the device model service.</summary>
            public void EnableCommunication(FdiCommunicationChannel channel)
            {
            }

            /// <summary>Nothing to stop: reads go through the device model service.</summary>
            public void DisableCommunication()
            {
            }

            /// <summary>Reads through the device model service: a fresh read of the device.</summary>
            public void ReadAsync(OperationContext context, DpiList<ReadSpecifier> readSpecifiers, ReadAsyncCallback callback)
            {
                FdiDeviceModelService service = _Service;
                service.BeginRead(context, readSpecifiers, false, 0, ar => callback(service.EndRead(ar)), null);
            }

            public void Dispose()
            {
                _Service = null;
            }
        }
    }
}
