/*
 * Writes the user-selected TargetMode item to the device between an unlock and a lock, and only
 * writes when the user value differs from the value last read from the device. Each failure is
 * logged and makes Execute return false. A failed write also shows an error dialog and relocks
 * before returning. A failed unlock returns at once without relocking.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using SOLRELIO;
using SOLRELIO.Client;
using SOLRELIO.Common;
using SOLRELIO.Controls;
using SOLRELIO.Data;
using SOLRELIO.DeviceUI;
using SOLRELIO.UI;
using SOLRELIO.Network;
using SOLRELIO.Localization;


namespace IXVAVAN.ZALREVAN.UIP
{
    /// <summary>
    /// This class implements IOperation interface used for executing user defined operation.
    /// This operation is required for ZALREVAN.
    /// </summary>
    internal class AutomaticExecutionSetModeOperation : OperationBase, IOperation, IDisposable
    {
        #region Constructor

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="operationalDefinition"></param>
        /// <param name="widgetController"></param>
        public AutomaticExecutionSetModeOperation(OperationDefinition operationalDefinition, IWidgetController widgetController)
            : base(widgetController)
        {
        }

        #endregion

        #region IOperation Methods

        /// <summary>
        /// Writes the selected target mode to the device
        /// </summary>
        /// <returns></returns>
        public bool Execute()
        {
            StatusCode statusCode = StatusCode.Bad;

            //Gets the target mode item
            DataItem item = Controller.GetItem("TargetMode");
            // A missing item or an unset user value stops the operation before the device is
            // unlocked, so this path has nothing to relock.
            if ((item == null) || (item.UserValue == null))
            {
                Log.Error("AutomaticExecutionSetMode :: Parameter value is null");
                return false;
            }

            statusCode = UnLock();
            if (StatusCode.IsError(statusCode))
            {
                Log.Error("AutomaticExecutionSetMode :: Error occured while unlocking device");
                return false;
            }

            // The write is skipped when the value is unchanged (for example, user value 2 and
            // device value 2), but the Lock call below still runs, so the earlier unlock is still
            // paired with a lock.
            if (!item.UserValue.Equals(item.DeviceValue))
            {
                statusCode = Controller.Device.Write(item.Name, item.UserValue);
                if (StatusCode.IsError(statusCode))
                {
                    String errorMesg = String.Format("Failed to write Coordinator_targetMode parameter. " +
                                "\nError message = {0}. \nError code = {1}.",
                                statusCode.Message, (UInt32)statusCode.Code);

                    Controller.ShowErrorMessage(errorMesg);
                    // Relocks after a failed write so the device is not left unlocked; the
                    // StatusCode of this Lock call is not checked.
                    Lock();
                    Log.Error("AutomaticExecutionSetMode :: Error occured while writing TargetMode");
                    return false;
                }
                // IsHot is cleared only after a successful write; if the write fails, the flag
                // keeps its value.
                item.IsHot = false;
            }

            statusCode = Lock();
            if (StatusCode.IsError(statusCode))
            {
                Controller.ShowErrorMessage(statusCode.Message);
                Log.Error("AutomaticExecutionSetMode :: Error occured while locking device");
                return false;
            }
            return true;
        }

        #endregion      
    }
}
