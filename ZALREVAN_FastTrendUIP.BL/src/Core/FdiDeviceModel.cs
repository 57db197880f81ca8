using Fdi.DeviceAccess ;
using Fdi.Frame ;
using uFdiUIP.Core.Log;
using uFdiUIP.DataTypes;
using uFdiUIP.Core.Common;

namespace ZALREVAN_FastTrendUIP.BL.Core
{
    /// <summary>
    /// Fdi Device Model Class
    /// </summary>
    public class FdiDeviceModel : uFdiUIP.Service.FdiDeviceModelService
    {
        #region Private variables

        /// <summary>
        /// The log
        /// </summary>
        private ILogger _Log;

        /// <summary>
        /// The device
        /// </summary>
        private IDeviceAccess _Device;

        /// <summary>
        /// The i frame
        /// </summary>
        private IFrame _IFrame;
        #endregion
        #region Public methods
        /// <summary>
        /// Initializes a new instance of the <see cref="FdiDeviceModel" /> class.
        /// </summary>
        /// <param name="deviceAccess">The device access.</param>
        /// <param name="log">The log.</param>
        public FdiDeviceModel(IDeviceAccess deviceAccess, ILogger log, IFrame frame)
            : base(deviceAccess, log)
        {
            _Log = log;
            _Device = deviceAccess;
            _IFrame = frame;
        }

        /// <summary>
        /// Blocks the caller until the online read completes, so it must not run on the UI thread.
        /// </summary>
        public object CheckDeviceAccess(DpiList<uFdiUIP.DataTypes.ReadSpecifier> itemsToBrowse)
        {
            // The read is online at read priority; the true and 1000 arguments pass through to
            // BeginRead unchanged.
            var result = this.BeginRead(new OperationContext()
            {
                OperationMode = OperationMode.Online,
                Priority = Priorities.Read
            }, itemsToBrowse, true, 1000, null, null);
            result.AsyncWaitHandle.WaitOne();
            var data = this.EndRead(result);

            return data;
        }

        #endregion

    }
}
