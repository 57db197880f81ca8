/*
 * Runs one page of a method wizard, owning the device data subscriptions and widget mediators that
 * the page's definition declares. Enter reads the definition's subscriptions and Mediators
 * elements, creates and registers each through the widget controller, and records them in two
 * lists. Leave unregisters those recorded items and ReEnter registers the same instances again, so
 * the lists persist across leaving and returning. The navigation hooks let each step proceed at
 * once by calling their callback. Dispose disposes every recorded item and drops all references.
 */
using System;
using System.Collections.Generic;

using SOLRELIO.Client;
using SOLRELIO.Configuration;
using SOLRELIO.Common;
using SOLRELIO.UI;

namespace SOLRELIO.Controls
{
    /// <summary>
    /// Represents a Wizard page used the the MethodWidget.
    /// </summary>
    public class MethodPage : IMethodPage, IDisposable
    {
        #region IMethodPage Members

        /// <summary>
        /// IMethodPage interface property.
        /// </summary>
        public IWizard Wizard { get; set; }

        /// <summary>
        /// IMethodPage interface property.
        /// </summary>
        public IWidgetController Controller { get; set; }
        
        /// <summary>
        /// IMethodPage interface property.
        /// </summary>
        public MethodPageDefinition PageDefinition { get; set; }

        /// <summary>
        /// IMethodPage interface property.
        /// </summary>
        public IWizardContainer WizardContainer { get; set; }

        #endregion

        /// <summary>
        /// Both lists hold what Enter created, so Leave and ReEnter act on exactly those instances;
        /// they become null only in Dispose.
        /// </summary>
        private List<IDeviceDataSubscription> _PageSubscriptions = null;
        private List<IWidgetMediator> _PageMediators = null;

        /// <summary>
        /// Constructor.
        /// </summary>
        public MethodPage()
        {
            _PageSubscriptions = new List<IDeviceDataSubscription>();
            _PageMediators = new List<IWidgetMediator>();
        }

        #region IMethodPage Members

        /// <summary>
        /// IMethodPage interface method.
        /// </summary>
        public virtual void Enter()
        {
            // Subscriptions are set up before mediators; each call appends to the lists without
            // clearing them, so entering twice records a second set.
            this.InitializeMethodPageSubscriptions();
            this.InitializeMethodPageMediators();
        }

        /// <summary>
        /// IMethodPage interface method.
        /// </summary>
        public virtual void Leave()
        {
            // Items are only unregistered here; the lists keep them so ReEnter can register the
            // same subscriptions and mediators without reading the definition again.
            foreach (IDeviceDataSubscription subscription in _PageSubscriptions)
            {
                (this.Controller as MethodWidgetController).UnSubscribe(subscription);
            }
            foreach (IWidgetMediator mediator in _PageMediators)
            {
                (this.Controller as MethodWidgetController).UnRegisterMediator(mediator);
            }
        }

        /// <summary>
        /// IMethodPage interface method.
        /// </summary>
        public virtual void ReEnter()
        {
            foreach (IDeviceDataSubscription subscription in _PageSubscriptions)
            {
                (this.Controller as MethodWidgetController).Subscribe(subscription);
            }

            // Mediators are re-registered as the recorded instances, through the WidgetController
            // overload that takes a mediator rather than a definition.
            foreach (IWidgetMediator mediator in _PageMediators)
            {
                (this.Controller as WidgetController).RegisterMediator(mediator);
            }
        }

        /// <summary>
        /// IMethodPage interface method.
        /// </summary>
        public virtual void OnNext(LoadNextCallback nextCallback)
        {
            // Calling the callback synchronously lets the wizard move on straight away; an
            // override can run its own work first.
            nextCallback();
        }

        /// <summary>
        /// IMethodPage interface method.
        /// </summary>
        public virtual void OnBack()
        {
        }

