/*
 * Starts a fast trend test. It disables the selection controls and the start button and enables
 * the stop button. It then unlocks the device and writes the diagnosis mode, the test profile
 * chosen in TestSelection, the coordinator target mode and the user mode, and locks the device
 * again. Any failure after UnLock shows an error, calls Lock, re-enables the controls, logs and
 * returns false; an UnLock failure only restores the controls and logs. UpdateControlState keeps
 * the stop button in the opposite state to the other three controls.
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
    class FastTrendStartButtonOperation : OperationBase, IOperation
    {
        public FastTrendStartButtonOperation(OperationDefinition operationalDefinition, SOLRELIO.UI.IWidgetController widgetController) : base(widgetController)
        {
        }
        public Boolean Execute()
        {
            // With no controller or device, the method reports success without touching the
            // controls or the device.
            if (Controller == null || Device == null) return true;
            // The controls are switched before any device access, so they stay disabled while the
            // writes run. Every failure path below switches them back.
            UpdateControlState(false);
            StatusCode statusCode = UnLock();
            if (StatusCode.IsError(statusCode))
            {
                UpdateControlState(true);
                Log.Error("Test Selection::Start:Unable to start, Error occured while unlocking device");
                return false;
            }
            string exceptionMessage;
            statusCode = Device.Write("ValveDiagnosisMode", 0);
            if (StatusCode.IsError(statusCode))
            {
                exceptionMessage = String.Format("Failed to write ValveDiagnosis_offlineDiagnosisMode parameter. \nError message = {0}. \nError code = {1}.", statusCode.Message, (uint)statusCode.Code);
                Controller.ShowErrorMessage(exceptionMessage);
                Lock();
                UpdateControlState(true);
                Log.Error("Test Selection::Start:Unable to start, Error occured while write Valve Diagnosis Mode to 0");
                return false;
            }

            // The test profile written is the user's current entry in TestSelection, passed on as
            // an object.
            object value = Controller.BindableItemCollection["TestSelection"].UserValue;
            
            statusCode = Device.Write("ValveDiagnosisTestProfile", value);
            if (StatusCode.IsError(statusCode))
            {
                exceptionMessage = String.Format("Failed to write ValveDiagnosis_testProfile parameter. \nError message = {0}. \nError code = {1}.", statusCode.Message, (uint)statusCode.Code);
                Controller.ShowErrorMessage(exceptionMessage);
                Lock();
                UpdateControlState(true);
                Log.Error("Test Selection::Unable to start, Start:Error occured while write Valve Diagnosis Test Profile");
                return false;
            }

            statusCode = Device.Write("CoordinatorTargetMode", 0);
            if (StatusCode.IsError(statusCode))
            {
                exceptionMessage = String.Format("Failed to write Coordinator_targetMode parameter. \nError message = {0}. \nError code = {1}.", statusCode.Message, (uint)statusCode.Code);
                Controller.ShowErrorMessage(exceptionMessage);
                Lock();
                UpdateControlState(true);
                Log.Error("Test Selection::Start:Unable to start, Error occured while write CoordinatorTargetMode");
                return false;
            }

            // UserMode is written only after the diagnosis mode, the test profile and the target
            // mode have all been written successfully.
            statusCode = Device.Write("UserMode", 19);
            if (StatusCode.IsError(statusCode))
            {
                exceptionMessage = String.Format("Failed to write Coordinator_userMode parameter. \nError message = {0}. \nError code = {1}.", statusCode.Message, (uint)statusCode.Code);
                Controller.ShowErrorMessage(exceptionMessage);
                Lock();
                UpdateControlState(true);
                Log.Error("Test Selection::Start:Unable to start, Error occured while write UserMode");
                return false;
            }

            statusCode = Lock();
            if (StatusCode.IsError(statusCode))
            {
                // A failing Lock shows only the bare status message. None of the earlier writes is
                // undone.
                Controller.ShowErrorMessage(statusCode.Message);
                UpdateControlState(true);
                Log.Error("Test Selection::Start:Unable to start, Error occured while locking the device");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Sets TrendSelection, TestSelection and the start button to state, and the stop button to
        /// its opposite; state false gives a disabled start and an enabled stop. Nothing changes
        /// unless the start, stop and test controls are all found.
        /// </summary>
        private void UpdateControlState(bool state)
        {
            IControl trendSelection = Controller.GetControl("TrendSelection");
            IControl testSelection = Controller.GetControl("TestSelection");
            IControl startCommand = Controller.GetControl("FastTrendStartButton");
            IControl stopCommand = Controller.GetControl("FastTrendStopButton");
            if (startCommand != null && stopCommand != null && testSelection != null)
            {
                trendSelection.Enabled = state;
                testSelection.Enabled = state;
                startCommand.Enabled = state;
                stopCommand.Enabled = !state;
            }
        }
    }
}
