/*
 * Starts the valve seat test and follows it until the device reports a result. Execute marks the
 * ValveSeatTestResult item, disables the page inputs and swaps the start and stop buttons. It then
 * writes the acceptance limits and mode values between UnLock and Lock, and subscribes to the test
 * result and progress. OnProgressSubscriptionEvent watches the first result entry; on an outcome,
 * it tears down the subscription, stores the mapped result and calls EnableDisable. The fields
 * carry the item, the buttons and the subscription from Execute to that handler.
 */
using System;

using SOLRELIO;
using SOLRELIO.Data;
using SOLRELIO.Common;
using SOLRELIO.Client;
using SOLRELIO.Localization;
using System.Windows;
using SOLRELIO.DeviceUI;
using SOLRELIO.UI;
using SOLRELIO.Controls;

namespace IXVAVAN.ZALREVAN.UIP
{
    class ValveSeatTestStartButtonOperation : OperationBase, IOperation
    {
        /// <summary>
        /// The subscription is kept across calls, so a second Execute can detach and remove the
        /// previous one before creating a new one.
        /// </summary>
        IDeviceDataSubscription _DeviceSubscription = null;
        /// <summary>
        /// Both buttons are looked up once in Execute and reused by EnableDisable, which the
        /// handler calls later.
        /// </summary>
        IControl _StopButtonControl = null;
        IControl _StartButtonControl = null;
        /// <summary>
        /// Holds the ValveSeatTestResult item, which Execute sets to 5 and the handler overwrites.
        /// </summary>
        EnumDataItem _DataItem = null;
        /// <summary>
        /// These input groups are disabled for the whole test and re-enabled on every failure and
        /// on completion.
        /// </summary>
        string[] controlList = { "AcceptableMin", "AcceptableMax", "AcceptableUniversalMin", "AcceptableUniversalMax", "SelectUniversalInput", "DefaultTestSettings" };

        public ValveSeatTestStartButtonOperation(OperationDefinition operationalDefinition, SOLRELIO.UI.IWidgetController widgetController) : base(widgetController)
        {
        }
        public Boolean Execute()
        {
            if (Controller == null || Device == null) return false;

            _DataItem = Controller.GetItem("ValveSeatTestResult") as EnumDataItem;
            // Without the result item, the test isn't started. The groups are re-enabled, and no
            // button or widget state has been changed yet.
            if (_DataItem == null)
            {
                Log.Error("ValveSeatTestStart :: ValveSeatTestResult is not available.");
                Controller.EnableOrDisableGroups(true, controlList);
                return false;
            }

            (Controller.Widget as MethodWidget).SetButtonState(MethodPageButtonState.Run);
            Controller.EnableOrDisableGroups(false, controlList);
            // Result 5 is what this page shows while a test is in progress; the completion handler
            // replaces it with 1 or 2.
            _DataItem.SetValue(5);

            _StopButtonControl = Controller.GetControl("ValveSeatTestStopButton");
            if (_StopButtonControl != null) _StopButtonControl.Enabled = true;

            _StartButtonControl = Controller.GetControl("ValveSeatTestStartButton");
            if (_StartButtonControl != null) _StartButtonControl.Enabled = false;


            //Write tuning paramters

            StatusCode statusCode = UnLock();
            // From here on, the buttons and groups have already been switched, so each failure
            // sets result 2 and calls EnableDisable to switch them back.
            if (StatusCode.IsError(statusCode))
            {
                _DataItem.SetValue(2);
                Controller.EnableOrDisableGroups(true, controlList);
                EnableDisable();
                Log.Error("Valve seat test :: Error occured while unlocking device");
                return false;
            }
            ItemResultCollection itemResults = null;
            DiagnosticInfoCollection diagnostics = null;

            // The limits go in one batched write. AcceptableMin and AcceptableMax are always
            // included, with the values the user entered.
            ItemValueCollection writeCollection = new ItemValueCollection();
            DataItem di = Controller.GetItem("AcceptableMin");
            writeCollection.Add(new ItemValue(di.Name, di.UserValue));
            di = Controller.GetItem("AcceptableMax");
            writeCollection.Add(new ItemValue(di.Name, di.UserValue));

            int value = -1;

            IVariable universalInputVariable;
            universalInputVariable = Device.GetOrCreateVariable("DeviceOptions");
            if (universalInputVariable != null && universalInputVariable.Value != null)
            {
                int.TryParse(universalInputVariable.Value.ToString(), out value);
                // Only bit 0x0008 of DeviceOptions decides whether the universal limits are added.
                // A value of 12 gives 12 & 8 = 8, which adds the three universal items; a value of
                // 4 gives 0. Unparsable text makes TryParse leave 0, so they are skipped.
                value = value & 0x0008;

                if (value.Equals(8))
                {
                    di = Controller.GetItem("AcceptableUniversalMin");
                    writeCollection.Add(new ItemValue(di.Name, di.UserValue));
                    di = Controller.GetItem("AcceptableUniversalMax");
                    writeCollection.Add(new ItemValue(di.Name, di.UserValue));
                    di = Controller.GetItem("SelectUniversalInput");
                    writeCollection.Add(new ItemValue(di.Name, di.UserValue));
                }
            }
            statusCode = Device.Write(new OperationContext(), writeCollection, out itemResults, out diagnostics);
            if (StatusCode.IsError(statusCode))
            {
                // The per-item results of the batch are handed to HandleWriteStatusCode together
                // with the status message.
                HandleWriteStatusCode(statusCode.Message, itemResults, true);
                _DataItem.SetValue(2);
                Controller.EnableOrDisableGroups(true, controlList);
                EnableDisable();
                Log.Error("Valve seat test :: Error occured while writing parameters");
                return false;
            }
            Controller.ClearHotItems(itemResults);

            string exceptionMessage;
            // Diagnosis mode 6 and user mode 19 are written only after the limits succeeded. A
            // failure in either calls Lock before the page is reset.
            statusCode = Device.Write("ValveDiagnosisMode", 6);
            if (StatusCode.IsError(statusCode))
            {
                exceptionMessage = String.Format("Failed to write ValveDiagnosis_offlineDiagnosisMode parameter. \nError message = {0}. \nError code = {1}.", statusCode.Message, (uint)statusCode.Code);
                Controller.ShowErrorMessage(exceptionMessage);
                Lock();
                _DataItem.SetValue(2);
                Controller.EnableOrDisableGroups(true, controlList);
                EnableDisable();
                Log.Error("Valve seat test :: Error occured while writing Valve Diagnosis Mode");
                return false;
            }
            statusCode = Device.Write("UserMode", 19);
            if (StatusCode.IsError(statusCode))
            {
                exceptionMessage = String.Format("Failed to write Coordinator_userMode parameter. \nError message = {0}. \nError code = {1}.", statusCode.Message, (uint)statusCode.Code);
                Controller.ShowErrorMessage(exceptionMessage);
                Lock();
                _DataItem.SetValue(2);
                Controller.EnableOrDisableGroups(true, controlList);
                EnableDisable();
                Log.Error("Valve seat test :: Error occured while writing Cordinator User Mode");
                return false;

            }

            statusCode = Lock();
            if (StatusCode.IsError(statusCode))
            {
                Controller.ShowErrorMessage(statusCode.Message);
                _DataItem.SetValue(2);
                Controller.EnableOrDisableGroups(true, controlList);
                EnableDisable();
                Log.Error("Valve seat test :: Error occured while locking device");
                return false;
            }

            // A subscription left from an earlier run is detached, unsubscribed and removed first,
            // so only one progress handler stays attached.
            if (_DeviceSubscription != null)
            {
                _DeviceSubscription.DeviceSubscriptionEvent -= OnProgressSubscriptionEvent;
                _DeviceSubscription.Unsubscribe();
                Device.RemoveSubscription(_DeviceSubscription);
            }
            // Each subscription gets a new Guid, but the name stays fixed so the stop operation
            // can find it. It publishes repeatedly at interval 1, and the handler is attached
            // before Subscribe is called.
            _DeviceSubscription = new DeviceDataIntervalSubscription("ValveSeatTestProgressSubscription", Controller.Device, System.Guid.NewGuid());
            _DeviceSubscription.PublishingInterval = 1;
            _DeviceSubscription.isUpdateOnce = false;
            _DeviceSubscription.Priority = 1;
            _DeviceSubscription.AddItem(new SOLRELIO.Data.Item("ValveSeatTestResult"));
            _DeviceSubscription.AddItem(new SOLRELIO.Data.Item("ValveDiagnosisProgress"));
            Controller.Device.AddSubscription(_DeviceSubscription);
            _DeviceSubscription.DeviceSubscriptionEvent += new DeviceSubscriptionEventDelegate(OnProgressSubscriptionEvent);
            _DeviceSubscription.Subscribe();

            return true;
        }

