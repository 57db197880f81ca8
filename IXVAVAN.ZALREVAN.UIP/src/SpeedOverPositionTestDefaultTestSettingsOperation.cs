/*
 * Passes the single control name AirCapacity to the base class's SetTextControlDefaultValue and
 * returns that call's result as the operation's result; the constructor forwards only the widget
 * controller to the base.
 */
using System;

using SOLRELIO;
using SOLRELIO.Common;
using SOLRELIO.DeviceUI;
using SOLRELIO.UI;

namespace IXVAVAN.ZALREVAN.UIP
{
    class SpeedOverPositionTestDefaultTestSettingsOperation : OperationBase, IOperation
    {
        #region Contructors

        public SpeedOverPositionTestDefaultTestSettingsOperation(OperationDefinition operationalDefinition, IWidgetController widgetController) : base(widgetController)
        {
        }

        #endregion

        #region Public Methods

        public Boolean Execute()
        {
            return base.SetTextControlDefaultValue("AirCapacity");
        }

        #endregion
    }
}
