using System;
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
    /// Raised when the user clicks on SaveSettings button
    /// </summary>
    internal class AutomaticExecutionSaveSettingOperation : OperationBase, IOperation, IDisposable
    {
        #region Constructor
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="operationalDefinition"></param>
        /// <param name="widgetController"></param>
        public AutomaticExecutionSaveSettingOperation(OperationDefinition operationalDefinition, IWidgetController widgetController)
            : base(widgetController)
        {
        }
        #endregion

        #region IOperation Methods

        /// <summary>
        /// Disables further input while the write runs and always restores the StopEnabled state
        /// afterwards, even when the write fails.
        /// </summary>
        public bool Execute()
        {
            //Enables "SaveSettings" & "Reset Counters" button & Disables "Pause" button
            //To avoid user to do any operation after save operation is executed
            (Controller.Widget as MethodWidget).SetButtonState(MethodPageButtonState.StopSaveSettingsEnabled);

            //Parameters written to the device; with the universal input option
            //the universal input parameters are written as well

            String[] parameters = new String[] { "Steps","StepPressureDeactivateY2",
                    "StartPosition","TimeInterval","EndPosition","AirCapacity",
                    "AcceptableMin","AcceptableMax" };
            // Stays -1 if DeviceOptions is missing or null, which keeps the base parameter list.
            int deviceOptions = -1;
            IVariable deviceOptionsVariable = Device.GetOrCreateVariable("DeviceOptions");
            if (deviceOptionsVariable != null && deviceOptionsVariable.Value != null)
            {
                // A value that does not parse leaves deviceOptions at 0, which also keeps the base
                // list.
                Int32.TryParse(deviceOptionsVariable.Value.ToString(), out deviceOptions);
                // Only bit value 8 is tested; for example DeviceOptions 12 gives 12 & 8 = 8 and
                // selects the extended list, while 4 gives 0.
                deviceOptions &= 8;
                if (deviceOptions.Equals(8))
                {
                    parameters = new String[] { "Steps","StepPressureDeactivateY2",
                    "StartPosition","TimeInterval","EndPosition","AirCapacity",
                    "AcceptableMin","AcceptableMax", "AcceptableUniversalMin",
                    "AcceptableUniversalMax", "SelectUniversalInput" };
                }
            }

            // Write failures are logged only; the operation still returns true.
            StatusCode result = WriteDeviceItems(parameters);

            if (StatusCode.IsError(result))
            {
                Log.Error("AutomaticExecutionSaveSetting :: Error occured while writing automatic execution parameters");
            }

            (Controller.Widget as MethodWidget).SetButtonState(MethodPageButtonState.StopEnabled);

            return true;
        }
        #endregion
    }
}
