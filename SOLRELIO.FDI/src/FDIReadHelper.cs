using System;
using System.Linq;
using Fdi;
using Fdi.DeviceAccess;

namespace SOLRELIO.FDI
{
    /// <summary>
    /// helper class for read from devicemodel
    /// </summary>
    public class FDIReadHelper
    {
        /// <summary>
        /// Device Access object
        /// </summary>
        private readonly IDeviceAccess _DeviceAccess;

        /// <summary>
        /// Initializes a new instance of the <see cref="FDIReadHelper"/> class.
        /// </summary>
        /// <param name="deviceAccess">The device access.</param>
        public FDIReadHelper(IDeviceAccess deviceAccess)
        {
            // Checked only in debug builds; a release build accepts null and fails on the first
            // read.
            System.Diagnostics.Debug.Assert(deviceAccess != null);
            this._DeviceAccess = deviceAccess;
        }

        /// <summary>
        /// Starts the read.
        /// </summary>
        /// <param name="readSpecifierList">The read specifier list.</param>
        /// <param name="attributeType">Type of the attribute.</param>
        /// <param name="readResponseCallback">The read response callback.</param>
        public void StartRead(FdiList<ReadSpecifier> readSpecifierList, AttributeType attributeType, Action<ReadResponse> readResponseCallback)
        {
            try
            {
                // The second and third arguments are passed through to BeginRead unchanged. The
                // callback always reports back to the caller, even when EndRead throws.
                this._DeviceAccess.DeviceModel.BeginRead(readSpecifierList, true, 1000, ar =>
                {
                    var retData = new ReadResponse();
                    try
                    {
                        retData.ReadResults = _DeviceAccess.DeviceModel.EndRead(ar);
                        // An empty or missing result is logged only; the caller must still check
                        // ReadResults for null.
                        if (retData.ReadResults == null || retData.ReadResults.Count <= 0)
                        {
                            Log.Debug("StartRead :: Read result is null");
                        }
                        // Exception is never set before this point, so this branch does not run.
                        if (retData.Exception != null)
                        {
                            Log.Debug("StartRead :: Exception occurred while reading. ", retData.Exception);
                        }
                    }
                    catch (Exception ex)
                    {
                        retData.Exception = ex;
                        Log.Debug("StartRead :: Exception occurred while reading. ", retData.Exception);
                    }
                    // Runs on whatever thread completes the read, not on the thread that called
                    // StartRead.
                    readResponseCallback(retData);
                }, "BeginRead");
            }
            catch (Exception ex)
            {
                // If BeginRead itself throws, this is logged and the exception is reported to the
                // caller through the callback.
                Log.Debug("StartRead :: Exception occurred while reading. ", ex);
                readResponseCallback(new ReadResponse { Exception = ex });
            }
        }
    }
}