        void OnProgressSubscriptionEvent(object sender, SubscriptionEvent eventArgs)
        {
            bool completionflag = false;
            // An event missing its response, its result collection or a first value is ignored,
            // and the subscription stays active.
            if (eventArgs == null || eventArgs.Response == null || eventArgs.Response.ResultCollection == null || eventArgs.Response.ResultCollection[0].Value == null)
            {
                return;
            }
            // Only the first result entry is read, as text. Device value 1 becomes item value 2, 2
            // becomes 1, and 3 becomes 2; each of these ends the subscription. Any other value
            // keeps it running.
            if (eventArgs.Response.ResultCollection[0].Value.ToString().Equals("1"))
            {
                _DeviceSubscription.DeviceSubscriptionEvent -= OnProgressSubscriptionEvent;
                _DeviceSubscription.Unsubscribe();
                Device.RemoveSubscription(_DeviceSubscription);
                _DataItem.SetValue(2);
                completionflag = true;
            }
            else if (eventArgs.Response.ResultCollection[0].Value.ToString().Equals("2"))
            {
                _DeviceSubscription.DeviceSubscriptionEvent -= OnProgressSubscriptionEvent;
                _DeviceSubscription.Unsubscribe();
                Device.RemoveSubscription(_DeviceSubscription);
                _DataItem.SetValue(1);
                completionflag = true;
            }
            else if (eventArgs.Response.ResultCollection[0].Value.ToString().Equals("3"))
            {
                _DeviceSubscription.DeviceSubscriptionEvent -= OnProgressSubscriptionEvent;
                _DeviceSubscription.Unsubscribe();
                Device.RemoveSubscription(_DeviceSubscription);
                _DataItem.SetValue(2);
                completionflag = true;
            }
            if (completionflag)
            {
                EnableDisable();
            }
        }

        /// <summary>
        /// Restores the page after a test or a failed start: stop disabled, start enabled, input
        /// groups enabled, and the method widget's button state set back to Start. Buttons that
        /// weren't found are skipped.
        /// </summary>
        void EnableDisable()
        {
            if (_StopButtonControl != null)
                _StopButtonControl.Enabled = false;
            if (_StartButtonControl != null)
                _StartButtonControl.Enabled = true;
            Controller.EnableOrDisableGroups(true, controlList);
            (Controller.Widget as MethodWidget).SetButtonState(MethodPageButtonState.Start);

        }

    }
}
