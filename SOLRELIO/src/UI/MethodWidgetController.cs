/*
 * Controls a method widget: it ties bindable data items to live device data through a subscription
 * and keeps the mediators and controls that the widget uses. Subscribe groups the data items by
 * the related item names they depend on, attaches the event handler, registers the subscription
 * with the device, starts it and then initializes each registered mediator. UnSubscribe detaches
 * the handler and the device registration. Mediators are tracked by name, and a control lookup
 * returns the most recently added control for a name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using SOLRELIO.Client;
using SOLRELIO.Data;
using SOLRELIO.Common;
using SOLRELIO.Network;
namespace SOLRELIO.UI
{
    public class MethodWidgetController : WidgetController
    {
        public MethodWidgetController(IDevice device, IDPIContainer container)
            : base(device, container)
        {
            this.Container = container;
            // The container must be able to resolve an IFrame, since Frame is taken from it at
            // construction.
            this.Frame = this.Container.Resolve<Fdi.Frame.IFrame>();
        }

        /// <summary>
        /// Does nothing when the subscription or Device is null. The related-item map is filled
        /// before the handler is attached and the subscription started, and mediators are
        /// initialized last.
        /// </summary>
        public void Subscribe(IDeviceDataSubscription subscription)
        {
            if (subscription != null && this.Device != null)
            {
                foreach (DataItem dataItem in this._BindableItemCollection)
                {
                    foreach (Item item in dataItem.GetRelatedDataItems())
                    {
                        // Groups by related item name: if data items A and B both relate to item
                        // X, the map ends with X mapped to [A, B]. Calling Subscribe twice adds
                        // each data item again, so the lists then hold duplicates.
                        List<DataItem> dataItems = null;
                        if (this.RelatedItemToBindableItemMap.ContainsKey(item.Name))
                        {
                            dataItems = this.RelatedItemToBindableItemMap[item.Name];
                        }
                        else
                        {
                            dataItems = new List<DataItem>();
                            this.RelatedItemToBindableItemMap[item.Name] = dataItems;
                        }
                        dataItems.Add(dataItem);
                    }
                }

                subscription.DeviceSubscriptionEvent += new DeviceSubscriptionEventDelegate(this.Subscription_DeviceSubscriptionEvent);
                this.Device.AddSubscription(subscription);
                subscription.Subscribe();

                foreach (IWidgetMediator mediator in this.MediatorCollection)
                {
                    mediator.InitializeSubscription();
                }
            }
        }

        /// <summary>
        /// Detaches the handler and removes the subscription from the device, but leaves
        /// RelatedItemToBindableItemMap filled and does not notify mediators.
        /// </summary>
        public void UnSubscribe(IDeviceDataSubscription subscription)
        {
            if (subscription != null && this.Device != null)
            {
                subscription.DeviceSubscriptionEvent -= new DeviceSubscriptionEventDelegate(this.Subscription_DeviceSubscriptionEvent);
                this.Device.RemoveSubscription(subscription);
            }
        }

        #region IWidgetController implementation

        /// <summary>
        /// Duplicates are detected by mediator name, so a second mediator whose name is already
        /// registered is ignored without notice.
        /// </summary>
        public override void RegisterMediator(IWidgetMediator mediator)
        {
            if (mediator != null && this.MediatorCollection != null)
            {
                if (!this.MediatorCollection.Contains(mediator.Name))
                    this.MediatorCollection.Add(mediator);
            }
        }

        /// <summary>
        /// Removal is attempted only when a mediator with the same name is present; the removal
        /// itself is done by instance.
        /// </summary>
        public void UnRegisterMediator(IWidgetMediator mediator)
        {
            if (mediator != null && this.MediatorCollection != null && this.MediatorCollection.Count > 0)
            {
                if (this.MediatorCollection.Contains(mediator.Name))
                    this.MediatorCollection.Remove(mediator);
            }
        }

        public void UnRegisterAllMediators()
        {
            if (this.MediatorCollection != null)
                this.MediatorCollection.Clear();
        }

        /// <summary>
        /// Each name maps to a list of controls, and the last one in that list is returned. Returns
        /// null when the dictionary is missing, the name is absent or its list is empty.
        /// </summary>
        public override IControl GetControl(string name)
        {
            if (this._ControlDictionary != null)
            {
                if (this._ControlDictionary.ContainsKey(name) && this._ControlDictionary[name].Count > 0)
                {
                    return this._ControlDictionary[name].Last<IControl>();
                }
            }
            return null;
        }
        #endregion
    }
}