        /// <summary>
        /// IMethodPage interface method.
        /// </summary>
        public virtual void OnCancel(LoadCancelCallback cancelCallback)
        {
            // As in OnNext, cancelling proceeds immediately.
            cancelCallback();
        }

        /// <summary>
        /// IMethodPage interface method.
        /// </summary>
        public virtual void OnFinish(LoadNextCallback finishCallback)
        {
            finishCallback();
        }

        /// <summary>
        /// IMethodPage interface method.
        /// </summary>
        public virtual void WidgetClosing()
        {
        }

        /// <summary>
        /// IMethodPage interface method.
        /// </summary>
        public virtual void GetFlow(GenericCallback callback)
        {
        }

        #endregion

        #region IMethodPage helpers

        private void InitializeMethodPageMediators()
        {
            // A page with no definition or no Mediators element adds nothing; the element name is
            // passed exactly as written.
            if (this.PageDefinition != null && this.PageDefinition.ContainsElement("Mediators"))
            {
                WidgetMediatorsDefinition mediatorsDefn = this.PageDefinition.GetElement("Mediators") as WidgetMediatorsDefinition;

                // If the element is not a WidgetMediatorsDefinition the whole step is skipped,
                // while children of other types are skipped one by one below.
                if (mediatorsDefn == null) return;
                    
                foreach (IConfigurationElement element in mediatorsDefn.Children)
                {
                    WidgetMediatorDefinition mediatorDefn = element as WidgetMediatorDefinition;
                    if (mediatorDefn == null) continue;

                    // RegisterMediator is given the definition, and its result, cast to
                    // IWidgetMediator, is recorded for Leave, ReEnter and Dispose.
                    IWidgetMediator mediator = (this.Controller as WidgetController).RegisterMediator(mediatorDefn) as IWidgetMediator;
                    _PageMediators.Add(mediator);
                }
            }
        }

        private void InitializeMethodPageSubscriptions()
        {
            // The element name here is lowercase, unlike Mediators above; both are passed as
            // written.
            if (this.PageDefinition != null && this.PageDefinition.ContainsElement("subscriptions"))
            {
                SubscriptionCollctionDefinition subscriptionCollctionDefn = this.PageDefinition.GetElement("subscriptions") as SubscriptionCollctionDefinition;

                if (subscriptionCollctionDefn == null) return;
                foreach (IConfigurationElement element in subscriptionCollctionDefn.Children)
                {
                    SubscriptionDefinition subscriptionDefn = element as SubscriptionDefinition;
                    if (subscriptionDefn == null) continue;

                    // Each subscription is created from its definition by the controller,
                    // subscribed through the MethodWidgetController, and then recorded.
                    IDeviceDataSubscription subscription = this.Controller.CreateSubscription(subscriptionDefn);

                    (this.Controller as MethodWidgetController).Subscribe(subscription);

                    _PageSubscriptions.Add(subscription);
                }
            }
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// IDisposable interface method.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Recorded subscriptions and mediators are disposed directly, skipping null entries,
        /// without unregistering them through the controller as Leave does; setting the lists to
        /// null makes a second Dispose skip these loops.
        /// </summary>
        private void Dispose(bool disposable)
        {
            if (disposable)
            {
                if (_PageSubscriptions != null)
                {
                    foreach (IDeviceDataSubscription subscription in _PageSubscriptions)
                    {
                        if (subscription != null)
                        {
                            subscription.Dispose();
                        }
                    }
                    _PageSubscriptions.Clear();
                    _PageSubscriptions = null;
                }

                if (_PageMediators != null)
                {
                    foreach (IWidgetMediator mediator in _PageMediators)
                    {
                        if (mediator != null)
                        {
                            mediator.Dispose();
                        }
                    }
                    _PageMediators.Clear();
                    _PageMediators = null;
                }

                // Clearing these references means the page no longer holds the wizard, controller
                // or definition after disposal.
                this.Wizard = null;
                this.Controller = null;
                this.PageDefinition = null;
                this.WizardContainer = null;
            }
        }

        #endregion
    }
}
