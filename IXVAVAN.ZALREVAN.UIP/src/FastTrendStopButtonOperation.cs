/*
 * Stops a fast trend test. It first restores the page controls (selections and start enabled, stop
 * disabled), then unlocks the device, writes UserMode 0 and locks it again. Because the controls
 * are restored before any device access, they come back even when a later step fails.
 */
using System;

using SOLRELIO;
using SOLRELIO.UI;
using SOLRELIO.Data;
using SOLRELIO.Common;
using SOLRELIO.Client;
using SOLRELIO.Localization;
using System.Windows;
using SOLRELIO.DeviceUI;
using SOLRELIO.Controls;

namespace IXVAVAN.ZALREVAN.UIP
{
    class FastTrendStopButtonOperation : OperationBase, IOperation
    {
        public FastTrendStopButtonOperation(OperationDefinition operationalDefinition, SOLRELIO.UI.IWidgetController widgetController) : base(widgetController)
        {
        }
        public Boolean Execute()
        {
            // As in the start operation, a missing controller or device counts as success and
            // nothing is done.
            if (Controller == null || Device == null) return true;
            IControl trendSelection = Controller.GetControl("TrendSelection");
            IControl testSelection = Controller.GetControl("TestSelection");
            IControl startCommand = Controller.GetControl("FastTrendStartButton");
            IControl stopCommand = Controller.GetControl("FastTrendStopButton");
            // The controls change only when all four of them are found.
            if (startCommand != null && stopCommand != null && trendSelection != null && testSelection != null)
            {
                testSelection.Enabled = true;
                startCommand.Enabled = true;
                stopCommand.Enabled = false;
                trendSelection.Enabled = true;
            }
            StatusCode statusCode = UnLock();
            if (StatusCode.IsError(statusCode))
            {
                Log.Error("Test Selection::Stop:Unable to stop, Error occured while unlocking device");
                return false;
            }

            // If this write fails, Lock is still called before returning false.
            statusCode = Device.Write("UserMode", 0);
            if (StatusCode.IsError(statusCode) && Controller != null)
            {
                String exceptionMessage = String.Format("Failed to write Coordinator_userMode parameter. \nError message = {0}. \nError code = {1}.", statusCode.Message, (uint)statusCode.Code);
                Controller.ShowErrorMessage(exceptionMessage);
                Lock();
                Log.Error("Test Selection::Stop:Unable to stop, Error occured while write UserMode");
                return false;
            }
            // A failing Lock shows only the status message, and the UserMode write is not
            // repeated.
            statusCode = Lock();
            if (StatusCode.IsError(statusCode) && Controller != null)
            {
                Controller.ShowErrorMessage(statusCode.Message);
                Log.Error("Test Selection::Stop:Unable to stop, Error occured while locking the device");
                return false;
            }
            return true;

        }
    }
}
