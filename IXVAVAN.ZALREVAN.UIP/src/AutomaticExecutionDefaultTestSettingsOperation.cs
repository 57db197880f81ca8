/*
 * Applies the base class's SetTextControlDefaultValue to nine named test-setting controls, one
 * call per name in a fixed order. Only the widget controller passed to the constructor is
 * forwarded to the base, which does the work for each name.
 */
using System;

using SOLRELIO;
using SOLRELIO.Common;
using SOLRELIO.DeviceUI;
using SOLRELIO.UI;

namespace IXVAVAN.ZALREVAN.UIP
{
    class AutomaticExecutionDefaultTestSettingsOperation : OperationBase, IOperation
    {
        #region Construtors

        public AutomaticExecutionDefaultTestSettingsOperation(OperationDefinition operationalDefinition, IWidgetController widgetController) : base(widgetController)
        {
        }

        #endregion

        #region Public Methods

        public Boolean Execute()
        {
            // Every call runs whatever the earlier ones returned, and success is overwritten each
            // time, so the method returns the result of the last call, for Steps.
            Boolean success = SetTextControlDefaultValue("AcceptableMin");
            success = SetTextControlDefaultValue("AcceptableMax");
            success = SetTextControlDefaultValue("AcceptableUniversalMin");
            success = SetTextControlDefaultValue("AcceptableUniversalMax");
            success = SetTextControlDefaultValue("StartPosition");
            success = SetTextControlDefaultValue("TimeInterval");
            success = SetTextControlDefaultValue("EndPosition");
            success = SetTextControlDefaultValue("AirCapacity");
            success = SetTextControlDefaultValue("Steps");
            return success;
        }

        #endregion
    }
}
