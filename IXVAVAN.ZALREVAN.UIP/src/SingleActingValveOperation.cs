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
    /// User Defined operation for Valve Signature Collapse operation in ZALREVAN
    /// </summary>
    internal class SingleActingValveOperation : OperationBase, IOperation, IDisposable
    {
        #region Constructor

        /// <summary>
        /// parameterised constructor
        /// </summary>
        /// <param name="operationalDefinition"></param>
        /// <param name="widgetController"></param>
        public SingleActingValveOperation(OperationDefinition operationalDefinition, IWidgetController widgetController)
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
            // Reads the chart control from the first widget; the legend toggle only applies to a
            // ValveSignatureControl, so any other control type ends the operation.
            IControl statusControl = Device.WidgetCollection[0].GetControl("ValveSignatureControl");

            if (statusControl == null || !(statusControl is ValveSignatureControl))
                return false;

            // The checkbox state of PressureDeactivateY2 drives whether the legend is shown, so
            // the item must exist before the control is touched.
            DataItem dataItem = Device.WidgetCollection[0].GetItem("PressureDeactivateY2");

            if (dataItem == null)
                return false;

            (statusControl as ValveSignatureControl).LegendVisibility(dataItem.Checked);
            return true;
        }
        #endregion
    }
}
