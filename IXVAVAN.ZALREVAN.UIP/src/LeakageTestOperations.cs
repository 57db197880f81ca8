/*
 * Two operations drive a leakage test on the device. The start operation marks the
 * LeakageTestResult item as Progressing and swaps the start and stop button states. It then
 * unlocks, writes ValveDiagnosisMode 1 and UserMode 19, and locks again. Only after all of that
 * succeeds does it create a repeating subscription named LeakageTestProgressSubscription and
 * attach a handler that ends the test on certain result values. The stop operation finds that
 * subscription by name and removes it, writes UserMode 0 between an unlock and a lock, and marks
 * the result Stopped. Each class resets the buttons through its own EnableDisable.
 */
using System;
using SOLRELIO;
using SOLRELIO.Common;
using SOLRELIO.Data;
using SOLRELIO.DeviceUI;
using SOLRELIO.UI;
using SOLRELIO.Client;
using SOLRELIO.Controls;
using SOLRELIO.Network;
using SOLRELIO.Localization;

namespace IXVAVAN.ZALREVAN.UIP
{
    /// <summary>
    /// This class implements IOperation interface used for executing user defined operation.
    /// This operation is required for ZALREVAN functionality.
    /// </summary>
    internal class LeakageTestStartButtonOperation : OperationBase, IOperation, IDisposable
    {
        #region private data members

        /// <summary>
        /// Device data subscription to subscribe for any data on the device from application        
        /// </summary>
        private IDeviceDataSubscription _DeviceSubscription = null;

        /// <summary>
        /// Cached by Execute so that EnableDisable, which is also called from the subscription
        /// handler, can disable the stop button without looking it up again; it stays null if the
        /// control is missing.
        /// </summary>
        private IControl _StopButtonControl = null;

        /// <summary>
        /// Cached the same way as the stop button; EnableDisable re-enables it when the test ends
        /// or a step fails.
        /// </summary>
        private IControl _StartButtonControl = null;

        /// <summary>
        /// Result item fetched in Execute and later updated by the subscription handler; the
        /// handler relies on Execute having set it before the subscription is created.
        /// </summary>
        private EnumDataItem _DataItem = null;

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="operationalDefinition"></param>
        /// <param name="widgetController"></param>
        public LeakageTestStartButtonOperation(OperationDefinition operationalDefinition, IWidgetController widgetController)
            : base(widgetController)
        {
        }

        #endregion
        #region IOperation Methods

