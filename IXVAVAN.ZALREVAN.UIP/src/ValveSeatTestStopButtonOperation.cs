/*
 * Stops the valve seat test. It removes the progress subscription that the start operation
 * registered as ValveSeatTestProgressSubscription, then unlocks the device, writes UserMode 0 and
 * locks it again. On success, the page controls are restored and the result item is set to 3. On
 * any failure, the controls are restored but the result item is left as it was.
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
    class ValveSeatTestStopButtonOperation : OperationBase, IOperation
    {
        /// <summary>
        /// These are the input groups that the start operation disables during the test.
        /// </summary>
        string[] controlList = { "AcceptableMin", "AcceptableMax", "AcceptableUniversalMin", "AcceptableUniversalMax", "SelectUniversalInput", "DefaultTestSettings","SelectUniversalInput" };

        public ValveSeatTestStopButtonOperation(OperationDefinition operationalDefinition, SOLRELIO.UI.IWidgetController widgetController) : base(widgetController)
        {
        }
        public Boolean Execute()
        {
            if (Controller == null || Device == null) return false;


            // The subscription is removed before the device writes, so it is gone even if a later
            // step fails.
            IDeviceDataSubscription deviceSubscription = Device.GetSubscription("ValveSeatTestProgressSubscription");
            if (deviceSubscription != null)
            {
                deviceSubscription.Unsubscribe();
                Device.RemoveSubscription(deviceSubscription);
            }

            // Each failure below calls EnableDisable before returning false, so the start button
            // comes back whichever step failed.
            StatusCode statusCode = UnLock();
            if (StatusCode.IsError(statusCode))
            {
                Log.Error("Leakage test :: Error occured while unlocking device");
                EnableDisable();
                return false;

            }

            statusCode = Device.Write("UserMode", 0);
            if (StatusCode.IsError(statusCode))
            {
                String exceptionMessage = String.Format("Failed to write Coordinator_userMode parameter. \nError message = {0}. \nError code = {1}.", statusCode.Message, (uint)statusCode.Code);
                Controller.ShowErrorMessage(exceptionMessage);
                Lock();
                Log.Error("Leakage test :: Error occured while writing coordinator User Mode");
                EnableDisable();
                return false;
            }

            statusCode = Lock();
            if (StatusCode.IsError(statusCode))
            {
                Controller.ShowErrorMessage(statusCode.Message);
                Log.Error("Leakage test :: Error occured while locking device");
                EnableDisable();
                return false;
            }
            // The result is set to 3 (Aborted) on success, as the leakage test's stop sets Stopped.
            EnumDataItem _DataItem = Controller.GetItem("ValveSeatTestResult") as EnumDataItem;
            EnableDisable();
            _DataItem.SetValue(3);
            return true;
        }
        /// <summary>
        /// Looks the buttons up on every call, since this operation keeps no references to them.
        /// Unlike the start operation's EnableDisable, it doesn't change the method widget's button
        /// state.
        /// </summary>
        void EnableDisable()
        {
            IControl stopbutton = Controller.GetControl("ValveSeatTestStopButton");
            if (stopbutton != null)
                stopbutton.Enabled = false;
            IControl startbutton = Controller.GetControl("ValveSeatTestStartButton");
            if (startbutton != null)
                startbutton.Enabled = true;
            Controller.EnableOrDisableGroups(true, controlList);

        }
    }
}
