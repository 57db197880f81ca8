/*
 * Mediator for a method page that drives the wizard's navigation buttons. When subscriptions are
 * initialized it enables forward, back and cancel. On the first AfterSubscribe callback it narrows
 * them to back and cancel, leaving forward disabled. The widget must be a MethodWidget, and both
 * handlers return without action while the controller or its widget is missing.
 */
using System;

namespace IXVAVAN.ZALREVAN.UIP
{
    using SOLRELIO.FDI;
    using SOLRELIO.UI;
    using SOLRELIO.Common;
    using System.Windows;
    using SOLRELIO.Data;
    using SOLRELIO.DeviceUI.Mediators;
    using SOLRELIO.Controls;
    using SOLRELIO.Client;
    using SOLRELIO.Network;

    using NLog;
    using System.Windows.Controls;
    using Syncfusion.UI.Xaml.Charts;
   
    public class PageMediator : WidgetMediatorBase, IWidgetMediator, IDisposable
    {
        /// <summary>
        /// Set after the first AfterSubscribe so later callbacks leave the button state unchanged.
        /// </summary>
        private bool _IsInitialized = false;
        

        #region Constructor
        public PageMediator(string name, IWidgetController dataConfiguration, WidgetDefinition widgetDefinition)
            : base(name, dataConfiguration, widgetDefinition)
        {

        }
        #endregion

        #region Public Methods

        public override void InitializeSubscription()
        {
           
            if ((null == Controller) || (null == Controller.Widget))
            {
                return;
            }

            (Controller.Widget as MethodWidget).SetButtonState(MethodPageButtonState.EnableForward
                | MethodPageButtonState.EnableBack
                | MethodPageButtonState.EnableCancel);
        }

        #endregion

        #region Events
        public override void AfterSubscribe(object sender, SubscriptionEvent eventArgs)
        {
            if ((null == Controller) || (null == Controller.Widget))
            {
                return;
            }

            // Forward is left out of this state, so after the first subscription callback the user
            // can only go back or cancel.
            if (!_IsInitialized)
            {
                (Controller.Widget as MethodWidget).SetButtonState(MethodPageButtonState.EnableCancel | MethodPageButtonState.EnableBack);
                _IsInitialized = true;
            }
        }
        #endregion

        #region IWidgetMediator Parameter Wrappers


        /// <summary>
        /// The explicit interface members forward to the inherited Name and Device.
        /// </summary>
        string IWidgetMediator.Name
        {
            get
            {
                return Name;
            }
        }

        IDevice IWidgetMediator.Device
        {
            get
            {
                return Device;
            }
            set
            {
                Device = value;
            }
        }



        #endregion

        #region IWidgetMediator Method Wrappers

        /// <summary>
        /// Calls the inherited public Dispose; an explicit implementation cannot be called by
        /// simple name, so this does not call itself.
        /// </summary>
        void IDisposable.Dispose()
        {
            Dispose();
        }

        #endregion
    }

}