        /// <summary>
        /// Executes the user defined operation
        /// </summary>
        /// <returns></returns>
        public bool Execute()
        {
            // Both the controller and the device are used below, so if either is missing the
            // operation ends before any item or button state changes.
            if (Controller == null || Device == null)
                return false;

            _DataItem = Controller.GetItem("LeakageTestResult") as EnumDataItem;

            if (_DataItem == null)
            {
                Log.Error("LeakageTestStart :: LeakageTestResult item is not available.");
                return false;
            }

            (Controller.Widget as MethodWidget).SetButtonState(MethodPageButtonState.StopSaveSettingsEnabled);
            // Marks the test as progressing before any device write; each failure path below
            // overwrites this with Fail.
            _DataItem.SetValue((Int32)LeakageTestResult.Progressing);

            _StopButtonControl = Controller.GetControl("LeakageTestStopButton");

            if (_StopButtonControl != null)
            {
                // The stop button is enabled and the start button disabled while the test runs;
                // EnableDisable reverses both.
                _StopButtonControl.Enabled = true;
            }

            _StartButtonControl = Controller.GetControl("LeakageTestStartButton");

            if (_StartButtonControl != null)
            {
                _StartButtonControl.Enabled = false;
            }

            StatusCode statusCode = StatusCode.Bad;

            statusCode = UnLock();

            // On unlock failure no write has happened, so the device is not relocked; the result
            // becomes Fail and the buttons are restored.
            if (StatusCode.IsError(statusCode))
            {
                _DataItem.SetValue((Int32)LeakageTestResult.Fail);
                Log.Error("Leakage test :: Error occured while unlocking device");
                EnableDisable();
                return false;
            }

            // ValveDiagnosisMode is written first and UserMode second while the device is
            // unlocked. If either write fails, the device is relocked, the result is set to Fail
            // and the buttons are restored before returning false.
            statusCode = Device.Write("ValveDiagnosisMode", (Int32)1);

            if (StatusCode.IsError(statusCode))
            {
                String errorMesg = String.Format("Failed to write ValveDiagnosis_offlineDiagnosisMode parameter. " +
                                "\nError message = {0}. \nError code = {1}.",
                                statusCode.Message, (UInt32)statusCode.Code);

                Controller.ShowErrorMessage(errorMesg);
                Lock();
                _DataItem.SetValue((Int32)LeakageTestResult.Fail);
                Log.Error("Leakage test :: Error occured while writing Vavle Diagnosis Mode");
                EnableDisable();
                return false;
            }

            //After the valve diagnosis mode, also write the coordinator user mode parameter

            statusCode = Device.Write("UserMode", (Int32)19); 
            if (StatusCode.IsError(statusCode))
            {
                String errorMesg = String.Format("Failed to write Coordinator_userMode parameter. " +
                                "\nError message = {0}. \nError code = {1}.",
                                statusCode.Message, (UInt32)statusCode.Code);

                Controller.ShowErrorMessage(errorMesg);
                Lock();
                _DataItem.SetValue((Int32)LeakageTestResult.Fail);
                Log.Error("Leakage test :: Error occured while Coordinator User Mode");
                EnableDisable();
                return false;
            }

            // If locking fails after both writes succeed, the result is still Fail and no progress
            // subscription is created.
            statusCode = Lock();

            if (StatusCode.IsError(statusCode))
            {
                Controller.ShowErrorMessage(statusCode.Message);
                _DataItem.SetValue((Int32)LeakageTestResult.Fail);

                Log.Error("Leakage test :: Error occured while locking device");
                EnableDisable();
                return false;
            }

            //Unsubscribe to the subscription in case if there is previous failed attempt.
            if (_DeviceSubscription != null)
            {
                // Detaches the handler, then stops and removes any subscription left from an
                // earlier run, so a repeated start does not leave an older subscription still
                // delivering events to this handler.
                _DeviceSubscription.DeviceSubscriptionEvent -= OnProgressSubscriptionEvent;
                _DeviceSubscription.Unsubscribe();
                Device.RemoveSubscription(_DeviceSubscription);
            }

            // The stop operation looks this subscription up with GetSubscription by the fixed name
            // LeakageTestProgressSubscription.
            _DeviceSubscription = new DeviceDataIntervalSubscription("LeakageTestProgressSubscription",
                Controller.Device, Guid.NewGuid());

            // With isUpdateOnce false, updates keep arriving, so the handler keeps receiving
            // results until it sees an ending value and unsubscribes.
            _DeviceSubscription.PublishingInterval = 1;
            _DeviceSubscription.isUpdateOnce = false;
            _DeviceSubscription.Priority = 1;
            _DeviceSubscription.AddItem(new SOLRELIO.Data.Item("LeakageTestResult"));
            _DeviceSubscription.AddItem(new SOLRELIO.Data.Item("ValveDiagnosisProgress"));

            Controller.Device.AddSubscription(_DeviceSubscription);
            _DeviceSubscription.DeviceSubscriptionEvent += OnProgressSubscriptionEvent;
            _DeviceSubscription.Subscribe();

            return true;
        }

        /// <summary>
        /// Called when progress subscription event fired.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="eventArgs"></param>
        private void OnProgressSubscriptionEvent(object sender, SubscriptionEvent eventArgs)
        {
            // Set only when an ending value arrives, so the buttons are restored at the end of the
            // test and not on every update.
            Boolean isDisable = false;

            // Updates with no response, no result collection or no first value are ignored, and
            // the subscription keeps running.
            if (eventArgs == null || eventArgs.Response == null || eventArgs.Response.ResultCollection == null||
                eventArgs.Response.ResultCollection[0].Value == null)
            {
                return;
            }

            // Only the first result is checked, compared as a string. Values "1" and "5" end the
            // test with Fail, "4" ends it with Success, and any other value leaves the
            // subscription running. For example, a first value of 3 changes nothing and the next
            // update is checked.
            if (eventArgs.Response.ResultCollection[0].Value.ToString().Equals("1"))
            {
                // Each ending branch detaches the handler before unsubscribing and removing the
                // subscription, so later updates from it no longer reach this handler.
                _DeviceSubscription.DeviceSubscriptionEvent -= OnProgressSubscriptionEvent;
                _DeviceSubscription.Unsubscribe();
                Device.RemoveSubscription(_DeviceSubscription);
                _DataItem.SetValue((Int32)LeakageTestResult.Fail);
                isDisable = true;
            }

            else if (eventArgs.Response.ResultCollection[0].Value.ToString().Equals("4"))
            {
                _DeviceSubscription.DeviceSubscriptionEvent -= OnProgressSubscriptionEvent;
                _DeviceSubscription.Unsubscribe();
                Device.RemoveSubscription(_DeviceSubscription);
                _DataItem.SetValue((Int32)LeakageTestResult.Success);
                isDisable = true;
            }

            else if (eventArgs.Response.ResultCollection[0].Value.ToString().Equals("5"))
            {
                _DeviceSubscription.DeviceSubscriptionEvent -= OnProgressSubscriptionEvent;
                _DeviceSubscription.Unsubscribe();
                Device.RemoveSubscription(_DeviceSubscription);
                _DataItem.SetValue((Int32)LeakageTestResult.Fail);
                isDisable = true;
            }

            // After an ending value, the buttons and the widget's button state are restored.
            if (isDisable)
            {
                EnableDisable();
            }
        }

