/*
 * Shows or hides the legend of the step response chart according to whether the
 * StepPressureDeactivateY2 item is checked; it returns false if the control or the item is
 * missing.
 */
using System;

using SOLRELIO.Common;
using SOLRELIO.Data;
using SOLRELIO.DeviceUI;
using SOLRELIO.UI;
using SOLRELIO.Network;
using SOLRELIO.Localization;

namespace IXVAVAN.ZALREVAN.UIP
{
    /// <summary>
    /// User Defined operation for StepResponse Operation in ZALREVAN
    /// </summary>
    internal class SingleActingStepResponseOperation : OperationBase, IOperation, IDisposable
    {
        #region Constructor
        /// <summary>
        /// parameterised constructor
        /// </summary>
        /// <param name="operationalDefinition"></param>
        /// <param name="widgetController"></param>
        public SingleActingStepResponseOperation(OperationDefinition operationalDefinition, IWidgetController widgetController)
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
            // The control and the item are both taken from the first widget in the device's widget
            // collection, not from this operation's controller.
            IControl statusControl = Device.WidgetCollection[0].GetControl("StepResponseControl");

            // The type test also rejects a control of another type registered under this name, so
            // the cast below does not yield null.
            if (statusControl == null || !(statusControl is StepResponseControl))
                return false;


            DataItem dataItem = Device.WidgetCollection[0].GetItem("StepPressureDeactivateY2");

            if (dataItem == null)
                return false;

            (statusControl as StepResponseControl).LegendVisibility(dataItem.Checked);
            return true;

        }
        #endregion
    }
}
