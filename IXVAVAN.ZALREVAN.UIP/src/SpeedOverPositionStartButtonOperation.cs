using System;
using SOLRELIO.Controls;
using SOLRELIO.UI;
using SOLRELIO.DeviceUI;
using SOLRELIO.Data;
using SOLRELIO.Common;
using SOLRELIO.Network;
using SOLRELIO.Localization;

namespace IXVAVAN.ZALREVAN.UIP
{
    /// <summary>
    /// Start test for SpeedOverPosition Operation in ZALREVAN
    /// </summary>
    internal class SpeedOverPositionStartButtonOperation : OperationBase, IOperation, IDisposable
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="operationalDefinition"></param>
        /// <param name="widgetController"></param>
        public SpeedOverPositionStartButtonOperation(OperationDefinition operationalDefinition, IWidgetController widgetController)
            : base(widgetController)
        {
        }

        #region IOperation Methods

        /// <summary>
        /// Sets the flag indicating the test is running in speed over position control
        /// </summary>
        /// <returns></returns>
        public bool Execute()
        {
            // Only a missing control is guarded; the cast is assumed to succeed.
            IControl statusControl = Controller.GetControl("SpeedOverPositionControl");

            if (statusControl == null)
                return false;

            (statusControl as SpeedOverPositionControl).StartTest();

            return true;
        }
        #endregion
    }
}