        /// <summary>
        /// Enables/Disable the Stop/Start buttons.
        /// </summary>
        private void EnableDisable()
        {
            // Uses the controls cached by Execute; a control that was not found stays null and is
            // skipped.
            if (_StopButtonControl != null)
            {
                _StopButtonControl.Enabled = false;
            }

            if (_StartButtonControl != null)
            {
                _StartButtonControl.Enabled = true;
            }

            (Controller.Widget as MethodWidget).SetButtonState(MethodPageButtonState.StopEnabled);
        }

        #endregion
    }

    /// <summary>
    /// This class implements IOperation interface used for executing user defined operation.
    /// This operation is required for ZALREVAN functionality.
    /// </summary>
    internal class LeakageTestStopButtonOperation : OperationBase, IOperation, IDisposable
    {
        #region Constructor

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="operationalDefinition"></param>
        /// <param name="widgetController"></param>
        public LeakageTestStopButtonOperation(OperationDefinition operationalDefinition, IWidgetController widgetController)
            : base(widgetController)
        {
        }

        #endregion
        #region IOperation Methods

        /// <summary>
        /// Executes the user defined operation
        /// </summary>
        /// <returns></returns>
        public bool Execute()
        {
            // The same guard as the start operation, applied before the device is touched.
            if (Controller == null || Device == null)
                return false;

            // Finds the progress subscription by the name the start operation gave it; if none is
            // registered, the unsubscribe step is skipped.
            IDeviceDataSubscription deviceSubscription = Device.GetSubscription("LeakageTestProgressSubscription");

            if (deviceSubscription != null)
            {
                deviceSubscription.Unsubscribe();
                Device.RemoveSubscription(deviceSubscription);
            }

            StatusCode statusCode = StatusCode.Bad;
            
            statusCode = UnLock();

            // On unlock failure the result item is left as it was; only the buttons are restored.
            if (StatusCode.IsError(statusCode))
            {
                Log.Error("Leakage test :: Error occured while unlocking device");
                EnableDisable();
                return false;
            }

            // If writing UserMode 0 fails, the device is relocked without checking that Lock call,
            // the buttons are restored and the result item is left unchanged.
            statusCode = Device.Write("UserMode", (Int32)0);

            if (StatusCode.IsError(statusCode))
            {
                String errorMesg = String.Format("Failed to write Coordinator_userMode parameter. " +
                                "\nError message = {0}. \nError code = {1}.",
                                statusCode.Message, (UInt32)statusCode.Code);

                Controller.ShowErrorMessage(errorMesg);
                Lock();

                Log.Error("Leakage test :: Error occured while writing coordinator User Mode");
                EnableDisable();
                return false;
            }
                
            // A lock failure returns before the result is marked Stopped.
            statusCode = Lock();

            if (StatusCode.IsError(statusCode))
            {
                Controller.ShowErrorMessage(statusCode.Message);

                Log.Error("Leakage test :: Error occured while locking device");
                EnableDisable();
                return false;
            }

            // Reached only when the unlock, the write and the lock have all succeeded.
            EnumDataItem dataItem = Controller.GetItem("LeakageTestResult") as EnumDataItem;
            dataItem.SetValue((Int32)LeakageTestResult.Stopped);

            EnableDisable();
            return true;
        }

        /// <summary>
        /// Enables/Disable the Stop/Start buttons.
        /// </summary>
        private void EnableDisable()
        {
            // This class has no fields, so the buttons are looked up on each call instead of being
            // cached as in the start operation.
            IControl stopButton = Controller.GetControl("LeakageTestStopButton");

            if (stopButton != null)
            {
                stopButton.Enabled = false;
            }

            IControl startButton = Controller.GetControl("LeakageTestStartButton");

            if (startButton != null)
            {
                startButton.Enabled = true;
            }

            (Controller.Widget as MethodWidget).SetButtonState(MethodPageButtonState.StopEnabled);
        }
        #endregion
    }
}
