/*
 * Clears the fast trend by unlocking the device, writing ValueMonitorAction three times in a fixed
 * order (2, then 4, then 1) and locking it again. Each step is checked. The first failing write
 * shows an error with the status message and code, logs it and returns false, so later values are
 * not written. Execute returns true only when every write and the final Lock succeed.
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

namespace IXVAVAN.ZALREVAN.UIP
{
    class FastTrendClearButtonOperation : OperationBase, IOperation
    {
        public FastTrendClearButtonOperation(OperationDefinition operationalDefinition, SOLRELIO.UI.IWidgetController widgetController) : base(widgetController)
        {
        }
        public Boolean Execute()
        {
            // UnLock comes before the writes. If it fails, nothing is written and no message is
            // shown, only a log entry.
            StatusCode statusCode = UnLock();
            if (StatusCode.IsError(statusCode))
            {
                Log.Error("TrendClearOperation::Unable to clear, Error occured while unlocking device");
                return false;
            }
            if (Device == null) return false;
            statusCode = Device.Write("ValueMonitorAction", 2);
            if (StatusCode.IsError(statusCode))
            {
                // The code is cast to uint, so it prints as an unsigned number.
                String exceptionMessage = String.Format("Failed to write ValueMonitor_action parameter. \nError message = {0}. \nError code = {1}.", statusCode.Message, (uint)statusCode.Code);
                Controller.ShowErrorMessage(exceptionMessage);
                Log.Error("TrendClearOperation::Unable to clear, Error occured while writing ValueMonitorAction");
                return false;
            }
            if (Device == null) return false;
            // The order 2, 4, 1 is kept as written, and each write runs only after the previous
            // one succeeded.
            statusCode = Device.Write("ValueMonitorAction", 4);
            if (StatusCode.IsError(statusCode))
            {
                String exceptionMessage = String.Format("Failed to write ValueMonitor_action parameter. \nError message = {0}. \nError code = {1}.", statusCode.Message, (uint)statusCode.Code);
                Controller.ShowErrorMessage(exceptionMessage);
                Log.Error("TrendClearOperation::Unable to clear, Error occured while writing ValueMonitorAction");
                return false;
            }
            if (Device == null) return false;
            statusCode = Device.Write("ValueMonitorAction", 1);
            if (StatusCode.IsError(statusCode))
            {
                String exceptionMessage = String.Format("Failed to write ValueMonitor_action parameter. \nError message = {0}. \nError code = {1}.", statusCode.Message, (uint)statusCode.Code);
                Controller.ShowErrorMessage(exceptionMessage);
                Log.Error("TrendClearOperation::Unable to clear, Error occured while writing ValueMonitorAction");
                return false;
            }
            // Lock runs only after all three writes succeeded. Its failure message carries only
            // the status message, not the code.
            statusCode = Lock();
            if (StatusCode.IsError(statusCode))
            {
                Controller.ShowErrorMessage("Failed to lock the device. Error message: " + statusCode.Message);
                Log.Error("TrendClearOperation::Unable to clear, Error occured while locking device");
                return false;
            }
            return true;
        }
    }
}
