using System;
using SOLRELIO.Network;
using SOLRELIO.Client;
using SOLRELIO.UI;
using SOLRELIO.DeviceUI;
using System.Windows.Threading;
using System.Windows;
using SOLRELIO;
using SOLRELIO.Controls;
using SOLRELIO.Data;

namespace IXVAVAN.ZALREVAN.UIP
{
    /// <summary>
    /// class to load Single acting valve signature widget
    /// </summary>
    public class SingleActingValveSignatureMediator : SOLRELIO.DeviceUI.Mediators.WidgetMediatorBase, IWidgetMediator
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="name"></param>
        /// <param name="dataConfiguration"></param>
        /// <param name="widgetDefinition"></param>
        public SingleActingValveSignatureMediator(string name, SOLRELIO.UI.IWidgetController dataConfiguration, SOLRELIO.Common.WidgetDefinition widgetDefinition)
            : base(name, dataConfiguration, widgetDefinition)
        {

        }

        /// <summary>
        /// Method to load Single acting valve signature widget after subscribe event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="eventArgs"></param>
        public override void AfterSubscribe(object sender, SOLRELIO.Client.SubscriptionEvent eventArgs)
        {
            base.AfterSubscribe(sender, eventArgs);
            if (eventArgs == null || eventArgs.Response == null || eventArgs.Response.ResultCollection == null)
                return;

            // The response is only a trigger here; the legend state comes from the widget's data
            // item below, not from this response value.
            if (!eventArgs.Response.ResultCollection.Contains("PressureDeactivateY2") || eventArgs.Response.ResultCollection["PressureDeactivateY2"].Value == null
                || Controller == null)
            {
                return;
            }

            //Creating object for valve signature test control and get the valve signature value from device
            IControl control = Device.WidgetCollection[0].GetControl("ValveSignatureControl");
            // The cast inside the dispatcher call depends on this type check.
            if (!(control is ValveSignatureControl))
                return;
            DataItem valveSignature = Device.WidgetCollection[0].GetItem("PressureDeactivateY2");
            if(valveSignature==null)
                return;
            // The legend is changed on the UI thread, and the Checked value is read when the
            // dispatched action runs.
            System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                ((ValveSignatureControl)control).LegendVisibility(valveSignature.Checked);
            }));

        }
    }
}
