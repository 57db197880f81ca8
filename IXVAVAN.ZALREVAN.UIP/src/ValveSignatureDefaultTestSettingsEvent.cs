/*
 * Operation that, when executed, calls the inherited SetTextControlDefaultValue for the Steps
 * control and reports its result. Its IOperation and IDisposable members are implemented
 * explicitly and forward to the matching OperationBase members.
 */
using System;
using SOLRELIO.Common;
using SOLRELIO.DeviceUI;
using SOLRELIO.UI;

namespace IXVAVAN.ZALREVAN.UIP
{
    internal class ValveSignatureDefaultTestSettingsEvent : OperationBase, IOperation, IDisposable
    {

        #region Public Methods
        public ValveSignatureDefaultTestSettingsEvent(OperationDefinition operationalDefinition, IWidgetController widgetController)
            : base(widgetController)
        {

        }

        #endregion

        #region IOperation Members
        /// <summary>
        /// Returns exactly what SetTextControlDefaultValue returns for Steps.
        /// </summary>
        public bool Execute()
        {
            bool retVal = SetTextControlDefaultValue("Steps");
            return retVal;
        }

        #region Properties
        string IOperation.Name
        {
            get
            {
                return base.Name;
            }
            set
            {
                base.Name = value;
            }
        }

        OperationDefinition IOperation.OperationDefinition
        {
            get
            {
                return base.OperationDefinition;
            }
            set
            {
                base.OperationDefinition = value;
            }
        }

        SOLRELIO.Network.IDevice IOperation.Device
        {
            get
            {
                return base.Device;
            }
            set
            {
                base.Device = value;
            }
        }

        /// <summary>
        /// Only a getter is given, so ResourceProvider cannot be set through IOperation.
        /// </summary>
        SOLRELIO.Localization.IResourceProvider IOperation.ResourceProvider
        {
            get
            {
                return base.ResourceProvider;
            }
        }

        ControlDefinition IOperation.ControlDefinition
        {
            get
            {
                return base.ControlDefinition;
            }
            set
            {
                base.ControlDefinition = value;
            }
        }
        #endregion

        #endregion

        #region IDisposable Members
        /// <summary>
        /// This explicit implementation is what an IDisposable reference calls; it hands disposal
        /// to OperationBase.
        /// </summary>
        void IDisposable.Dispose()
        {
            base.Dispose();
        }

        #endregion
    }
}
