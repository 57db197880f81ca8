// Plain stand-in for the uFdiUIP framework, written from this project's callers (not the vendor's code):
// reads of device parameters through the FDI host's device model.
using System;
using Fdi;
using Fdi.DeviceAccess;
using uFdiUIP.Core.Common;
using uFdiUIP.Core.Log;
using uFdiUIP.DataTypes;
using HostReadResult = Fdi.DeviceAccess.ReadResult;
using HostReadSpecifier = Fdi.DeviceAccess.ReadSpecifier;
using ReadResult = uFdiUIP.DataTypes.ReadResult;
using ReadSpecifier = uFdiUIP.DataTypes.ReadSpecifier;

namespace uFdiUIP.Service
{
    /// <summary>
    /// Reads device parameters by name through the FDI host's device model, on the nodes
    /// "/ParameterSet/&lt;name&gt;" of the online model.
    /// </summary>
    public class FdiDeviceModelService
    {
        /// <summary>Path of the host's node that holds the device parameters.</summary>
        private const string ParameterSetPath = "/ParameterSet/";

        private readonly IDeviceAccess _DeviceAccess;
        private readonly ILogger _Log;

        /// <summary>Creates the service on the host's device access.</summary>
        /// <param name="deviceAccess">The host's device access.</param>
        /// <param name="log">The logger.</param>
        public FdiDeviceModelService(IDeviceAccess deviceAccess, ILogger log)
        {
            _DeviceAccess = deviceAccess;
            _Log = log;
        }

        /// <summary>Starts reading parameters from the device (both operation modes read the online model).</summary>
        /// <param name="context">Mode and priority of the read.</param>
        /// <param name="readSpecifiers">The parameters to read.</param>
        /// <param name="readOption">Passed to the host's read.</param>
        /// <param name="maxAge">Largest accepted age of a cached value in milliseconds, passed to the host's read.</param>
        /// <param name="callback">Called when the read completes, or null.</param>
        /// <param name="asyncState">Any object; returned as IAsyncResult.AsyncState.</param>
        public IAsyncResult BeginRead(OperationContext context, DpiList<ReadSpecifier> readSpecifiers, bool readOption, uint maxAge, AsyncCallback callback, object asyncState)
        {
            DpiAsyncOperation operation = new DpiAsyncOperation(callback, asyncState);
            FdiList<HostReadSpecifier> hostSpecifiers = new FdiList<HostReadSpecifier>();
            foreach (ReadSpecifier specifier in readSpecifiers)
            {
                hostSpecifiers.Add(new HostReadSpecifier(new NodeSpecifier(ParameterSetPath + specifier.Name, true), AttributeType.AttributeBasic));
            }

            _DeviceAccess.DeviceModel.BeginRead(hostSpecifiers, readOption, maxAge, ar =>
            {
                operation.Result = ToResults(readSpecifiers, ar);
                operation.Complete();
            }, null);
            return operation;
        }

        /// <summary>Waits for a read and returns one result per read specifier, in order.</summary>
        /// <param name="asyncResult">The result returned by BeginRead.</param>
        public DpiList<ReadResult> EndRead(IAsyncResult asyncResult)
        {
            DpiAsyncOperation operation = (DpiAsyncOperation)asyncResult;
            operation.AsyncWaitHandle.WaitOne();
            return (DpiList<ReadResult>)operation.Result;
        }

        /// <summary>
        /// Ends the host's read. A bad node status gives a result with the status as its error
        /// text; a read that failed as a whole gives bad results without diagnostic info.
        /// </summary>
        private DpiList<ReadResult> ToResults(DpiList<ReadSpecifier> readSpecifiers, IAsyncResult hostAsyncResult)
        {
            DpiList<ReadResult> results = new DpiList<ReadResult>();
            FdiList<HostReadResult> hostResults;
            try
            {
                hostResults = _DeviceAccess.DeviceModel.EndRead(hostAsyncResult);
            }
            catch (Exception ex)
            {
                if (_Log != null)
                {
                    _Log.Error("FdiDeviceModelService::EndRead: " + ex.Message);
                }

                foreach (ReadSpecifier specifier in readSpecifiers)
                {
                    results.Add(new ReadResult(specifier.Name, null, StatusCode.Bad, null));
                }

                return results;
            }

            for (int i = 0; i < readSpecifiers.Count; i++)
            {
                HostReadResult hostResult = hostResults[i];
                bool bad = ((uint)hostResult.StatusCode & 0x80000000u) != 0;
                object value = hostResult.Value == null ? null : hostResult.Value.Value;
                DiagnosticInfo diagnosticInfo = bad ? new DiagnosticInfo(new LocalizedText(hostResult.StatusCode.ToString())) : null;
                results.Add(new ReadResult(readSpecifiers[i].Name, value, hostResult.StatusCode, diagnosticInfo));
            }

            return results;
        }
    }
}
