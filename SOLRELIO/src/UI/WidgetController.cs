using SOLRELIO.Client;
using SOLRELIO.Common;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using Fdi.Frame;
using SOLRELIO.Network;
using SOLRELIO.Data;
using System.Windows;
using SOLRELIO.Configuration;
using SOLRELIO.Core;
using SOLRELIO.Util;
using SOLRELIO.Feature;
using SOLRELIO.Localization;

#pragma warning disable 1591

namespace SOLRELIO.UI
{
    public class WidgetController : IWidgetController, IDisposable
    {
        private Common.OperationCollection _OperationCollection = null;
        protected DeviceDataSubscriptionCollection _Subscriptions;
        private WidgetDefinition _Definition;
        private HelpLabelChangedDelegate _HelpLabelChanged = null;
        private HelpTextChangedDelegate _HelpTextChanged = null;
        protected IAsyncResult _RefreshAsyncResult = null;
        public IAsyncIO AsyncIO { get; set; }
        protected Guid _SessionID = Guid.Empty;
        public void SetParentWindow(Window window)
        {
            ParentWindow = window;
        }
        /// <summary>
        /// Property is used to get the Parent Window of the widget
        /// </summary>
        public Window ParentWindow { get; set; }
        /// <summary>
        /// Property returns the feature list associated with the widget
        /// </summary>
        protected List<string> _FeatureList = new List<string>();

        protected bool _isBelongToFeature = false;

        protected Dictionary<string, List<IControl>> _ControlDictionary =
           new Dictionary<string, List<IControl>>();

        public Dictionary<string, List<DataItem>> RelatedItemToBindableItemMap =
            new Dictionary<string, List<DataItem>>();

        protected DataItemCollection _BindableItemCollection =
            new DataItemCollection();

        private ILocalizable localizable = null;

        private Dictionary<string, object> _ObjectCollections =
           new Dictionary<string, object>();

        private SaveToPDFDelegate _SaveAsPDF = null;
        private PrintDelegate _OnPrint = null;

        public WidgetController(IDevice context)
        {
            Device = context;
            _OperationCollection = new Common.OperationCollection();
            MediatorCollection = new MediatorCollection();
            _Subscriptions = new DeviceDataSubscriptionCollection();
            _SessionID = Guid.NewGuid();
        }

        /// <summary>
        /// Widget controller gives the way to access the Device Configuration and SessionFrame of the session
        /// </summary>
        /// <param name="device"></param>
        /// <param name="container"></param>
        public WidgetController(IDevice device, IDPIContainer container)
            : this(device)
        {
            Container = container;
            Frame = Container.Resolve<IFrame>();
        }

        public void AddControl(IControl control)
        {
            // Several controls can share one name; they are kept in order of addition.
            if (!_ControlDictionary.ContainsKey(control.Definition.Name))
            {
                _ControlDictionary[control.Definition.Name] = new List<IControl>();
            }

            List<IControl> controlList = _ControlDictionary[control.Definition.Name];

            controlList.Add(control);
        }

        public void RemoveControl(IControl control)
        {
            if (control != null)
            {
                // Removing a control also removes the bindable item and every control with the
                // same name, without unhooking the item's events or telling the mediators.
                if (_BindableItemCollection.Contains(control.Definition.Name))
                {
                    _BindableItemCollection.Remove(control.Definition.Name);
                }

                if (_ControlDictionary.ContainsKey(control.Definition.Name))
                {
                    _ControlDictionary.Remove(control.Definition.Name);
                }

            }
        }


        /// <summary>
        /// Method is used to get a control from the collection. In case multiple controls with the same name 
        /// exist in the collection, the first control will be returned
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        /// 
        public virtual IControl GetControl(string name)
        {
            // With several controls under one name, the first one added is returned.
            if (_ControlDictionary.ContainsKey(name) && _ControlDictionary[name].Count > 0)
            {
                return _ControlDictionary[name][0];

            }
            else
                return null;
        }

        /// <summary>
        /// Method is used to get a list of controls
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public List<IControl> GetControlList(string name)
        {
            // Returns the live list, not a copy, so changes by the caller change this controller's
            // records.
            if (_ControlDictionary.ContainsKey(name))
            {
                return _ControlDictionary[name];

            }
            else
                return null;
        }

        /// <summary>
        /// Property is used to reflect whether the widget needs device item subscription at any point of time
        /// </summary>
        public bool IsSubscribable { get; set; }

        /// <summary>
        /// Property is used to access the repective Widget instance for the session
        /// </summary>
        public IWidget Widget { get; set; }

        /// <summary>
        /// Property is used to access the collection of subscriptions defined for the widget
        /// </summary>
        public DeviceDataSubscriptionCollection WidgetSubscriptions
        {
            get
            {
                return _Subscriptions;
            }
        }

        public string Name
        {
            get
            {
                return Definition.Name;
            }
        }

        /// <summary>
        /// Property is used to hold the reference of the device related context
        /// </summary>
        public IDevice Device { get; set; }

        /// <summary>
        /// Property returns the associated IOC Container
        /// </summary>
        public IDPIContainer Container { get; set; }

        public IFrame Frame { get; set; }

        public bool IsStarted { set; get; }

        public IResourceProvider ResourceProvider
        {
            get
            {
                return Device.ResourceProvider;
            }
        }

        /// <summary>
        /// Definition of the widget
        /// </summary>
        public WidgetDefinition Definition
        {
            get
            {
                return _Definition;
            }
            set
            {
                _Definition = value;
                // Setting the definition also resets IsSubscribable from it; a null definition
                // throws here.
                IsSubscribable = _Definition.CanSubscribe;
            }
        }

        public bool IsDirty
        {
            get
            {
                foreach (DataItem dataItem in _BindableItemCollection)
                {
                    if (dataItem.IsHot)
                        return true;
                }

                return false;
            }
        }


        #region * methods *

        /// <summary>
        /// Operations come first, then subscriptions, then mediators; an exception in one step
        /// skips every later one and is only logged.
        /// </summary>
        public virtual void Initialize()
        {
            try
            {
                InitializeOperations();

                InitializeSubscriptions();

                InitializeMediators();
            }
            catch (Exception e)
            {
                Debug.Assert(false, e.Message);
                Log.Error("Initialize Exception occured", e);
            }
        }

        /// <summary>
        /// Method is used to Register operations to the widget
        /// </summary>
        /// <param name="operation"></param>
        public void RegisterOperation(Common.IOperation operation)
        {
            _OperationCollection.Add(operation);
        }

        /// <summary>
        /// Method is used to get the operation from the name
        /// </summary>
        /// <param name="name"></param>
        /// <returns>IOperation</returns>
        public Common.IOperation GetOperation(string name)
        {
            if (_OperationCollection.Contains(name))
            {
                return _OperationCollection[name];
            }
            else
                return null;
        }

        /// <summary>
        /// Method returns the operation based upon name, if not avaialble it gets from the static operations
        /// </summary>
        /// <param name="name"></param>
        /// <returns>IOperation</returns>
        public Common.IOperation GetOrCreateOperation(string name)
        {
            Common.IOperation operation = null;
            try
            {
                operation = GetOperation(name);
            }
            catch (Exception e)
            {
                Debug.Assert(false, e.Message);
                Log.Error("GetOrCreateOperation Exception occured", e);
            }

            // The operation already registered wins; the shared operationSection is only read on a
            // miss.
            if (operation != null)
                return operation;

            SOLRELIO.Configuration.Section operationSecion = Device.DeviceConfiguration.GetSection("operationSection");

            if (operationSecion != null)
            {
                Common.OperationDefinition operationDefinition = operationSecion.GetElement(name) as Common.OperationDefinition;

                if (operationDefinition != null)
                {
                    // Registration can be skipped silently by the IncludeIf feature check or a
                    // load failure, so the lookup below can still return null.
                    RegisterOperation(operationDefinition);
                }
            }

            try
            {
                operation = GetOperation(name);
            }
            catch (Exception e)
            {
                Debug.Assert(false, e.Message);
                Log.Error("error while getting operation " + name, e);
            }

            return operation;
        }

        /// <summary>
        /// Method is used to register operation based upon definition
        /// </summary>
        /// <param name="operationDefinition"></param>
        public void RegisterOperation(Common.OperationDefinition operationDefinition)
        {
            // An empty IncludeIf means always included; otherwise the device feature set must
            // match.
            if (!string.IsNullOrEmpty(operationDefinition.IncludeIf))
            {
                if (!Device.IsFeatureSetMatch(operationDefinition.IncludeIf))
                {
                    return;
                }
            }

            try
            {
                Type operationType = TypeLoader.LoadType(operationDefinition.Type);

                // A new small container per operation supplies this controller, the definition and
                // the type to the operation's constructor.
                InversionOfControl.CompactContainer container = new InversionOfControl.CompactContainer();
                container.AddComponentInstance("deviceDataConfiguration", typeof(IWidgetController), this);
                container.AddComponent("Operation", typeof(Common.IOperation), operationType);
                container.AddComponentInstance("operationDefinition", typeof(Common.OperationDefinition), operationDefinition);

                Common.IOperation operation = container.Resolve<Common.IOperation>();
                // Name and definition are set after Resolve, so the constructor cannot rely on
                // these properties.
                operation.Name = operationDefinition.Name;
                operation.OperationDefinition = operationDefinition;

                RegisterOperation(operation);
            }
            catch (Exception e)
            {
                Debug.Assert(false, e.Message);
                Log.Error("Error while registering the oprtaiton " + operationDefinition.Name, e);
            }
        }

        /// <summary>
        /// Method is used to register collection of operations based upon definition
        /// </summary>
        /// <param name="operationsDefinition"></param>
        public void RegisterOperations(Common.OperationsDefinition operationsDefinition)
        {
            if (!string.IsNullOrEmpty(operationsDefinition.IncludeIf))
            {
                if (!Device.IsFeatureSetMatch(operationsDefinition.IncludeIf))
                {
                    return;
                }
            }

            foreach (Common.OperationDefinition operationDefinition in operationsDefinition.Children)
            {
                RegisterOperation(operationDefinition);
            }
        }

        /// <summary>
        /// Method is used to initialize static and widget level operations
        /// </summary>
        protected void InitializeOperations()
        {
            if (Definition == null)
            {
                Log.Error("WidgetConfiguration is null ");
                return;
            }
            //initialize widget level operations
            //operations that defines under widget definition under Operations section
            if (Definition.ContainsElement("Operations"))
            {
                Common.OperationsDefinition operationsDefinition = Definition.GetElement("Operations") as Common.OperationsDefinition;

                if (operationsDefinition != null)
                {
                    RegisterOperations(operationsDefinition);
                }
            }
            //initialize operations from section
            if (Definition.IncludeStandardOperations)
            {
                SOLRELIO.Configuration.Section operationSection = Device.DeviceConfiguration.GetSection("operationSection");

                if (operationSection != null)
                {
                    // Apply is the only standard operation, and it is added only if the widget did
                    // not define its own.
                    string[] standardOperations = new string[] { "Apply" };

                    foreach (string operationName in standardOperations)
                    {
                        if (!_OperationCollection.Contains(operationName))
                        {
                            Common.OperationDefinition operationDefintion = operationSection.GetElement(operationName) as Common.OperationDefinition;

                            if (operationDefintion != null)
                            {
                                RegisterOperation(operationDefintion);
                            }
                        }
                    }
                }
            }
        }
        #endregion Operation

        #region Subscription
        /// <summary>
        /// Subscribing an device item in current subscription
        /// </summary>
        /// <param name="itemName"></param>
        public void SubscribeItem(string itemName)
        {
            SubscribeItem(new Item(itemName));
        }

        /// <summary>
        /// Subscribing an device item in the current subscription
        /// </summary>
        /// <param name="item"></param>
        public void SubscribeItem(Item item)
        {
            // Each call makes a new subscription for the single item. It joins _Subscriptions as
            // the configured ones do, so the widget resumes, pauses and disposes it with them.
            IDeviceDataSubscription deviceSubscription =
                Device.CreateSubscription(Guid.NewGuid().ToString(), _SessionID);

            SubscribeItem(item, ref deviceSubscription);
            _Subscriptions.Add(deviceSubscription);
        }

        /// <summary>
        /// Unsubscribing an item from the current subscription
        /// </summary>
        /// <param name="itemName"></param>
        public void UnsubscribeItem(string itemName)
        {
            if (_Subscriptions != null)
            {
                _Subscriptions.Remove(itemName);
            }
        }

        /// <summary>
        /// Initialize the subscriptions
        /// </summary>
        protected void InitializeSubscriptions()
        {
            if (Definition == null)
            {
                Log.Error("WidgetConfiguration is null ");
                return;
            }

            if (!Definition.ContainsElement("subscriptions"))
            {
                return;
            }

            SubscriptionCollctionDefinition collectionDefinition = 
                Definition.GetElement("subscriptions") as SubscriptionCollctionDefinition;

            if (collectionDefinition == null)
            {
                Log.Info(String.Format("Subscription is not defined for {0} widget",Definition.Name));
                //if subscription is not defined for the widget then we will just return that function
                return;
            }

            foreach (SubscriptionDefinition subscriptionDefintion in collectionDefinition.Children)
            {
                if (subscriptionDefintion == null)
                    continue;

                CreateSubscription(subscriptionDefintion);
            }
        }

        /// <summary>
        /// Method creates the subscription based upon the subscription definition
        /// </summary>
        /// <param name="subscriptionDefintion"></param>
        /// <returns></returns>
        public IDeviceDataSubscription CreateSubscription(SubscriptionDefinition subscriptionDefintion)
        {
            // Interval, update-once and priority are set after the items are added; the
            // subscription only joins _Subscriptions at the end, so a throw while adding items
            // leaves it unregistered.
            IDeviceDataSubscription deviceSubscription =
              Device.CreateSubscription(Guid.NewGuid().ToString(), _SessionID);

            foreach (SubscribeItemDefination itemDefintion in subscriptionDefintion.Children)
            {
                if (itemDefintion == null)
                    continue;

                Item item = new Item(itemDefintion.Name);

                SubscribeItem(item, ref deviceSubscription);
            }            
            
            deviceSubscription.PublishingInterval = subscriptionDefintion.PublishingInterval;
            deviceSubscription.isUpdateOnce = subscriptionDefintion.UpdateOnce;
            deviceSubscription.Priority = subscriptionDefintion.Priority;
            _Subscriptions.Add(deviceSubscription);

            return deviceSubscription;
        }

        protected void SubscribeItem(Item item, ref IDeviceDataSubscription subscription)
        {
            // A duplicate name is skipped, which also ends recursion when two items list each
            // other as related items.
            if (subscription.ContainsItem(item.Name))
                return;

            Common.VariableDefinition itemVariable = Device.GetVariableDefinition(item.Name);
            if (itemVariable == null)
                return; //EDP item is not configured

            // Fixed-unit variables are never subscribed.
            if (itemVariable is Common.FixedUnitVariableDefinition)
                return;

            // Items whose source is Screen or Application belong to the screen, not the device, so
            // they are never subscribed.
            if (itemVariable.Source == "Screen" || itemVariable.Source == "Application")
                return;   //Fdi params will not be part of any subscription

            subscription.AddItem(item);

            // Member items are only subscribed when the bindable item already exists, so data
            // items must be created before subscriptions are built to have their members included.
            DataItem bindableItem = GetItem(item.Name);

            if (bindableItem != null)
            {
                //subscription for member prameters
                foreach (Item member in bindableItem.GetRelatedDataItems())
                {
                    SubscribeItem(member, ref subscription);
                }
            }
        }
        
        #endregion Subscription
        #region Mediator

        /// <summary>
        /// Property is used to get / set the list of mediators
        /// </summary>
        public MediatorCollection MediatorCollection { get; set; }

        /// <summary>
        /// Method is used to register the mediator
        /// </summary>
        /// <param name="mediator"></param>
        public virtual void RegisterMediator(IWidgetMediator mediator)
        {
            // Mediator names are unique; a second one with the same name is ignored.
            if (!MediatorCollection.Contains(mediator.Name))
                MediatorCollection.Add(mediator);
        }

        /// <summary>
        /// Method is used to register the mediator
        /// </summary>
        /// <param name="mediatorDefinition"></param>
        public IWidgetMediator RegisterMediator(WidgetMediatorDefinition mediatorDefinition)
        {
            if (!string.IsNullOrEmpty(mediatorDefinition.IncludeIf))
            {
                if (!Device.IsFeatureSetMatch(mediatorDefinition.IncludeIf))
                {
                    return null;
                }
            }

            // A type that cannot be loaded is logged and null is returned; nothing is registered.
            Type mediatorType = TypeLoader.LoadType(mediatorDefinition.Type);

            if (mediatorType == null)
            {
                Log.Error("Unable to load the type " + mediatorDefinition.Type + " part of mediator element " + mediatorDefinition.Name);
                return null;
            }

            InversionOfControl.CompactContainer container = new InversionOfControl.CompactContainer();

            container.AddComponentInstance("name", mediatorDefinition.Name);

            container.AddComponentInstance("dataConfiguration", typeof(IWidgetController), this);
            // The container supplies the mediator's name, this controller and the widget
            // definition to its constructor.
            container.AddComponentInstance("WidgetDefinition", typeof(Common.WidgetDefinition), Definition);
            container.AddComponent("mediator", typeof(IWidgetMediator), mediatorType);

            IWidgetMediator widgetMediator = container.Resolve<IWidgetMediator>();

            widgetMediator.Device = Device;
            // Device is set before Initialize so the mediator can use it there.
            widgetMediator.Initialize();

            // If a mediator with this name is already registered, the new instance is initialized
            // but thrown away, and this method still returns it.
            RegisterMediator(widgetMediator);

            return widgetMediator;
        }

        /// <summary>
        /// Method is used to register all the mediators defintions
        /// </summary>
        /// <param name="mediatorsDefinition"></param>
        public void RegisterMediators(Common.WidgetMediatorsDefinition mediatorsDefinition)
        {
            if (!string.IsNullOrEmpty(mediatorsDefinition.IncludeIf))
            {
                if (!Device.IsFeatureSetMatch(mediatorsDefinition.IncludeIf))
                {
                    return;
                }
            }

            foreach (Common.WidgetMediatorDefinition subscribtionDefintion in mediatorsDefinition.Children)
            {
                RegisterMediator(subscribtionDefintion);
            }
        }

        /// <summary>
        /// Method is used to initialize all the mediators registered part of widget definition
        /// </summary>
        protected void InitializeMediators()
        {
            if (Definition == null)
            {
                Log.Error("WidgetConfiguration is null ");
                return;
            }
            if (!Definition.ContainsElement("Mediators"))
            {
                return;
            }

            Common.WidgetMediatorsDefinition mediatorsDefinition = 
                    Definition.GetElement("Mediators") as Common.WidgetMediatorsDefinition;

            // An element named Mediators that is not a WidgetMediatorsDefinition gives null here,
            // and RegisterMediators then throws, which Initialize catches and logs.
            RegisterMediators(mediatorsDefinition);
        }
    #endregion Mediator   
    #region Menu

        /// <summary>
        /// Method is used to process the menu definition
        /// </summary>
        /// <param name="menuDefinition"></param>
        public void ProcessMenu(Common.MenuItemDefinition menuDefinition)
        {
            if (Device != null)
            {
                Device.LaunchUseCase(menuDefinition);
            }
        }
    #endregion Menu

        #region Layout Methods 

        /// <summary>
        /// Method is used to hide the layout control
        /// </summary>
        /// <param name="LayoutName"></param>
        public void HideLayout(string LayoutName)
        {
            IControl layout = GetControl(LayoutName);

            if (layout != null)
            {
                HideControl(layout);

                foreach (ElementDefinition elementDefintion in layout.Definition.Children)
                {
                    DataItem dataItem = GetItem(elementDefintion.Name);

                    if (dataItem != null)
                    {
                        // Hiding a layout drops pending edits of its direct children and shows the
                        // device value again, so hidden fields are never written; nested children
                        // are not visited.
                        dataItem.IsHot = false;

                        // Items that have never been read keep their user value but are no longer
                        // hot.
                        if (dataItem.DeviceValue != null)
                        {
                            dataItem.Value = dataItem.DeviceValue;
                        }
                    }

                }
            }
        }

        public void HideLayouts(params string[] toHideLayoutList)
        {
            Guard.ArgumentNotNull(toHideLayoutList, "toHideLayoutList");

            foreach (string layoutName in toHideLayoutList)
            {
                HideLayout(layoutName);
            }
        }

        /// <summary>
        /// Method is used to show the layout control
        /// </summary>
        /// <param name="LayoutName"></param>
        public void ShowLayout(string LayoutName)
        {
            IControl layout = GetControl(LayoutName);

            if (layout != null)
            {
                ShowControl(layout);
            }
        }

        public void ShowLayouts(params string[] toShowLayoutList)
        {
            Guard.ArgumentNotNull(toShowLayoutList, "toShowLayoutList");

            foreach (string layoutName in toShowLayoutList)
            {
                ShowLayout(layoutName);
            }
        }

        public void EnableLayout(string LayoutName)
        {
            IControl control = GetControl(LayoutName);

            if (control != null)
            {
                EnableControl(control);
            }
        }

        public void EnableLayouts(params string[] toEnableLayoutList)
        {
            Guard.ArgumentNotNull(toEnableLayoutList, "toEnableLayoutList");

            foreach (string layoutName in toEnableLayoutList)
            {
                EnableLayout(layoutName);
            }
        }

        public void DisableLayout(string LayoutName)
        {
            IControl control = GetControl(LayoutName);

            if (control != null)
            {
                DisableControl(control);
            }
        }

        public void DisableLayouts(params string[] toDisableLayoutList)
        {
            Guard.ArgumentNotNull(toDisableLayoutList, "toDisableLayoutList");

            foreach (string layoutName in toDisableLayoutList)
            {
                DisableLayout(layoutName);
            }
        }

        #endregion Layout Methods

        #region Event Methods

        /// <summary>
        /// Method is used to undo the edited values
        /// </summary>
        public void UndoEdits()
        {
            // The hot flag is cleared before the async read is sent, so the returned values, which
            // use the overwriting update, replace the edits.
            ItemValueCollection edits = GetHotItems();
            ItemCollection toRefresh = new ItemCollection();
            foreach (ItemValue itemValue in edits)
            {
                toRefresh.Add(new Item(itemValue.Name));
                ClearHotItem(itemValue.Name);
            }
            RefreshAsync(toRefresh);
        }

        /// <summary>
        /// Method is used to notify the dataItem is added to the bindable collection
        /// </summary>
        /// <param name="dataItem"></param>
        private void OnDataItemAdded(DataItem dataItem)
        {
            OnDataItemAdded(new DataItemEventArgs(dataItem));
        }


        /// <summary>
        /// Method is used to notify the dataItem is added to the bindable collection
        /// </summary>
        /// <param name="eventArgs"></param>
        private void OnDataItemAdded(DataItemEventArgs eventArgs)
        {
            if (MediatorCollection == null)
                return;
            foreach (IWidgetMediator widgetMediator in MediatorCollection)
            {
                if (widgetMediator == null)
                    continue;

                widgetMediator.DataItemAdded(this, eventArgs);
            }
        }

        /// <summary>
        /// Method is used to notify the dataItem is removed from the bindable collection
        /// </summary>
        /// <param name="dataItem"></param>
        private void OnDataItemRemoved(DataItem dataItem)
        {
            OnDataItemRemoved(new DataItemEventArgs(dataItem));
        }

        /// <summary>
        /// Method is used to notify the dataItem is removed the bindable collection
        /// </summary>
        /// <param name="eventArgs"></param>
        private void OnDataItemRemoved(DataItemEventArgs eventArgs)
        {
            if (MediatorCollection == null)
                return;
            foreach (IWidgetMediator widgetMediator in MediatorCollection)
            {
                if (widgetMediator == null)
                    continue;

                widgetMediator.DataItemRemoved(this, eventArgs);
            }
        }

        /// <summary>
        /// Method is used to notify the dataitem visibility is set to false
        /// </summary>
        /// <param name="dataItem"></param>
        private void OnDataItemHidden(DataItem dataItem)
        {
            OnDataItemHidden(new DataItemEventArgs(dataItem));
        }

        /// <summary>
        /// Method is used to notify the dataitem visibility is set to false
        /// </summary>
        /// <param name="eventArgs"></param>
        private void OnDataItemHidden(DataItemEventArgs eventArgs)
        {
            if (MediatorCollection == null)
                return;
            foreach (IWidgetMediator widgetMediator in MediatorCollection)
            {
                if (widgetMediator == null)
                    continue;

                widgetMediator.DataItemHidden(this, eventArgs);
            }
        }

        /// <summary>
        /// Method is used to notify the dataitem visibility is set to true
        /// </summary>
        /// <param name="dataItem"></param>
        private void OnDataItemVisible(DataItem dataItem)
        {
            OnDataItemVisible(new DataItemEventArgs(dataItem));
        }

        /// <summary>
        /// Method is used to notify the dataitem visibility is set to true
        /// </summary>
        /// <param name="eventArgs"></param>
        private void OnDataItemVisible(DataItemEventArgs eventArgs)
        {
            if (MediatorCollection == null)
                return;
            foreach (IWidgetMediator widgetMediator in MediatorCollection)
            {
                if (widgetMediator == null)
                    continue;

                widgetMediator.DataItemVisible(this, eventArgs);
            }
        }

        /// <summary>
        /// Method is used to notify the dataitem DeviceValue change
        /// </summary>
        /// <param name="dataItem"></param>
        protected void OnDeviceValueChanged(DataItem dataItem)
        {
            OnDeviceValueChanged(new DataItemEventArgs(dataItem));
        }

        /// <summary>
        /// Method is used to notify the dataitem DeviceValue change
        /// </summary>
        /// <param name="eventArgs"></param>
        protected void OnDeviceValueChanged(DataItemEventArgs eventArgs)
        {
            if (MediatorCollection == null)
                return;
            foreach (IWidgetMediator widgetMediator in MediatorCollection)
            {
                if (widgetMediator == null)
                    continue;

                widgetMediator.DeviceValueChanged(this, eventArgs);
            }
        }

        /// <summary>
        /// Method is used to notify the dataitem is enabled
        /// </summary>
        /// <param name="dataItem"></param>
        private void OnDataItemEnabled(DataItem dataItem)
        {
            OnDataItemEnabled(new DataItemEventArgs(dataItem));
        }

        /// <summary>
        /// Method is used to notify the dataitem is enabled
        /// </summary>
        /// <param name="eventArgs"></param>
        private void OnDataItemEnabled(DataItemEventArgs eventArgs)
        {
            if (MediatorCollection == null)
                return;
            foreach (IWidgetMediator widgetMediator in MediatorCollection)
            {
                if (widgetMediator == null)
                    continue;

                widgetMediator.DataItemEnabled(this, eventArgs);
            }
        }

        /// <summary>
        /// Method is used to notify the dataitem is disabled
        /// </summary>
        /// <param name="dataItem"></param>
        private void OnDataItemDisabled(DataItem dataItem)
        {
            OnDataItemDisabled(new DataItemEventArgs(dataItem));
        }

        /// <summary>
        /// Method is used to notify the dataitem is disabled
        /// </summary>
        /// <param name="eventArgs"></param>
        private void OnDataItemDisabled(DataItemEventArgs eventArgs)
        {
            if (MediatorCollection == null)
                return;
            foreach (IWidgetMediator widgetMediator in MediatorCollection)
            {
                if (widgetMediator == null)
                    continue;

                widgetMediator.DataItemDisabled(this, eventArgs);
            }
        }

        /// <summary>
        /// Method is used to notify the client components before the data is being read from the
        /// device. The notification is done part of Mediators registered to the widget
        /// </summary>
        /// <param name="itemsToRead"></param>
        public void OnBeforeRead(ItemCollection itemsToRead)
        {
            if (MediatorCollection == null)
                return;
            foreach (IWidgetMediator widgetMediator in MediatorCollection)
            {
                if (widgetMediator == null)
                    continue;

                widgetMediator.BeforeReadItems(itemsToRead);
            }
        }

        /// <summary>
        /// Method is used to notify the client components after the data is being read from the
        /// device. The notification is done part of Widget itself and all the mediators registers to 
        /// the widget will get the notification
        /// </summary>
        public void OnAfterRead(ReadResponse response)
        {
            OnAfterRead(new ResultValueItemsEventArgs(response));
        }
        /// <summary>
        /// Method is used to notify listeners before the data is being written 
        /// to the device
        /// </summary>
        /// <param name="itemsToWriteCollection"></param>
        public void OnBeforeWrite(ItemValueCollection itemsToWriteCollection)
        {
            OnBeforeWrite(new WriteItemsEventArgs(itemsToWriteCollection));
        }

        /// <summary>
        /// Method is used to notify listeners after the data is being written
        /// to the device
        /// </summary>
        /// <param name="statusCode"></param>
        /// <param name="itemsToWrite"></param>
        /// <param name="itemResultCollection"></param>
        /// <param name="diagnosticInfoCollection"></param>
        public void OnAfterWrite(StatusCode statusCode, ItemValueCollection itemsToWrite, 
                                ItemResultCollection itemResultCollection, 
                                DiagnosticInfoCollection diagnosticInfoCollection)
        {
            OnAfterWrite(new ResultItemsEventArgs(statusCode, itemResultCollection, diagnosticInfoCollection));
        }

        /// <summary>
        /// Method is used to notify the after the Subscription notification is received from
        /// the device
        /// </summary>
        /// <param name="response"></param>
        public void OnSubscribe(ReadResponse response)
        {
            OnSubscribe(new SubscriptionEvent(response, Device));
        }

        /// <summary>
        /// Method is used to notify after the device item is refreshed
        /// </summary>
        /// <param name="eventArgs"></param>
        private void OnAfterRead(ResultValueItemsEventArgs eventArgs)
        {
            if (MediatorCollection == null)
                return;
            foreach (IWidgetMediator widgetMediator in MediatorCollection)
            {
                if (widgetMediator == null)
                    continue;

                widgetMediator.AfterReadItems(this, eventArgs);
            }
        }
        
        private void OnBeforeWrite(WriteItemsEventArgs eventArgs)
        {
            if (MediatorCollection == null)
                return;
            foreach (IWidgetMediator widgetMediator in MediatorCollection)
            {
                if (widgetMediator == null)
                    continue;

                widgetMediator.BeforeWriteItems(this, eventArgs);
            }
        }

        private void OnAfterWrite(ResultItemsEventArgs eventArgs)
        {
            if (MediatorCollection == null)
                return;
            foreach (IWidgetMediator widgetMediator in MediatorCollection)
            {
                if (widgetMediator == null)
                    continue;

                widgetMediator.AfterWriteItems(this, eventArgs);
            }
        }

        public virtual void OnSubscribe(SubscriptionEvent eventArgs)
        {
            if (MediatorCollection == null)
                return;

            // The mediators are copied to a list first, so a mediator that registers or removes
            // mediators inside AfterSubscribe does not break the enumeration.
            foreach (IWidgetMediator widgetMediator in MediatorCollection.ToList())
            {
                if (widgetMediator == null)
                    continue;

                widgetMediator.AfterSubscribe(this, eventArgs);
            }
   
        }

        public void GroupRefreshSync(ItemCollection collection)
        {
            // An empty collection skips the read, so no before- or after-read notifications go
            // out.
            if (collection.Count > 0)
            {
                RefreshSync(collection);
            }
        }

        #endregion Event Methods

        #region SetHotItem Methods
        /// <summary>
        /// Method is used to set the IsHot property identifier for dataitem
        /// </summary>
        /// <param name="itemName"></param>
        public void SetHotItem(string itemName)
        {
            try
            {
                DataItem dataItem = GetItem(itemName);
                if (dataItem != null)
                {
                    dataItem.IsHot = true;
                }
            }
            catch (Exception e)
            {
                Debug.Assert(false, e.Message);
                Debug.Assert(false);
                Log.Error("SetHotItem Exception occured", e);
            }
        }

        public void SetHotItem(Item item)
        {
            SetHotItem(item.Name);
        }

        public void SetHotItems(ItemCollection itemCollection)
        {
            foreach (Item item in itemCollection)
            {
                SetHotItem(item);
            }
        }

        public void ClearHotItem(string itemName)
        {
            try
            {
                DataItem dataItem = GetItem(itemName);
                if (dataItem != null)
                {
                    dataItem.IsHot = false;
                }
            }
            catch (Exception e)
            {
                Debug.Assert(false, e.Message);
                Log.Error("error ", e);
            }
        }

        public void ClearHotItem(Item item)
        {
            ClearHotItem(item.Name);
        }

        public void ClearHotItems(ItemCollection itemCollection)
        {
            foreach (Item item in itemCollection)
            {
                ClearHotItem(item);
            }
        }

        public void ClearAllHotItems()
        {
            foreach (DataItem dataItem in _BindableItemCollection)
            {
                //revert the changes to Underlying Device Values for the incomplete user transactions
                if ((!dataItem.IsInvalidData) && dataItem.IsHot)
                {
                    dataItem.IsHot = false;
                }
            }
        }

        public void ClearInvalidHotItems()
        {
            foreach (DataItem dataItem in _BindableItemCollection)
            {
                //revert the changes to Underlying Device Values for the incomplete user transactions
                if (dataItem.IsInvalidData)
                {
                    // The validation error is cleared with the flag, so the item does not stay
                    // marked invalid once the edit is dropped.
                    dataItem.IsHot = false;
                    dataItem.ValidationError = null;
                }
            }
        }


        public bool IsHot
        {
            get
            {
                foreach (DataItem dataItem in _BindableItemCollection)
                {
                    if (dataItem.IsHot)
                        return true;
                }

                return false;
            }

        }

        public void ClearHotItemsBySource(string source)
        {
            foreach (DataItem dataItem in _BindableItemCollection)
            {
                //revert the changes to Underlying Device Values for the incomplete user transactions                
                if (!dataItem.IsInvalidData)
                {
                    // Any source other than Screen counts as device.
                    if (source == "Screen")
                    {
                        if ((!dataItem.IsDeviceItem) && dataItem.IsHot)
                        {
                            dataItem.IsHot = false;
                        }
                    }
                    else
                    {
                        if (dataItem.IsHot && dataItem.IsDeviceItem)
                        {
                            dataItem.IsHot = false;
                        }
                    }
                }

            }

        }

        /// <summary>
        /// Only good results clear the flag; other statuses leave the item hot.
        /// </summary>
        public void ClearHotItem(ItemResult itemResult)
        {
            if (StatusCode.IsGood(itemResult.StatusCode))
                ClearHotItem(itemResult.Name);
        }

        public void ClearHotItems(ItemResultCollection itemResultCollection)
        {
            foreach (ItemResult itemResult in itemResultCollection)
            {
                ClearHotItem(itemResult);
            }
        }

        /// <summary>
        /// Method is used to clear the highlight status against the dataitem name
        /// </summary>
        /// <param name="itemName"></param>
        public void ClearItemHighlight(string itemName)
        {
            DataItem dataItem = GetItem(itemName);
            if (dataItem != null)
            {
                dataItem.IsHighlight = false;
            }
        }

        /// <summary>
        /// Method is used to clear the highlight status against the dataitem
        /// </summary>
        /// <param name="item"></param>
        public void ClearItemHighlight(Item item)
        {
            ClearItemHighlight(item.Name);
        }

        /// <summary>
        /// Method is used to clear the highlight status for group items
        /// </summary>
        /// <param name="itemCollection"></param>
        public void ClearItemsHighlight(ItemCollection itemCollection)
        {
            foreach (Item item in itemCollection)
            {
                ClearItemHighlight(item);
            }
        }

        /// <summary>
        /// Method is used to clear the highlight status for all the dataitem
        /// which are part of current widgets bindable collection
        /// </summary>
        public void ClearAllItemsHighlightColor()
        {
            foreach (DataItem dataItem in _BindableItemCollection)
            {
                dataItem.IsHighlight = false;
            }
        }

        #endregion SetHotItem Methods

        #region GetItemsToReadCollection Methods

        /// <summary>
        /// Method is used to get the only non subscription device items
        /// </summary>
        /// <returns>ItemCollection</returns>
        public ItemCollection GetDeviceItemToReadCollection()
        {
            ItemCollection deviceItems = new ItemCollection();
            //Get the recent values from the device of all device item excluding subscription items
            bool isIncludedInSubscription;
            // Only device items not already in a subscription are read, so subscribed values are
            // not fetched twice.
            foreach (DataItem dataItem in _BindableItemCollection)
            {
                isIncludedInSubscription = IsIncludedInSubscription(dataItem.Name); 
                if (dataItem.IsDeviceItem && !isIncludedInSubscription)
                {
                    deviceItems.Add(dataItem.GetItemToRead());
                }
            }

            return deviceItems;
        }
        /// <summary>
        /// Returns true as soon as any non-null subscription has the name; false when there are no
        /// subscriptions.
        /// </summary>
        private  bool IsIncludedInSubscription(string itemName)
        {
            bool isExist = false;
            foreach (IDeviceDataSubscription subscription in _Subscriptions)
            {
                if (subscription != null)
                {
                    isExist = subscription.ContainsItem(itemName);
                    if (isExist)
                    {
                        break;
                    }
                }
            }
            return isExist;
        }

        /// <summary>
        /// Method is used to get the collection of device items to be read
        /// </summary>
        /// <returns></returns>
        public ItemCollection GetItemsToReadCollection()
        {
            return GetDeviceItemToReadCollection();
        }

        /// <summary>
        /// Method is used to get the collection of device items to be read
        /// </summary>
        /// <returns></returns>
        public ItemCollection GetItemsToSubscribeCollection()
        {
            return GetDeviceItemToReadCollection();
        }

        #endregion GetItemsToReadCollection Methods

        #region Canbe Methods

        public bool CanSubscribe()
        {
            return IsSubscribable;
        }

        #endregion Canbe Methods



        #region UpdateItems Methods

        /// <summary>
        /// Method is used to update the itemvalue to BindableDataItem
        /// </summary>
        /// <param name="valueResult"></param>
        /// <param name="diagnosticInfo"></param>
        private void UpdateItemValueInternal(ItemValueResult valueResult, DiagnosticInfo diagnosticInfo)
        {
            DataItem dataItem = GetItem(valueResult.Name);
            //if any dependency is there for the refreshed item, they needs to be update first
            //so dependent on this item will get updated in their respective value change events
            if (RelatedItemToBindableItemMap.ContainsKey(valueResult.Name))
            {
                // This map is only filled by ResumeSubscription; before the first subscribe no
                // related items are updated here.
                foreach(DataItem relatedBindableItem in RelatedItemToBindableItemMap[valueResult.Name])
                {
                    relatedBindableItem.UpdateRelatedItem(valueResult);
                }
            }

            if (dataItem != null)
            {
                dataItem.SetDeviceValue(valueResult);
            }
        }

        private void UpdateItemValueIfNotChangedInternal(ItemValueResult valueResult, DiagnosticInfo diagnosticInfo)
        {
            // Values the user has edited and not yet written (hot) are kept as they are, so live
            // updates never overwrite pending input.
            if (!IsItemHot(valueResult.Name))
            {
                UpdateItemValueInternal(valueResult, diagnosticInfo);
            }
        }

        private void UpdateItemsValueInternal(ItemValueResultCollection valueResultCollection, DiagnosticInfoCollection diagnosticInfoCollection)
        {
            foreach (ItemValueResult itemValue in valueResultCollection)
            {
                UpdateItemValueInternal(itemValue, null);
            }
        }

        private void UpdateItemsValueIfNotChangedInternal(ItemValueResultCollection valueResultCollection, DiagnosticInfoCollection diagnosticInfoCollection)
        {
            //enumerating as list because the list can be modified while enumerating and leads to eception
            foreach (ItemValueResult itemValue in valueResultCollection.ToList())
            {
                //ignore if the value is modified or part of hot items
                //because user changed value should not be replaced here

                UpdateItemValueIfNotChangedInternal(itemValue, null);

            }
        }

        /// <summary>
        /// Method is used to update the value of the item
        /// </summary>
        /// <param name="valueResult"></param>
        /// <param name="diagnosticInfo"></param>
        public void UpdateItemValue(ItemValueResult valueResult, DiagnosticInfo diagnosticInfo)
        {
            UpdateItemValueInternal(valueResult, diagnosticInfo);
        }

        /// <summary>
        /// Method is used to update the collection of values
        /// </summary>
        /// <param name="valueResultCollection"></param>
        /// <param name="diagnosticInfoCollection"></param>
        public virtual void UpdateItemsValue(ItemValueResultCollection valueResultCollection, DiagnosticInfoCollection diagnosticInfoCollection)
        {
            UpdateItemsValueInternal(valueResultCollection, diagnosticInfoCollection);
        }

        /// <summary>
        /// Method is used to update the value of the item
        /// </summary>
        /// <param name="valueResult"></param>
        /// <param name="diagnosticInfo"></param>
        public void UpdateItemValueIfNotChanged(ItemValueResult valueResult, DiagnosticInfo diagnosticInfo)
        {
            UpdateItemValueIfNotChangedInternal(valueResult, diagnosticInfo);
        }

        /// <summary>
        /// Method is used to update the collection of values
        /// </summary>
        /// <param name="valueResultCollection"></param>
        /// <param name="diagnosticInfoCollection"></param>
        public void UpdateItemsValueIfNotChanged(ItemValueResultCollection valueResultCollection, DiagnosticInfoCollection diagnosticInfoCollection)
        {
            UpdateItemsValueIfNotChangedInternal(valueResultCollection, diagnosticInfoCollection);
        }

        #endregion UpdateItems Methods

        #region UpdateItemsWriteResult Methods

        /// <summary>
        /// Method is used to update the write result for Non-OPC parameters
        /// </summary>
        /// <param name="itemResult"></param>
        /// <param name="diagnosticInfo"></param>
        public void UpdateItemWriteResultInternal(ItemResult itemResult, DiagnosticInfo diagnosticInfo)
        {
            // Only a good result ends the edit; on failure the item stays hot with the user's
            // value so it can be retried or undone.
            if (StatusCode.IsGood(itemResult.StatusCode))
            {
                DataItem dataItem = GetItem(itemResult.Name);

                if (dataItem == null)
                {
                    return;
                }

                ClearHotItem(itemResult);

                if (dataItem != null)
                {
                    //update fdi para DeviceValue with current UserValue
                    dataItem.SetDeviceValue
                                    ( new ItemValueResult 
                                        { 
                                            Name = itemResult.Name, 
                                            Value = dataItem.UserValue
                                        }
                                    );
                }
            }
        }

        /// <summary>
        /// Method is used to update the itemresult collection to dataitem
        /// </summary>
        /// <param name="itemResultCollection"></param>
        /// <param name="diagnosticInfoCollection"></param>
        public void UpdateItemsWriteResultInternal(ItemResultCollection itemResultCollection, DiagnosticInfoCollection diagnosticInfoCollection)
        {
            foreach (ItemResult itemResult in itemResultCollection)
            {
                UpdateItemWriteResultInternal(itemResult, null);
            }
        }

        /// <summary>
        /// Method is used to update the write result for Non-OPC parameters
        /// </summary>
        /// <param name="itemResult"></param>
        /// <param name="diagnosticInfo"></param>
        public void UpdateItemWriteResult(ItemResult itemResult, DiagnosticInfo diagnosticInfo)
        {
            UpdateItemWriteResultInternal(itemResult, diagnosticInfo);
        }

        /// <summary>
        /// Method is used to update the collection of write results for Non-OPC parameters
        /// </summary>
        /// <param name="itemResultCollection"></param>
        /// <param name="diagnosticInfoCollection"></param>
        public void UpdateItemsWriteResult(ItemResultCollection itemResultCollection, DiagnosticInfoCollection diagnosticInfoCollection)
        {
            UpdateItemsWriteResultInternal(itemResultCollection, diagnosticInfoCollection);
        }
        #endregion UpdateItemsWriteResult Methods

        #region GetItemValue or ValueCollection methods

        /// <summary>
        /// Method is used to get the hot items from the current bindable collection
        /// </summary>
        /// <returns></returns>
        public ItemValueCollection GetHotItems()
        {
            ItemValueCollection itemCollection = new ItemValueCollection();

            foreach (DataItem dataItem in _BindableItemCollection)
            {
                //get only hot values from device values
                if (dataItem.IsHot && dataItem.IsDeviceItem && !dataItem.IsInvalidData)
                {
                    itemCollection.Add(GetItemValue(dataItem));
                }
                else if (dataItem.IsHot && dataItem.Definition.Source == "Screen")
                {
                    if (!dataItem.IsInvalidData)
                    {                        
                        itemCollection.Add(GetItemValue(dataItem));
                    }
                }
            }

            return itemCollection;
        }

        /// <summary>
        /// Method is used to get if any hot item is available or not
        /// </summary>       
        public bool IsInValidHotItemsExist()
        {
            bool isInValidItemExists = false;

            foreach (DataItem dataItem in _BindableItemCollection)
            {
                //get only hot values from device values
                if (dataItem.IsHot && dataItem.IsInvalidData)
                {
                    isInValidItemExists= true;
                    break;

                }
            }

            return isInValidItemExists;
        }

        /// <summary>
        /// Method is used to get the hot items from the current bindable collection based on source (Device/Screen).
        /// </summary>
        /// <returns></returns>
        public ItemValueCollection GetHotItemsBySource(string source)
        {
            ItemValueCollection itemCollection = new ItemValueCollection();
            foreach (DataItem dataItem in _BindableItemCollection)
            {
                // Any source other than Screen is treated as device.
                if (source == "Screen")
                {
                    //get only hot values from device values
                    if ((!dataItem.IsDeviceItem) && dataItem.IsHot)
                    {
                        itemCollection.Add(GetItemValue(dataItem));
                    }
                }
                else
                {
                    //get only hot values from device values
                    if (dataItem.IsHot && dataItem.IsDeviceItem)
                    {
                        itemCollection.Add(GetItemValue(dataItem));
                    }
                }
            }

            return itemCollection;
        }


        /// <summary>
        /// Method is used to create an ItemValue by giving the dataItem
        /// </summary>
        /// <param name="dataItem"></param>
        /// <returns></returns>
        public ItemValue GetItemValue(DataItem dataItem)
        {
            return dataItem.GetWritableValue();
        }

        /// <summary>
        /// Method is used to get an ItemValue using the itemName
        /// </summary>
        /// <param name="itemName"></param>
        /// <returns></returns>
        public ItemValue GetItemValue(string itemName)
        {
            DataItem dataItem = GetItem(itemName);

            if (dataItem != null)
            {
                return GetItemValue(dataItem);
            }
            else
                return null;
        }

        /// <summary>
        /// Method is used to get an ItemValue using the item
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public ItemValue GetItemValue(Item item)
        {
            return GetItemValue(item.Name);
        }

        public ItemValueCollection GetAllItemValueCollection()
        {
            ItemValueCollection itemCollection = new ItemValueCollection();
            foreach (DataItem dataItem in _BindableItemCollection)
            {
                itemCollection.Add(GetItemValue(dataItem));
            }

            return itemCollection;
        }
    #endregion GetItemValue or ValueCollection methods

        #region BindableItemCollection and DataItem Methods

        /// <summary>
        /// Property returns the collection of bindable data items
        /// </summary>
        public DataItemCollection BindableItemCollection
        {
            get
            {
                return _BindableItemCollection;
            }
        }

        /// <summary>
        /// Method is used to check whether the item is Hot or not
        /// </summary>
        /// <param name="itemName"></param>
        /// <returns></returns>
        public bool IsItemHot(string itemName)
        {
            DataItem item = GetItem(itemName);

            if (item != null)
            {
                return item.IsHot;
            }
            else
                return false;
        }

        /// <summary>
        /// Method returns the dataitem of bindable data item collection
        /// </summary>
        /// <param name="itemName"></param>
        /// <returns></returns>
        public DataItem GetItem(string itemName)
        {
            if (_BindableItemCollection != null)
            {
                // GetItem returns null for unknown names and never throws on a missing key.
                return _BindableItemCollection.Contains(itemName) ?
                        _BindableItemCollection[itemName] as DataItem : null;
            }
            else
            {
                return null;
            }

        }

        public void ShowItem(string itemName)
        {
            DataItem dataItem = GetItem(itemName);
            if (dataItem != null)
            {
                ShowItem(dataItem);
            }
        }

        public void ShowItems(params string[] toShowItemList)
        {
            Guard.ArgumentNotNull(toShowItemList, "toShowItemList");

            foreach (string itemName in toShowItemList)
            {
                ShowItem(itemName);

            }
        }

        public void ShowItem(DataItem dataItem)
        {
            if (dataItem != null)
            {
                dataItem.Visible = true;
            }
        }

        public void HideItem(string itemName)
        {
            DataItem dataItem = GetItem(itemName);
            if (dataItem != null)
            {
                HideItem(dataItem);
            }
        }
        
        public void HideItems(params string[] toHideItemList)
        {
            Guard.ArgumentNotNull(toHideItemList, "toHideItemList");

        
            foreach (string itemName in toHideItemList)
            {
                HideItem(itemName);
            }
        }


        public void HideItem(DataItem dataItem)
        {
            if (dataItem != null)
            {
                dataItem.Visible = false;
            }
        }
        public void EnableItem(string itemName)
        {
            DataItem dataItem = GetItem(itemName);
            if (dataItem != null)
            {
                EnableItem(dataItem);
            }
        }

        public void EnableItem(DataItem dataItem)
        {
            if (dataItem != null)
            {
                dataItem.Enabled = true;
            }
        }
        public void EnableItems(params string[] toEnableItemList)
        {
            Guard.ArgumentNotNull(toEnableItemList, "toEnableItemList");

            
            foreach (string  itemName in toEnableItemList)
            {
                EnableItem(itemName);
            }
        }
        public void DisableItem(string itemName)
        {
            DataItem dataItem = GetItem(itemName);
            if (dataItem != null)
            {
                DisableItem(dataItem);
            }
        }

        public void DisableItem(DataItem dataItem)
        {
            if (dataItem != null)
            {
                dataItem.Enabled = false;
            }
        }
        public void DisableItems(params string[] toDisableItemList)
        {
            Guard.ArgumentNotNull(toDisableItemList, "toDisableItemList");

           
            foreach (string itemName in toDisableItemList)
            {
                DisableItem(itemName);
            }
        }

        public void EnableControl(IControl control)
        {
            if (control != null)
            {
                control.Enabled = true;
            }
        }

        public void DisableControl(IControl control)
        {
            if (control != null)
            {
                control.Enabled = false;
            }
        }

        public void ShowControl(IControl control)
        {
            if (control != null)
            {
                control.Visible = true;
            }
        }

        public void HideControl(IControl control)
        {
            if (control != null)
            {
                control.Visible = false;
            }
        }
    #endregion BindableItemCollection and DataItem Methods


        #region Group Methods

        public IControl GetGroup(string groupName)
        {
            return GetControl(groupName);
        }

        public void HideGroup(string groupName)
        {
            IControl group = GetControl(groupName);

            if (group != null)
            {
                HideControl(group);
            }
        }

        public void HideGroups(params string[] toHideGroupList)
        {
            Guard.ArgumentNotNull(toHideGroupList, "toHideGroupList");

         
            foreach (string groupName in toHideGroupList)
            {
                HideGroup(groupName);
            }
        }

        public void ShowGroup(string groupName)
        {
            IControl group = GetControl(groupName);

            if (group != null)
            {
                ShowControl(group);
            }
        }

        public void ShowGroups(params string[] toShowGroupList)
        {
            Guard.ArgumentNotNull(toShowGroupList, "toShowGroupList");

           
            foreach (string groupName in toShowGroupList)
            {
                ShowGroup(groupName);
            }
        }   

        public void EnableGroup(string groupName)
        {
            IControl group = GetControl(groupName);

            if (group != null)
            {
                EnableControl(group);
            }
        }

        public void EnableGroups(params string[] toEnableGroupList)
        {
            Guard.ArgumentNotNull(toEnableGroupList, "toEnableGroupList");

          
            foreach (string groupName in toEnableGroupList)
            {
                EnableGroup(groupName);
            }
        }

        public void DisableGroup(string groupName)
        {
            IControl group = GetControl(groupName);

            if (group != null)
            {
                DisableControl(group);
            }
        }

        public void DisableGroups(params string[] toDisableGroupList)
        {
            Guard.ArgumentNotNull(toDisableGroupList, "toDisableGroupList");

          
            foreach (string groupName in toDisableGroupList)
            {
                DisableGroup(groupName);
            }
        }

        public void EnableOrDisableGroups(bool value, params string[] toEnableOrDisableGroupList)
        {
            // This runs on the UI thread and blocks the caller until it is done, so calling it
            // from a thread that the UI thread waits on would deadlock.
            System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                if (value)
                {
                    EnableGroups(toEnableOrDisableGroupList);
                }
                else
                {
                    DisableGroups(toEnableOrDisableGroupList);
                }
            }));
        }

        #endregion  Group Methods

        #region Async Write Methods
        /// <summary>
        /// Method is used to get all the writable items from collection
        /// </summary>
        /// <param name="bindableItemCollection"></param>
        /// <returns></returns>
        public ItemValueCollection GetWritableItems(DataItemCollection bindableItemCollection)
        {
            ItemValueCollection valueCollection = new ItemValueCollection();

            foreach (DataItem dataItem in bindableItemCollection)
            {
                valueCollection.Add(GetItemValue(dataItem));
            }

            return valueCollection;
        }

        /// <summary>
        /// Method is used to write write the items to device
        /// </summary>
        /// <param name="bindableItemCollection"></param>
        /// <returns></returns>
        public StatusCode  WriteItems(DataItemCollection bindableItemCollection)
        {
            ItemValueCollection valueCollection = GetWritableItems(bindableItemCollection);

            StatusCode status = WriteItems(valueCollection);

            return status;
        }

        /// <summary>
        /// Method is used to write the items to the device synchronously
        /// </summary>
        /// <param name="bindableItemCollection"></param>
        /// <returns></returns>
        public StatusCode  WriteSync(DataItemCollection bindableItemCollection)
        {
            StatusCode status = WriteItems(bindableItemCollection);

            return status;
        }


        /// <summary>
        /// Method is used to write the given item values to the device
        /// </summary>
        /// <param name="dataItemCollection"></param>
        /// <returns></returns>
        public StatusCode  WriteAsync(ItemValueCollection dataItemCollection)
        {
            StatusCode status = WriteItems(dataItemCollection);

            return status;
        }
        
        /// <summary>
        /// Method is used to write the dataitem to the device
        /// </summary>
        /// <param name="dataItem"></param>
        /// <returns></returns>
        public StatusCode  WriteItem(DataItem dataItem)
        {
            ItemValueCollection valueCollection = new ItemValueCollection();

            valueCollection.Add(GetItemValue(dataItem));

            StatusCode status = WriteItems(valueCollection);

            if (StatusCode.IsGood(status))
            {
                ClearHotItem(dataItem.Name);
            }

            return status;
        }

        /// <summary>
        /// Method is used to write the items of the collection to the device
        /// </summary>
        /// <param name="bindableItemCollection"></param>
        /// <returns></returns>
        public StatusCode  WriteAsync(DataItemCollection bindableItemCollection)
        {
            ItemValueCollection valueCollection = GetWritableItems(bindableItemCollection);

            StatusCode status = WriteAsync(valueCollection);

            return status;
        }


        /// <summary>
        /// Method is used to write items to the device
        /// </summary>
        /// <param name="valueCollection"></param>
        public StatusCode  WriteItems(ItemValueCollection valueCollection)
        {
            // An empty collection returns Good without a device call or before/after-write
            // notification.
            if (valueCollection.Count == 0)
            {
                return StatusCode.Good;
            }

            OnBeforeWrite(valueCollection);

            ItemResultCollection resultCollection;
            DiagnosticInfoCollection diagnosticInfoCollection;

            StatusCode status =
                Device.Write(new Common.OperationContext(), valueCollection,
                            out resultCollection, out diagnosticInfoCollection);

            // Mediators hear about the result before hot flags are cleared, so they can still see
            // which items were hot while the write ran.
            OnAfterWrite(new ResultItemsEventArgs(status, resultCollection,
                                diagnosticInfoCollection));

            // Only items written successfully stop being hot and take their user value as the new
            // device value; failed items stay hot.
            UpdateItemsWriteResult (resultCollection, diagnosticInfoCollection);

            return status;
        }


        /// <summary>
        /// Returns the hot items of the given collection.
        /// </summary>
        public ItemValueCollection GetHotItems(DataItemCollection bindableItemCollection)
        {
            ItemValueCollection valueCollection = new ItemValueCollection();

            foreach (DataItem dataItem in bindableItemCollection)
            {
                if (dataItem.IsHot)
                    valueCollection.Add(GetItemValue(dataItem));
            }

            return valueCollection;
        }
        /// <summary>
        /// Method is used to write the hotitems synchronously
        /// </summary>
        /// <param name="bindableItemCollection"></param>
        /// <returns></returns>
        public StatusCode  WriteHotItems(DataItemCollection bindableItemCollection)
        {
            ItemValueCollection valueCollection = GetHotItems(bindableItemCollection);

            return WriteHotItems(valueCollection);
        }

        /// <summary>
        /// Method is used to write the bindable hotitems only
        /// </summary>
        public StatusCode  WriteHotItems()
        {
            ItemValueCollection valueCollection = GetHotItems();

            return WriteHotItems(valueCollection);
        }

        /// <summary>
        /// Method is used to write the hot items to device by asynchronously and a callback can be provided to get the
        /// details of operation performed
        /// </summary>
        /// <param name="priority"></param>
        /// <param name="callback"></param>
        public IAsyncResult WriteHotItemsAsync(int priority, DeviceWriteCallback callback = null)
        {
            DeviceReadWriteAsyncResult asyncResult =
                                new DeviceReadWriteAsyncResult();
            ItemValueCollection valueCollection = GetHotItems();

            // With nothing to write, an already-completed result comes back and the callback is
            // never called.
            if (valueCollection.Count == 0)
            {
                Log.Debug("WriteHotItemsAsync : Value collection is empty. ");
                asyncResult.IsCompleted = true;
                return asyncResult;
            }

            OnBeforeWrite(valueCollection);

            asyncResult =
                (DeviceReadWriteAsyncResult)Device.WriteAsync
                                   (new Common.OperationContext() { Priority = priority }, valueCollection,
                                   (writeResponse) =>
                                       {
                                            // A null response skips the after-write notification,
                                            // the hot-flag update and the caller's callback.
                                            if ( writeResponse !=null)
                                            {
                                                OnAfterWrite(new ResultItemsEventArgs(writeResponse.Status, writeResponse.ResultCollection,
                                                                     writeResponse.DiagnosticInfoColleciton));

                                                UpdateItemsWriteResult(writeResponse.ResultCollection, writeResponse.DiagnosticInfoColleciton);

                                                if (callback != null)
                                                {
                                                    callback(writeResponse);
                                                }
                                            }
                                       });
            return asyncResult;
        }

        /// <summary>
        /// Method is used to write the collection of items to device synchronously
        /// </summary>
        /// <param name="valueCollection"></param>
        public StatusCode  WriteHotItems(ItemValueCollection valueCollection)
        {
            if (valueCollection.Count == 0)
            {
                return StatusCode.Good;
            }

            OnBeforeWrite(valueCollection);

            ItemResultCollection resultCollection;
            DiagnosticInfoCollection diagnosticInfoCollection;

            StatusCode status =
                Device.Write(new Common.OperationContext(), valueCollection,
                                out resultCollection, out diagnosticInfoCollection);


            OnAfterWrite(new ResultItemsEventArgs(status, resultCollection,
                                                   diagnosticInfoCollection));

            UpdateItemsWriteResult(resultCollection, diagnosticInfoCollection);
            // Sets each item's IO status from its own result; a status that is neither good nor
            // error leaves Status as it was.
            foreach (ItemResult result in resultCollection)
            {
                DataItem dataItem = GetItem(result.Name);
                if (dataItem == null)
                    continue;

                if (StatusCode.IsGood(result.StatusCode))
                {
                    dataItem.Status = IOStatus.Good;
                    dataItem.IsHot = false; //clear the hot item
                }
                else if (StatusCode.IsError(result.StatusCode))
                {
                    dataItem.Status = IOStatus.Error;
                }
            }

            //ideally we should refresh the current device values after a sync write.
            //in case some have value mismatches can be caught here.
            //some parameters may not be refreshed immediatlely or quickly, maybe a few scans and threshold basis on other driven by Device.
            //once the value is update they willl be refreshed
            RefreshSync();
            return status;
        }

        #endregion Async Write Method

        #region RefreshItems Methods

        /// <summary>
        /// Method is used to get the ItemCollection from the Bindable DataItemsCollection
        /// </summary>
        /// <param name="itemsToRefresh"></param>
        /// <returns></returns>
        public ItemCollection GetItemsToReadFromBindableCollection(DataItemCollection itemsToRefresh)
        {
            ItemCollection items = new ItemCollection();

            foreach (DataItem dataItem in itemsToRefresh)
            {
                items.Add(dataItem.GetItemToRead());
            }

            return items;
        }
        
        /// <summary>
        /// Method is used to refresh the items synchornously
        /// </summary>
        /// <param name="itemsToRefresh"></param>
        public void RefreshSync(DataItemCollection itemsToRefresh)
        {
            ItemCollection items = GetItemsToReadFromBindableCollection(itemsToRefresh);

            RefreshSync(items);
        }

        /// <summary>
        /// Method is used to refresh the items synchornously
        /// </summary>
        /// <param name="itemsToRead"></param>
        public void RefreshSync(ItemCollection itemsToRead)
        {
            ItemValueResultCollection itemValueResultCollection = null;
            DiagnosticInfoCollection diagnosticInfoCollection = null;

            OnBeforeRead(itemsToRead);

            StatusCode statusCode = Device.Read(new Common.OperationContext(), itemsToRead,
                                        out itemValueResultCollection, out diagnosticInfoCollection);

            // Sync reads overwrite hot items too, so a sync refresh discards pending edits.
            UpdateItemsValue(itemValueResultCollection, new DiagnosticInfoCollection());

            // Mediators get the result after the item values are updated.
            ReadResponse readResponse = new ReadResponse(statusCode, itemValueResultCollection, diagnosticInfoCollection);

            OnAfterRead(readResponse);
        }

        /// <summary> 
        /// Method is used to refresh the device values for all the devices
        /// </summary>
        public void RefreshSync()
        {
            ItemCollection itemsToRead = GetItemsToReadCollection();

            if (itemsToRead.Count > 0)
            {
                RefreshSync(itemsToRead);
            }
        }

        /// <summary>
        /// Method is used to refresh the items asynchornously
        /// </summary>
        /// <param name="itemsToRefresh"></param>
        public void RefreshAsync(DataItemCollection itemsToRefresh)
        {
            ItemCollection items = GetItemsToReadFromBindableCollection(itemsToRefresh);

            if (items.Count > 0)
            {
                RefreshAsync(items);
            }
        }

        /// <summary>
        /// Method is used to refresh the items asynchornously
        /// </summary>
        /// <param name="itemsToRead"></param>
        public virtual void RefreshAsync(ItemCollection itemsToRead)
        {
            // A null collection goes on to the device read; only an empty one returns early.
            if (itemsToRead != null && itemsToRead.Count == 0)
                return;

            OnBeforeRead(itemsToRead);

            // Each async read is tagged with this controller's session id, so CancelRequests can
            // cancel every read still pending from this screen; only the most recent async result
            // is kept in the field.
            _RefreshAsyncResult =   Device.ReadAsync(
                                     new Common.OperationContext { Priority = 1, SessionID = _SessionID},
                                     itemsToRead,
                                        (response) =>
                                            {
                                                try
                                                {
                                                   // A null response or a null result collection skips
                                                   // the value update and the after-read notification,
                                                   // so mediators only hear about reads that returned
                                                   // results.
                                                   if ( response !=null && response.ResultCollection !=null)
                                                   {
                                                        // update the value to variables collection, this requred when 
                                                        // on start widget update is performed and we need to recollect the varibles related to int
                                                        // like prenegative values on widget start 
                                                        UpdateVariableCollection(response.ResultCollection);

                                                        UpdateItemsValue(response.ResultCollection,
                                                                                new Common.DiagnosticInfoCollection());
                                                        OnAfterRead(response);
                                                    }
                                                }
                                                catch (Exception e)
                                                {
                                                    Debug.Assert(false, e.Message);
                                                    Log.Error("Error while processing callback ", e);
                                                }
                                            });
        }

        // type casting the value to respective data type and update to variable collection
        protected void UpdateVariableCollection(ItemValueResultCollection resultCollection)
        {
            foreach (ItemValueResult result in resultCollection)
            {
                if (result != null && !string.IsNullOrWhiteSpace(result.Name))
                {
                    IVariable variable = Device.GetOrCreateVariable(result.Name);          

                    if (variable != null)
                    {                        
                        variable.UpdateValue(result);
                    }
                }
            }
           
        }

        /// <summary>
        /// Method is used to refresh the items asynchornously with custom priority
        /// </summary>
        /// <param name="itemsToRead"></param>
        /// <param name="priority"></param>
        public void RefreshAsync(ItemCollection itemsToRead, int priority)
        {
            // Unlike the default-priority overload, an empty collection is still sent to the
            // device.
            OnBeforeRead(itemsToRead);

            _RefreshAsyncResult = Device.ReadAsync(
                                     new Common.OperationContext { Priority = priority, SessionID = _SessionID },
                                     itemsToRead,
                                        (response) =>
                                        {
                                            try
                                            {
                                                if (response != null && response.ResultCollection != null)
                                                {
                                                    UpdateVariableCollection(response.ResultCollection);

                                                    UpdateItemsValue(response.ResultCollection,
                                                                        new Common.DiagnosticInfoCollection());

                                                    OnAfterRead(response);
                                                }
                                            }
                                            catch (Exception e)
                                            {
                                                Debug.Assert(false, e.Message);
                                                Log.Error("Error while processing callback ", e);
                                            }
                                        });
        }


        /// <summary>
        /// Cancels every request tagged with this controller's session id, whether sync or async.
        /// </summary>
        public  void CancelRequests()
        {
             Device.CancelRequests(_SessionID);
        }

        /// <summary>
        /// Method is used to refresh the items asynchronously
        /// </summary>
        public void RefreshAsync()
        {
            ItemCollection itemsToRead = GetItemsToReadCollection();

            RefreshAsync(itemsToRead);
        }

        #endregion RefreshItems Methods

        #region Subscription Methods


        /// <summary>
        /// Method is used to refresh the collection items
        /// </summary>
        /// <param name="response"></param>
        protected virtual void DeviceWriteCallback(WriteResponse response)
        {
            try
            {

                // The loop only copies fields into local variables that are never used.
                foreach (ItemResult result in response.ResultCollection)
                {
                    string paramLabel = result.Name;
                    object value = result.Result;
                }

                // Hot flags are cleared only for good results, then a full read refreshes the
                // non-subscribed items.
                ClearHotItems(response.ResultCollection);
                RefreshSync();
            }
            catch(Exception e)
            {
                Debug.Assert(false, e.Message);
                Log.Error("Error while processing callback ", e);
            }

        }

        private void AddToPrimarySubscription(string itemName)
        {

        }

        public virtual void Subscribe()
        {
            // When the widget cannot subscribe, mediators do not get InitializeSubscription
            // either.
            if (!CanSubscribe())
                return;

            ResumeSubscription();         

            foreach (IWidgetMediator widgetMediator in MediatorCollection)
            {
                widgetMediator.InitializeSubscription();
            }
        }

        public virtual void ResumeSubscription()
        {
            if (_Subscriptions != null)
            {
                foreach (IDeviceDataSubscription subscription in _Subscriptions)
                {
                    if (subscription == null)
                        continue;

                    //build member subscription map
                    foreach (DataItem dataItem in _BindableItemCollection)
                    {
                        foreach (Item relatedItem in dataItem.GetRelatedDataItems())
                        {
                            List<DataItem> relatedItemCollection = null;
                            if (RelatedItemToBindableItemMap.ContainsKey(relatedItem.Name))
                            {
                                relatedItemCollection = RelatedItemToBindableItemMap[relatedItem.Name];
                            }
                            else
                            {
                                relatedItemCollection = new List<DataItem>();
                                RelatedItemToBindableItemMap[relatedItem.Name] = relatedItemCollection;
                            }

                            // Each subscription and each resume runs this again, so an item is
                            // added only once.
                            if (!relatedItemCollection.Contains(dataItem))
                                relatedItemCollection.Add(dataItem);
                        }
                    }

                    // The handler is attached before Subscribe so no early notification is lost;
                    // PauseSubscription detaches it again, so resume and pause must stay paired or
                    // updates arrive twice.
                    subscription.DeviceSubscriptionEvent += Subscription_DeviceSubscriptionEvent;
                    Device.AddSubscription(subscription);
                    subscription.Subscribe();
                }
            }
        }

        public virtual void PauseSubscription()
        {
            if (_Subscriptions != null)
            {
                foreach (IDeviceDataSubscription subscription in _Subscriptions)
                {
                    if (subscription == null)
                        continue;

                    // Unsubscribe runs before the handler is detached, so nothing reaches a
                    // half-detached controller; the subscription stays registered with the device
                    // so ResumeSubscription can restart it.
                    subscription.Unsubscribe();
                    subscription.DeviceSubscriptionEvent -= Subscription_DeviceSubscriptionEvent;
                }
            }
        }

        public virtual void UnSubscribe()
        {
            if (_Subscriptions != null)
            {
                foreach (IDeviceDataSubscription subscription in _Subscriptions)
                {
                    if (subscription == null)
                        continue;

                    // Unlike PauseSubscription, this removes the subscription from the device and
                    // does not call Unsubscribe on it.
                    subscription.DeviceSubscriptionEvent -= Subscription_DeviceSubscriptionEvent;
                    Device.RemoveSubscription(subscription);
                }
            }
        }

        protected virtual void Subscription_DeviceSubscriptionEvent(object sender, SubscriptionEvent eventArgs)
        {
            // Subscription data goes through the if-not-changed path, so hot edits survive live
            // updates, while explicit reads use UpdateItemsValue and overwrite them.
            UpdateItemsValueIfNotChanged(eventArgs.Response.ResultCollection, eventArgs.Response.DiagnosticInfoColleciton);
            OnSubscribe(eventArgs.Response);
            OnDeviceSubscribe(sender, eventArgs);
        }

        public virtual void OnDeviceSubscribe(object sender, SubscriptionEvent eventArgs)
        {

        }
        #endregion Subscription Methods

        protected void AddDataItem(DataItem bindableDataItem)
        {
            // Duplicate names are ignored, so mediators hear of each name being added only once.
            if (!_BindableItemCollection.Contains(bindableDataItem.Name))
            {
                _BindableItemCollection.Add(bindableDataItem);
                OnDataItemAdded(bindableDataItem);
            }
        }

        #region ExecuteEvent

        public virtual void PublishEvent(string eventName)
        {

        }

        /// <summary>
        /// Method is used to execute the event, event name is mapped to the event configuration
        /// of the widget configuration.
        /// </summary>
        /// <param name="eventName"></param>
        /// <returns>If false is returned, event processing should not continue the default behaviour</returns>
        public virtual bool ExecuteEvent(string eventName)
        {
            if (string.IsNullOrEmpty(eventName))
            {
                Debug.Assert(false);
                return false;
            }

            EventSubscriptionDefinition eventSubscription = null;

            Log.Info("Perform operation " + eventName);

            try
            {
                if (Definition.ContainsElement("EventSubscription"))
                {
                    eventSubscription = Definition.GetElement("EventSubscription") as EventSubscriptionDefinition;
                }

                // With no EventSubscription element, OnFinish alone returns true and every other
                // event returns false.
                if (eventSubscription == null)
                {
                    //If the eventName is equal to "OnFinish" return true in order to show the popup window
                    //consider this as an exception.
                    if (eventName == "OnFinish")
                    {
                        return true;
                    }

                    return false;
                }

                if (!eventSubscription.ContainsElement(eventName))
                {
                    //If the eventName is equal to "OnFinish" return true in order to show the popup window
                    //consider this as an exception.
                    //If the eventName is equal to "OnNext" return true in order to show the popup window
                    //consider this as an exception.
                    if (eventName == "OnFinish" || eventName == "OnNext")
                    {
                        return true;
                    }

                    return false;
                }

                EventDefinition eventDefintion = eventSubscription.GetElement(eventName) as EventDefinition;

                if (eventDefintion == null)
                {
                    return false;
                }

                if (!string.IsNullOrEmpty(eventDefintion.IncludeIf))
                {
                    if (!Device.IsFeatureSetMatch(eventDefintion.IncludeIf))
                    {
                        return false;
                    }
                }

                // Steps run in configured order; a state step and an operation step in one
                // definition would both run.
                foreach (OperationalDefinition operationalDefinition in eventDefintion.Children)
                {
                    if (operationalDefinition is PublishStateDefinition)
                    {
                        PublishState(operationalDefinition.Name);
                    }

                    if (operationalDefinition is ExecuteOperationDefinition)
                    {
                        ExecuteOperationDefinition executeOperationDefinition =
                                operationalDefinition as ExecuteOperationDefinition;

                        if (!string.IsNullOrEmpty(executeOperationDefinition.IncludeIf))
                        {
                            if (!Device.IsFeatureSetMatch(executeOperationDefinition.IncludeIf))
                            {
                                continue;
                            }
                        }

                        try
                        {
                            Common.IOperation operation = GetOrCreateOperation(operationalDefinition.Name);
                            if (operation != null)
                            {
                                operation.Device = Device;
                                bool bResult = operation.Execute();
                                // The first operation that returns false or throws stops the rest
                                // of the event and returns false to the caller.
                                if (!bResult)
                                    return bResult;
                            }
                        }
                        catch (Exception e)
                        {
                            Debug.Assert(false, e.Message);
                            Log.Error("Event Error while performing the operation " + operationalDefinition.Name + " exception : " + e.Message);
                            return false;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Debug.Assert(false, e.Message);
                Log.Error("Error while performing operation " + eventName + " On widget " + Definition.Name, e);
            }
            // Reaching the end, or an exception outside the step loop, returns true.
            return true;
        }

        public virtual bool ExecuteEvent(ControlDefinition controlDefinition)
        {
            return true;
        }
        /// <summary>
        /// Method is used to execute the operation
        /// </summary>
        /// <param name="operationName"></param>
        /// <returns></returns>
        public virtual bool ExecuteOperation(string operationName)
        {
            bool bResult = false;
            try
            {
                Common.IOperation operation = GetOrCreateOperation(operationName);
                if (operation != null)
                {
                    operation.Device = Device;
                    bResult = operation.Execute();
                }
            }
            catch (Exception e)
            {
                Debug.Assert(false, e.Message);
                Log.Error("Error while performing the operation" + operationName + " exception : " + e.Message);
            }
            return bResult;
        }

        /// <summary>
        /// Method is used to execute the operation based upon the definition
        /// </summary>
        /// <param name="controlDefinition"></param>
        /// <returns></returns>
        public virtual bool ExecuteOperation(ControlDefinition controlDefinition)
        {
            bool bResult = false;

            try
            {
                Common.IOperation operation = GetOrCreateOperation(controlDefinition.Action);

                if (operation != null)
                {
                    operation.Device = Device;
                    operation.ControlDefinition = controlDefinition;
                    bResult = operation.Execute();
                }

            }
            catch (Exception e)
            {
                Debug.Assert(false, e.Message);
                Log.Error("Error occured while performing the operation " + controlDefinition.Action, e);
            }

            return bResult;
        }

        protected bool CanInclude(ElementDefinition elementDefintion)
        {
            return IsExpressionMatch(elementDefintion.IncludeIf);
        }

        protected bool IsExpressionMatch(string expression)
        {
            if (string.IsNullOrEmpty(expression))
            {
                return true;
            }

            if (Device.IsFeatureSetMatch(expression))
            {
                return true;
            }

            return false;
        }

        protected bool CanEnable(string expression)
        {
            return IsExpressionMatch(expression);
        }

        protected bool CanVisible(string expression)
        {
            return IsExpressionMatch(expression);
        }

        protected bool CanEnable(ControlStateDefinition controlState)
        {
            return CanEnable(controlState.EnableIf);
        }

        protected bool CanVisible(ControlStateDefinition controlState)
        {
            return CanVisible(controlState.VisibleIf);
        }

        #endregion //ExecuteEvent

        protected void SyncUIWithDevice()
        {
            // IsReadAsync in the definition chooses between a background read and a blocking one.
            if (Definition.IsReadAsync)
            {
                RefreshAsync();
            }
            else
            {
                RefreshSync();
            }
        }

        protected void ClearWidget()
        {
            // Events of the cleared items are not unhooked here.
            UnSubscribe();

            _BindableItemCollection.Clear();
        }

        public void OnBeforeWriteDataItems(ItemValueCollection dataItems)
        {
            OnBeforeWrite(dataItems);
        }

        public void AddFeature(string name)
        {
            // Duplicates are ignored; once a feature is added the belong flag stays true, even
            // after ResetFeatureList.
            if (!_FeatureList.Contains(name))
            {
                _FeatureList.Add(name);
                _isBelongToFeature = true;
            }
        }

        public void AddFeatures(List<string> names)
        {
            foreach (var feature in names)
            {
                AddFeature(feature);
            }

        }

        public void ResetFeatureList()
        {
            _FeatureList.Clear();
        }

        public void AddFeatureByExpression(string expression)
        {
            if (!string.IsNullOrEmpty(expression))
            {
                ExpressionParser ep = new ExpressionParser(expression);

                AddFeatures(ep.FeatureList);
            }
        }

        public DataItem GetOrCreateBindableDataItem(string dataItemName)
        {
            if (!string.IsNullOrWhiteSpace(dataItemName))
            {
                IDataItem bindableItem = null;
                // An existing item is returned as it is; events are hooked and mediators told only
                // when the item is first created.
                if (_BindableItemCollection.Contains(dataItemName))
                {
                    bindableItem = _BindableItemCollection[dataItemName];
                    return bindableItem as DataItem;
                }

                try
                {
                    bindableItem = Device.CreateBindableDataItem(dataItemName);

                    if (bindableItem == null)
                    {
                        Log.Error("Error while creating BindableDataItem" + dataItemName);
                        return null;
                    }

                    // Assumes the device builds a DataItem; any other IDataItem gives null here
                    // and the next line throws, which is caught and logged, and null is returned.
                    DataItem dataItem = bindableItem as DataItem;

                    //dataItem holds all the subscription for interested events
                    //to update the  UserValue to the device values
                    dataItem.UserChangedDataItem += DataItem_UserChangedDataItem;
                    dataItem.DeviceValueChanged += DataItem_DeviceValueChanged;

                    AddDataItem(dataItem);

                    return bindableItem as DataItem;
                }
                catch (Exception ex)
                {
                    Debug.Assert(false, ex.Message);
                    Log.Error("Error while creating BindableDataItem", ex);
                }
            }
            return null;
        }

        private void ResourceProvider_LanguageChanged(string culture)
        {
            EnumDataItem enumDataItem = localizable as EnumDataItem;

            if (localizable!=null)
                localizable.OnCultureChanged(culture);
        }

        private void DataItem_DeviceValueChanged(object sender, DataItemEventArgs eventArgs)
        {
            OnDeviceValueChanged(eventArgs);
        }

        private void DataItem_UserChangedDataItem(object sender, DataItemEventArgs eventArgs)
        {
            try
            {
                // One mediator that throws stops later mediators from hearing about the change;
                // the exception is logged.
                foreach (IWidgetMediator mediator in MediatorCollection)
                {
                    mediator.UserValueChanged(sender, eventArgs);
                }
            }
            catch (Exception ex)
            {
                Debug.Assert(false, ex.Message);
                Log.Error("Error on updating user value changed ", ex);
            }
        }

        /// <summary>
        /// Method is used to check whether the item exist or not to handle the dynamicity from EDP configuration changes
        /// </summary>
        /// <param name="itemName"></param>
        /// <returns></returns>
        public bool IsItemExists(string itemName)
        {
            return _BindableItemCollection.Contains(itemName);
        }

        /// <summary>
        /// Method is used to check whether the item visible or not
        /// </summary>
        /// <param name="itemName"></param>
        /// <returns></returns>
        public bool IsItemVisible(string itemName)
        {
            if (_BindableItemCollection.Contains(itemName))
            {
                DataItem dataItem = _BindableItemCollection[itemName] as DataItem;
                if (dataItem != null)
                {
                    return dataItem.Visible;
                }
            }
            return false;
        }

        /// <summary>
        /// Method is used to check whether the item is enabled or not
        /// </summary>
        /// <param name="itemName"></param>
        /// <returns></returns>
        public bool IsItemEnabled(string itemName)
        {
            if (_BindableItemCollection.Contains(itemName))
            {
                DataItem dataItem = _BindableItemCollection[itemName] as DataItem;
                if (dataItem != null)
                {
                    return dataItem.Enabled;
                }
            }
            return false;
        }

        /// <summary>
        /// Method is used to set the UserValue of the item
        /// </summary>
        /// <param name="itemName"></param>
        /// <param name="value"></param>
        public void SetUserValue(string itemName, object value)
        {
            if (_BindableItemCollection.Contains(itemName))
            {
                DataItem dataItem = _BindableItemCollection[itemName] as DataItem;
                if (dataItem != null)
                {
                    dataItem.SetUserValue(value);
                }
            }
        }

        /// <summary>
        /// Method is used to get the DataItem Value of the item
        /// </summary>
        /// <param name="itemName"></param>
        /// <returns></returns>
        public object GetValue(string itemName)
        {
            if (_BindableItemCollection.Contains(itemName))
            {
                DataItem dataItem = _BindableItemCollection[itemName] as DataItem;
                if (dataItem != null)
                {
                    if (dataItem.Value != null)
                        return dataItem.Value;
                }
            }
            return null;
        }

        /// <summary>
        /// Method is used to set the item Value of the item
        /// </summary>
        /// <param name="itemName"></param>
        /// <param name="value"></param>
        public void SetValue(string itemName, object value)
        {
            if (_BindableItemCollection.Contains(itemName))
            {
                DataItem dataItem = _BindableItemCollection[itemName] as DataItem;
                if (dataItem != null)
                {
                    dataItem.SetValue(value);
                }
            }
        }

        /// <summary>
        /// Method is used to call the OnWidgetActivate for all the mediators registered for the widget
        /// </summary>
        public void WidgetActivate()
        {
            foreach (IWidgetMediator widgetMediator in MediatorCollection)
            {
                widgetMediator.OnWidgetActivate();
            }
        }

        /// <summary>
        /// Method is used to call the OnWidgetDeactivate for all the mediators registered for the widget
        /// </summary>
        public void WidgetDeactivate()
        {
            foreach (IWidgetMediator widgetMediator in MediatorCollection)
            {
                widgetMediator.OnWidgetDeactivate();
            }

        }

        /// <summary>
        /// Method is used to convert the source value type to the target value type
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="sourceValue"></param>
        /// <returns></returns>
        public T ConvertTo<T>(object sourceValue) where T : IConvertible
        {
            // A null value becomes zero of the target type, so a missing value compares as 0;
            // Convert.ChangeType(0, typeof(string)) gives "0".
            if (sourceValue != null)
                return (T)Convert.ChangeType(sourceValue, typeof(T));
            else
                return (T)(Convert.ChangeType(0, typeof(T)));
        }

        /// <summary>
        /// Method gets the value of type T from Item with itemName
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName"></param>
        /// <returns></returns>
        public T GetValue<T>(string itemName) where T : IConvertible
        {
            try
            {
                // The item value, not the device value, is used, so a pending user edit decides
                // the result.
                if (IsItemExists(itemName))
                {
                    //Getting the DataItem of the given ItemName from the BindableDataItemsCollection.
                    //The list contains all the items based on which the control dependent on these items is affeccted accordingly.
                    DataItem item = GetItem(itemName);
                    // Converting the value from any of supported values to T type.
                    // By default the max possible type is considered as double.
                    return ConvertTo<T>(item.Value);
                }
            }
            catch (Exception ex)
            {
                Debug.Assert(false, ex.Message);
                Log.Error("Item not exist to get the value--- public T GetValue<T>(string itemName) where T : IConvertible{ } in WidgetController.cs", ex);
                //There is no error propogated from here. It is expectedly working.
            }
            // A missing item or a failed conversion also gives zero of T.
            return ConvertTo<T>(0);
        }

        /// <summary>
        /// Method is used to check whether the dataitem value of type T is equal to the value
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public bool IsValueEquals<T>(string itemName, T value) where T : IConvertible, IComparable
        {
            try
            {
                if (IsItemExists(itemName))
                {
                    //Getting the DataItem of the given ItemName from the BindableDataItemsCollection.
                    //The list contains all the items based on which the control dependent on these items is affeccted accordingly.
                    DataItem item = GetItem(itemName);
                    if (item != null)
                    // Converting the value from any of supported values to T type.
                    // By default the max possible type is considered as double.
                    {
                        // CompareTo is called on the given value with the item value as argument,
                        // so the result is from the caller's side.
                        if (value.CompareTo(ConvertTo<T>(item.Value)) == 0)
                            return true;
                    }
                    return false;                    
                }
                else
                    return false;
            }
            catch (Exception ex)
            {
                Debug.Assert(false, ex.Message);
                Log.Error("Exception Captured", ex);
                // A conversion error turns into an Exception with no message, and the original is
                // only logged; the rule methods built on this let it through.
                throw new Exception();
            }

        }

        /// <summary>
        /// Method is used to check whether the dataitem value of type T is not equal to the the ItemName
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public bool IsValueNotEquals<T>(string itemName, T value) where T : IConvertible, IComparable
        {
            if (!IsValueEquals(itemName, value))
                return true;
            else
                return false;
        }

        /// <summary>
        /// Method is used to check whether the dataitem value of type T is greater than the the ItemName
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public bool IsValueGreaterThan<T>(string itemName, T value) where T : IConvertible, IComparable
        {
            if (IsItemExists(itemName))
            {
                //Getting the DataItem of the given ItemName from the BindableDataItemsCollection.
                //The list contains all the items based on which the control dependent on these items is affeccted accordingly.
                DataItem item = GetItem(itemName);
                // Converting the value from any of supported values to T type.
                // By default the max possible type is considered as double.
                return (value.CompareTo(ConvertTo<T>(item.Value)) < 0);
            }
            else
                throw new Exception();
        }

        /// <summary>
        /// Method is used to check whether the dataitem value of type T is greater than or equal to the ItemName
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public bool IsValueGreaterThanOrEqualTo<T>(string itemName, T value) where T : IConvertible, IComparable
        {
            if (IsItemExists(itemName))
            {
                //Getting the DataItem of the given ItemName from the BindableDataItemsCollection.
                //The list contains all the items based on which the control dependent on these items is affeccted accordingly.
                DataItem item = GetItem(itemName);
                // Converting the value from any of supported values to T type.
                // By default the max possible type is considered as double.
                return (value.CompareTo(ConvertTo<T>(item.Value)) <= 0);
            }
            else
                throw new Exception();
        }

        /// <summary>
        /// Method is used to check whether the dataitem value of type T is than the ItemName
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public bool IsValueLessorThan<T>(string itemName, T value) where T : IConvertible, IComparable
        {
            if (IsItemExists(itemName))
            {
                //Getting the DataItem of the given ItemName from the BindableDataItemsCollection.
                //The list contains all the items based on which the control dependent on these items is affeccted accordingly.
                DataItem item = GetItem(itemName);
                // Converting the value from any of supported values to T type.
                // By default the max possible type is considered as double.
                return (value.CompareTo(ConvertTo<T>(item.Value)) > 0);
            }
            else
                throw new Exception();
        }

        /// <summary>
        /// Method is used to check whether the dataitem value of type T is lessthan or equal to the ItemName
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public bool IsValueLessorThanOrEqualTo<T>(string itemName, T value) where T : IConvertible, IComparable
        {
            if (IsItemExists(itemName))
            {
                //Getting the DataItem of the given ItemName from the BindableDataItemsCollection.
                //The list contains all the items based on which the control dependent on these items is affeccted accordingly.
                DataItem item = GetItem(itemName);
                // Converting the value from any of supported values to T type.
                // By default the max possible type is considered as double.
                return (value.CompareTo(ConvertTo<T>(item.Value)) >= 0);
            }
            else
                throw new Exception();
        }

        /// <summary>
        /// Method is used to disable the set of items based on the comparison of the Item Name with the given value
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName"></param>
        /// <param name="value"></param>
        /// <param name="toDisableItemList"></param>
        public void DisableIfValueEqualsTo<T>(string itemName, T value, params string[] toDisableItemList) where T : IConvertible, IComparable
        {
            if (IsValueEquals(itemName, value))
            {
                DisableItems(toDisableItemList);
            }
        }

        /// <summary>
        /// Method is used to disable the set of items based on the comparison of the Item Name with the given value
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName"></param>
        /// <param name="value"></param>
        /// <param name="toDisableItemList"></param>
        public void DisableIfValueNotEqualsTo<T>(string itemName, T value, params string[] toDisableItemList) where T : IConvertible, IComparable
        {
            if (!IsValueEquals(itemName, value))
            {
                DisableItems(toDisableItemList);
            }
        }

        /// <summary>
        /// Method is used to disable the set of items based on the comparison of the Item Name with the given value
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName"></param>
        /// <param name="value"></param>
        /// <param name="toDisableItemList"></param>
        public void DisableIfValueGreaterThanOrEqualTo<T>(string itemName, T value, params string[] toDisableItemList) where T : IConvertible, IComparable
        {
            if (IsValueGreaterThanOrEqualTo(itemName, value))
            {
                DisableItems(toDisableItemList);
            }
        }

        /// <summary>
        /// Method is used to disable the set of items based on the comparison of the Item Name with the given value
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName"></param>
        /// <param name="value"></param>
        /// <param name="toDisableItemList"></param>
        public void DisableIfValueLessorThanOrEqualTo<T>(string itemName, T value, params string[] toDisableItemList) where T : IConvertible, IComparable
        {
            if (IsValueLessorThanOrEqualTo(itemName, value))
            {
                DisableItems(toDisableItemList);
            }
        }

        /// <summary>
        /// Method is used to disable the set of items based on the comparison of the Item Name with the given value
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName"></param>
        /// <param name="value"></param>
        /// <param name="toDisableItemList"></param>
        public void DisableIfValueGreaterThan<T>(string itemName, T value, params string[] toDisableItemList) where T : IConvertible, IComparable
        {
            if (IsValueGreaterThan(itemName, value))
            {
                DisableItems(toDisableItemList);
            }
        }

        /// <summary>
        /// Method is used to disable the set of items based on the comparison of the Item Name with the given value
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName"></param>
        /// <param name="value"></param>
        /// <param name="toDisableItemList"></param>
        public void DisableIfValueLessorThan<T>(string itemName, T value, params string[] toDisableItemList) where T : IConvertible, IComparable
        {
            if (IsValueLessorThan<T>(itemName, value))
                DisableItems(toDisableItemList);
        }

        /// <summary>
        /// Method is used to enable the set of items based on the comparison of the Item Name with the given value
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName"></param>
        /// <param name="value"></param>
        /// <param name="toEnableItemList"></param>
        public void EnableIfValueEqualsTo<T>(string itemName, T value, params string[] toEnableItemList) where T : IConvertible, IComparable
        {
            if (IsValueEquals(itemName, value))
            {
                EnableItems(toEnableItemList);
            }
        }

        /// <summary>
        /// Method is used to enable the set of items based on the comparison of the Item Name with the given value
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName"></param>
        /// <param name="value"></param>
        /// <param name="toEnableItemList"></param>
        public void EnableIfValueNotEqualsTo<T>(string itemName, T value, params string[] toEnableItemList) where T : IConvertible, IComparable
        {
            if (!IsValueEquals(itemName, value))
            {
                EnableItems(toEnableItemList);
            }
        }

        /// <summary>
        /// Method is used to enable the set of items based on the comparison of the Item Name with the given value
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName"></param>
        /// <param name="value"></param>
        /// <param name="toEnableItemList"></param>
        public void EnableIfValueGreaterThanOrEqualTo<T>(string itemName, T value, params string[] toEnableItemList) where T : IConvertible, IComparable
        {
            if (IsValueGreaterThanOrEqualTo(itemName, value))
            {
                EnableItems(toEnableItemList);
            }
        }

        /// <summary>
        /// Method is used to enable the set of items based on the comparison of the Item Name with the given value
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName"></param>
        /// <param name="value"></param>
        /// <param name="toEnableItemList"></param>
        public void EnableIfValueLessorThanOrEqualTo<T>(string itemName, T value, params string[] toEnableItemList) where T : IConvertible, IComparable
        {
            if (IsValueLessorThanOrEqualTo(itemName, value))
            {
                EnableItems(toEnableItemList);
            }
        }

        /// <summary>
        /// Method is used to enable the set of items based on the comparison of the Item Name with the given value
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName"></param>
        /// <param name="value"></param>
        /// <param name="toEnableItemList"></param>
        public void EnableIfValueGreaterThan<T>(string itemName, T value, params string[] toEnableItemList) where T : IConvertible, IComparable
        {
            if (IsValueGreaterThan(itemName, value))
            {
                EnableItems(toEnableItemList);
            }
        }

        /// <summary>
        /// Method is used to enable the set of items based on the comparison of the Item Name with the given value
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName"></param>
        /// <param name="value"></param>
        /// <param name="toEnableItemList"></param>
        public void EnableIfValueLessorThan<T>(string itemName, T value, params string[] toEnableItemList) where T : IConvertible, IComparable
        {
            if (IsValueLessorThan<T>(itemName, value))
                EnableItems(toEnableItemList);
        }

        /// <summary>
        /// Method is used to show the set of items based on the comparison of the Item Name with the given value
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName"></param>
        /// <param name="value"></param>
        /// <param name="toShowItemList"></param>
        public void ShowIfValueEqualsTo<T>(string itemName, T value, params string[] toShowItemList) where T : IConvertible, IComparable
        {
            if (IsValueEquals(itemName, value))
            {
                ShowItems(toShowItemList);
            }
        }

        /// <summary>
        /// Method is used to show the set of items based on the comparison of the Item Name with the given value
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName"></param>
        /// <param name="value"></param>
        /// <param name="toShowItemList"></param>
        public void ShowIfValueNotEqualsTo<T>(string itemName, T value, params string[] toShowItemList) where T : IConvertible, IComparable
        {
            if (!IsValueEquals(itemName, value))
            {
                ShowItems(toShowItemList);
            }
        }

        /// <summary>
        /// Method is used to show the set of items based on the comparison of the Item Name with the given value
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName"></param>
        /// <param name="value"></param>
        /// <param name="toShowItemList"></param>
        public void ShowIfValueGreaterThanOrEqualTo<T>(string itemName, T value, params string[] toShowItemList) where T : IConvertible, IComparable
        {
            if (IsValueGreaterThanOrEqualTo(itemName, value))
            {
                ShowItems(toShowItemList);
            }
        }

        /// <summary>
        /// Method is used to show the set of items based on the comparison of the Item Name with the given value
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName"></param>
        /// <param name="value"></param>
        /// <param name="toShowItemList"></param>
        public void ShowIfValueLessorThanOrEqualTo<T>(string itemName, T value, params string[] toShowItemList) where T : IConvertible, IComparable
        {
            if (IsValueLessorThanOrEqualTo(itemName, value))
            {
                ShowItems(toShowItemList);
            }
        }

        /// <summary>
        /// Method is used to show the set of items based on the comparison of the Item Name with the given value
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName"></param>
        /// <param name="value"></param>
        /// <param name="toShowItemList"></param>
        public void ShowIfValueGreaterThan<T>(string itemName, T value, params string[] toShowItemList) where T : IConvertible, IComparable
        {
            if (IsValueGreaterThan(itemName, value))
            {
                ShowItems(toShowItemList);
            }
        }

        /// <summary>
        /// Method is used to show the set of items based on the comparison of the Item Name with the given value
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName"></param>
        /// <param name="value"></param>
        /// <param name="toShowItemList"></param>
        public void ShowIfValueLessorThan<T>(string itemName, T value, params string[] toShowItemList) where T : IConvertible, IComparable
        {
            if (IsValueLessorThan<T>(itemName, value))
                ShowItems(toShowItemList);
        }

        /// <summary>
        /// Method is used to hide the set of items based on the comparison of the Item Name with the given value
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName"></param>
        /// <param name="value"></param>
        /// <param name="toHideItemList"></param>
        public void HideIfValueEqualsTo<T>(string itemName, T value, params string[] toHideItemList) where T : IConvertible, IComparable
        {
            if (IsValueEquals(itemName, value))
            {
                HideItems(toHideItemList);
            }
        }

        /// <summary>
        /// Method is used to hide the set of items based on the comparison of the Item Name with the given value
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName"></param>
        /// <param name="value"></param>
        /// <param name="toHideItemList"></param>
        public void HideIfValueNotEqualsTo<T>(string itemName, T value, params string[] toHideItemList) where T : IConvertible, IComparable
        {
            if (!IsValueEquals(itemName, value))
            {
                HideItems(toHideItemList);
            }
        }

        /// <summary>
        /// Method is used to hide the set of items based on the comparison of the Item Name with the given value
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName"></param>
        /// <param name="value"></param>
        /// <param name="toHideItemList"></param>
        public void HideIfValueGreaterThanOrEqualTo<T>(string itemName, T value, params string[] toHideItemList) where T : IConvertible, IComparable
        {
            if (IsValueGreaterThanOrEqualTo(itemName, value))
            {
                HideItems(toHideItemList);
            }
        }

        /// <summary>
        /// Method is used to hide the set of items based on the comparison of the Item Name with the given value
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName"></param>
        /// <param name="value"></param>
        /// <param name="toHideItemList"></param>
        public void HideIfValueLessorThanOrEqualTo<T>(string itemName, T value, params string[] toHideItemList) where T : IConvertible, IComparable
        {
            if (IsValueLessorThanOrEqualTo(itemName, value))
            {
                HideItems(toHideItemList);
            }
        }

        /// <summary>
        /// Method is used to hide the set of items based on the comparison of the Item Name with the given value
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName"></param>
        /// <param name="value"></param>
        /// <param name="toHideItemList"></param>
        public void HideIfValueGreaterThan<T>(string itemName, T value, params string[] toHideItemList) where T : IConvertible, IComparable
        {
            if (IsValueGreaterThan(itemName, value))
            {
                HideItems(toHideItemList);
            }
        }

        /// <summary>
        /// Method is used to hide the set of items based on the comparison of the Item Name with the given value
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName"></param>
        /// <param name="value"></param>
        /// <param name="toHideItemList"></param>
        public void HideIfValueLessorThan<T>(string itemName, T value, params string[] toHideItemList) where T : IConvertible, IComparable
        {
            if (IsValueLessorThan<T>(itemName, value))
                HideItems(toHideItemList);
        }

        #region DeviceValue Extensions

        /// <summary>
        /// Method is used to disable the set of items based on the comparison of the Device Value for Item name with the given value
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName"></param>
        /// <param name="value"></param>
        /// <param name="toDisableItemList"></param>
        public void DisableIfDeviceValueEqualsTo<T>(string itemName, T value, params string[] toDisableItemList) where T : IConvertible, IComparable
        {
            // The Device-value rules ask the device for its value, so pending user edits on the
            // screen are ignored.
            if (Device.IsDeviceValueEqualsTo(itemName, value))
            {
                DisableItems(toDisableItemList);
            }
        }

        /// <summary>
        /// Method is used to disable the set of items based on the comparison of the Device Value for Item name with the given value
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName"></param>
        /// <param name="value"></param>
        /// <param name="toDisableItemList"></param>
        public void DisableIfDeviceValueNotEqualsTo<T>(string itemName, T value, params string[] toDisableItemList) where T : IConvertible, IComparable
        {
            if (!Device.IsDeviceValueEqualsTo(itemName, value))
            {
                DisableItems(toDisableItemList);
            }
        }

        /// <summary>
        /// Method is used to disable the set of items based on the comparison of the Device Value for Item name with the given value
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName"></param>
        /// <param name="value"></param>
        /// <param name="toDisableItemList"></param>
        public void DisableIfDeviceValueGreaterThan<T>(string itemName, T value, params string[] toDisableItemList) where T : IConvertible, IComparable
        {
            if (Device.IsDeviceValueGreaterThan(itemName, value))
            {
                DisableItems(toDisableItemList);
            }
        }

        /// <summary>
        /// Method is used to disable the set of items based on the comparison of the Device Value for Item name with the given value
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName"></param>
        /// <param name="value"></param>
        /// <param name="toDisableItemList"></param>
        public void DisableIfDeviceValueGreaterThanOrEqualTo<T>(string itemName, T value, params string[] toDisableItemList) where T : IConvertible, IComparable
        {
            if (Device.IsDeviceValueGreaterThanOrEqualTo(itemName, value))
            {
                DisableItems(toDisableItemList);
            }
        }

        /// <summary>
        /// Method is used to disable the set of items based on the comparison of the Device Value for Item name with the given value
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName"></param>
        /// <param name="value"></param>
        /// <param name="toDisableItemList"></param>
        public void DisableIfDeviceValueLessorThan<T>(string itemName, T value, params string[] toDisableItemList) where T : IConvertible, IComparable
        {
            if (Device.IsDeviceValueLessorThan(itemName, value))
            {
                DisableItems(toDisableItemList);
            }
        }

        /// <summary>
        /// Method is used to disable the set of items based on the comparison of the Device Value for Item name with the given value
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName"></param>
        /// <param name="value"></param>
        /// <param name="toDisableItemList"></param>
        public void DisableIfDeviceValueLessorThanOrEqualTo<T>(string itemName, T value, params string[] toDisableItemList) where T : IConvertible, IComparable
        {
            if (Device.IsDeviceValueLessorThanOrEqualTo(itemName, value))
            {
                DisableItems(toDisableItemList);
            }
        }

        /// <summary>
        /// Method is used to enable the set of items based on the comparison of the Device Value for Item name with the given value
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName"></param>
        /// <param name="value"></param>
        /// <param name="toEnableItemList"></param>
        public void EnableIfDeviceValueEqualsTo<T>(string itemName, T value, params string[] toEnableItemList) where T : IConvertible, IComparable
        {
            if (Device.IsDeviceValueEqualsTo(itemName, value))
            {
                EnableItems(toEnableItemList);
            }
        }

        /// <summary>
        /// Method is used to enable the set of items based on the comparison of the Device Value for Item name with the given value
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName"></param>
        /// <param name="value"></param>
        /// <param name="toEnableItemList"></param>
        public void EnableItemsIfDeviceValueNotEqualsTo<T>(string itemName, T value, params string[] toEnableItemList) where T : IConvertible, IComparable
        {
            if (!Device.IsDeviceValueEqualsTo(itemName, value))
            {
                EnableItems(toEnableItemList);
            }
        }

        /// <summary>
        /// Method is used to enable the set of items based on the comparison of the Device Value for Item name with the given value
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName"></param>
        /// <param name="value"></param>
        /// <param name="toEnableItemList"></param>
        public void EnableIfDeviceValueGreaterThan<T>(string itemName, T value, params string[] toEnableItemList) where T : IConvertible, IComparable
        {
            if (Device.IsDeviceValueGreaterThan(itemName, value))
            {
                EnableItems(toEnableItemList);
            }
        }

        /// <summary>
        /// Method is used to enable the set of items based on the comparison of the Device Value for Item name with the given value
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName"></param>
        /// <param name="value"></param>
        /// <param name="toEnableItemList"></param>
        public void EnableIfDeviceValueGreaterThanOrEqualTo<T>(string itemName, T value, params string[] toEnableItemList) where T : IConvertible, IComparable
        {
            if (Device.IsDeviceValueGreaterThanOrEqualTo(itemName, value))
            {
                EnableItems(toEnableItemList);
            }
        }

        /// <summary>
        /// Method is used to enable the set of items based on the comparison of the Device Value for Item name with the given value
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName"></param>
        /// <param name="value"></param>
        /// <param name="toEnableItemList"></param>
        public void EnableIfDeviceValueLessorThan<T>(string itemName, T value, params string[] toEnableItemList) where T : IConvertible, IComparable
        {
            if (Device.IsDeviceValueLessorThan(itemName, value))
            {
                EnableItems(toEnableItemList);
            }
        }

        /// <summary>
        /// Method is used to enable the set of items based on the comparison of the Device Value for Item name with the given value
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName"></param>
        /// <param name="value"></param>
        /// <param name="toEnableItemList"></param>
        public void EnableIfDeviceValueLessorThanOrEqualTo<T>(string itemName, T value, params string[] toEnableItemList) where T : IConvertible, IComparable
        {
            if (Device.IsDeviceValueLessorThanOrEqualTo(itemName, value))
            {
                EnableItems(toEnableItemList);
            }
        }

        /// <summary>
        /// Method is used to hide the set of items based on the comparison of the Device Value for Item name with the given value
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName"></param>
        /// <param name="value"></param>
        /// <param name="toHideItemList"></param>
        public void HideIfDeviceValueEqualsTo<T>(string itemName, T value, params string[] toHideItemList) where T : IConvertible, IComparable
        {
            if (Device.IsDeviceValueEqualsTo(itemName, value))
            {
                HideItems(toHideItemList);
            }
        }

        /// <summary>
        /// Method is used to hide the set of items based on the comparison of the Device Value for Item name with the given value
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName"></param>
        /// <param name="value"></param>
        /// <param name="toHideItemList"></param>
        public void HideIfDeviceValueNotEqualsTo<T>(string itemName, T value, params string[] toHideItemList) where T : IConvertible, IComparable
        {
            if (!Device.IsDeviceValueEqualsTo(itemName, value))
            {
                HideItems(toHideItemList);
            }
        }

        /// <summary>
        /// Method is used to hide the set of items based on the comparison of the Device Value for Item name with the given value
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName"></param>
        /// <param name="value"></param>
        /// <param name="toHideItemList"></param>
        public void HideIfDeviceValueGreaterThan<T>(string itemName, T value, params string[] toHideItemList) where T : IConvertible, IComparable
        {
            if (Device.IsDeviceValueGreaterThan(itemName, value))
            {
                HideItems(toHideItemList);
            }
        }

        /// <summary>
        /// Method is used to hide the set of items based on the comparison of the Device Value for Item name with the given value
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName"></param>
        /// <param name="value"></param>
        /// <param name="toHideItemList"></param>
        public void HideIfDeviceValueGreaterThanOrEqualTo<T>(string itemName, T value, params string[] toHideItemList) where T : IConvertible, IComparable
        {
            if (Device.IsDeviceValueGreaterThanOrEqualTo(itemName, value))
            {
                HideItems(toHideItemList);
            }
        }

        /// <summary>
        /// Method is used to hide the set of items based on the comparison of the Device Value for Item name with the given value
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName"></param>
        /// <param name="value"></param>
        /// <param name="toHideItemList"></param>
        public void HideIfDeviceValueLessorThan<T>(string itemName, T value, params string[] toHideItemList) where T : IConvertible, IComparable
        {
            if (Device.IsDeviceValueLessorThan(itemName, value))
            {
                HideItems(toHideItemList);
            }
        }

        /// <summary>
        /// Method is used to hide the set of items based on the comparison of the Device Value for Item name with the given value
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName"></param>
        /// <param name="value"></param>
        /// <param name="toHideItemList"></param>
        public void HideIfDeviceValueLessorThanOrEqualTo<T>(string itemName, T value, params string[] toHideItemList) where T : IConvertible, IComparable
        {
            if (Device.IsDeviceValueLessorThanOrEqualTo(itemName, value))
            {
                HideItems(toHideItemList);
            }
        }

        /// <summary>
        /// Method is used to show the set of items based on the comparison of the Device Value for Item name with the given value
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName"></param>
        /// <param name="value"></param>
        /// <param name="toShowItemList"></param>
        public void ShowIfDeviceValueEqualsTo<T>(string itemName, T value, params string[] toShowItemList) where T : IConvertible, IComparable
        {
            if (Device.IsDeviceValueEqualsTo(itemName, value))
            {
                ShowItems(toShowItemList);
            }
        }

        /// <summary>
        /// Method is used to show the set of items based on the comparison of the Device Value for Item name with the given value
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName"></param>
        /// <param name="value"></param>
        /// <param name="toShowItemList"></param>
        public void ShowIfDeviceValueNotEqualsTo<T>(string itemName, T value, params string[] toShowItemList) where T : IConvertible, IComparable
        {
            if (!Device.IsDeviceValueEqualsTo(itemName, value))
            {
                ShowItems(toShowItemList);
            }
        }

        /// <summary>
        /// Method is used to show the set of items based on the comparison of the Device Value for Item name with the given value
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName"></param>
        /// <param name="value"></param>
        /// <param name="toShowItemList"></param>
        public void ShowIfDeviceValueGreaterThan<T>(string itemName, T value, params string[] toShowItemList) where T : IConvertible, IComparable
        {
            if (Device.IsDeviceValueGreaterThan(itemName, value))
            {
                ShowItems(toShowItemList);
            }
        }

        /// <summary>
        /// Method is used to show the set of items based on the comparison of the Device Value for Item name with the given value
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName"></param>
        /// <param name="value"></param>
        /// <param name="toShowItemList"></param>
        public void ShowIfDeviceValueGreaterThanOrEqualTo<T>(string itemName, T value, params string[] toShowItemList) where T : IConvertible, IComparable
        {
            if (Device.IsDeviceValueGreaterThanOrEqualTo(itemName, value))
            {
                ShowItems(toShowItemList);
            }
        }

        /// <summary>
        /// Method is used to show the set of items based on the comparison of the Device Value for Item name with the given value
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName"></param>
        /// <param name="value"></param>
        /// <param name="toShowItemList"></param>
        public void ShowIfDeviceValueLessorThan<T>(string itemName, T value, params string[] toShowItemList) where T : IConvertible, IComparable
        {
            if (Device.IsDeviceValueLessorThan(itemName, value))
            {
                ShowItems(toShowItemList);
            }
        }

        /// <summary>
        /// Method is used to show the set of items based on the comparison of the Device Value for Item name with the given value
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName"></param>
        /// <param name="value"></param>
        /// <param name="toShowItemList"></param>
        public void ShowIfDeviceValueLessorThanOrEqualTo<T>(string itemName, T value, params string[] toShowItemList) where T : IConvertible, IComparable
        {
            if (Device.IsDeviceValueLessorThanOrEqualTo(itemName, value))
            {
                ShowItems(toShowItemList);
            }
        }

        #endregion DeviceValue Extensions

        /// <summary>
        /// Method is used to Enable the items if the value of the DataItem ItemName is equal to the specified value.
        /// Otherwise disable the items.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName"></param>
        /// <param name="value"></param>
        /// <param name="toEnableOrDisableItemList"></param>
        public void EnableOrDisableIfValueEqualsTo<T>(string itemName, T value, params string[] toEnableOrDisableItemList) where T : IConvertible, IComparable
        {
            if (IsValueEquals(itemName, value))
            {
                EnableItems(toEnableOrDisableItemList);
            }
            else
            {
                DisableItems(toEnableOrDisableItemList);
            }
        }

        /// <summary>
        /// Method is used to Enable the items if the value of the DataItem ItemName is not equal to the specified value.
        /// Otherwise disable the items.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName"></param>
        /// <param name="value"></param>
        /// <param name="toEnableOrDisableItemList"></param>
        public void EnableOrDisableIfValueNotEqualsTo<T>(string itemName, T value, params string[] toEnableOrDisableItemList) where T : IConvertible, IComparable
        {
            if (!IsValueEquals(itemName, value))
            {
                EnableItems(toEnableOrDisableItemList);
            }
            else
            {
                DisableItems(toEnableOrDisableItemList);
            }
        }

        /// <summary>
        /// Method is used to Enable the items if the value of the DataItem ItemName is greater than or equal to the specified value.
        /// Otherwise disable the items.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName"></param>
        /// <param name="value"></param>
        /// <param name="toEnableOrDisableItemList"></param>
        public void EnableOrDisableIfValueGreaterThanOrEqualTo<T>(string itemName, T value, params string[] toEnableOrDisableItemList) where T : IConvertible, IComparable
        {
            if (IsValueGreaterThanOrEqualTo(itemName, value))
            {
                EnableItems(toEnableOrDisableItemList);
            }
            else
            {
                DisableItems(toEnableOrDisableItemList);
            }
        }

        /// <summary>
        /// Method is used to Enable the items if the value of the DataItem ItemName is less than or equal to the specified value.
        /// Otherwise disable the items.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName"></param>
        /// <param name="value"></param>
        /// <param name="toEnableOrDisableItemList"></param>
        public void EnableOrDisableItemsIfItemValueLessorThanOrEqualTo<T>(string itemName, T value, params string[] toEnableOrDisableItemList) where T : IConvertible, IComparable
        {
            if (IsValueLessorThanOrEqualTo(itemName, value))
            {
                EnableItems(toEnableOrDisableItemList);
            }
            else
            {
                DisableItems(toEnableOrDisableItemList);
            }
        }

        /// <summary>
        /// Method is used to Enable the items if the value of the DataItem ItemName is greater than the specified value.
        /// Otherwise disable the items.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName"></param>
        /// <param name="value"></param>
        /// <param name="toEnableOrDisableItemList"></param>
        public void EnableOrDisableIfValueGreaterThan<T>(string itemName, T value, params string[] toEnableOrDisableItemList) where T : IConvertible, IComparable
        {
            if (IsValueGreaterThan(itemName, value))
            {
                EnableItems(toEnableOrDisableItemList);
            }
            else
            {
                DisableItems(toEnableOrDisableItemList);
            }
        }

        /// <summary>
        /// Method is used to Enable the items if the value of the DataItem ItemName is less than the specified value.
        /// Otherwise disable the items.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName"></param>
        /// <param name="value"></param>
        /// <param name="toEnableOrDisableItemList"></param>
        public void EnableOrDisableIfValueLessorThan<T>(string itemName, T value, params string[] toEnableOrDisableItemList) where T : IConvertible, IComparable
        {
            if (IsValueLessorThan(itemName, value))
            {
                EnableItems(toEnableOrDisableItemList);
            }
            else
            {
                DisableItems(toEnableOrDisableItemList);
            }
        }

        /// <summary>
        /// Method is used to Enable or Disable based on the provided boolean value.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="toEnableOrDisableItemList"></param>
        public void EnableOrDisableItems(bool value, params string[] toEnableOrDisableItemList)
        {
            if (value)
            {
                EnableItems(toEnableOrDisableItemList);
            }
            else
            {
                DisableItems(toEnableOrDisableItemList);
            }
        }

        /// <summary>
        /// Method is used to Show or Hide group of Item(s) based on the provided boolean value.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="toShowOrHideGroupList"></param>
        public void ShowOrHideGroups(bool value, params string[] toShowOrHideGroupList)
        {
            if (value)
                ShowGroups(toShowOrHideGroupList);
            else
                HideGroups(toShowOrHideGroupList);
        }

        /// <summary>
        /// Method is used to Show or Hide group of Item(s) based on the provided boolean value.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="toShowOrHideItemList"></param>
        public void ShowOrHideItems(bool value, params string[] toShowOrHideItemList)
        {
            if (value)
            {
                ShowItems(toShowOrHideItemList);
            }
            else
            {
                HideItems(toShowOrHideItemList);
            }
        }

        /// <summary>
        /// Method is used to Show or Hide group of Item(s) depending on the value of the dataitem itemName
        /// compared with the specified value.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName"></param>
        /// <param name="value"></param>
        /// <param name="toShowOrHideItemList"></param>
        public void ShowOrHideIfValueEqualsTo<T>(string itemName, T value, params string[] toShowOrHideItemList) where T : IConvertible, IComparable
        {
            if (IsValueEquals(itemName, value))
            {
                ShowItems(toShowOrHideItemList);
            }
            else
            {
                HideItems(toShowOrHideItemList);
            }
        }

        /// <summary>
        /// Method is used to Show or Hide group of Item(s) depending on the value of the dataitem itemName
        /// compared with the specified value.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName"></param>
        /// <param name="value"></param>
        /// <param name="toShowOrHideItemList"></param>
        public void ShowOrHideIfValueNotEqualsTo<T>(string itemName, T value, params string[] toShowOrHideItemList) where T : IConvertible, IComparable
        {
            if (!IsValueEquals(itemName, value))
            {
                ShowItems(toShowOrHideItemList);
            }
            else
            {
                HideItems(toShowOrHideItemList);
            }
        }

        /// <summary>
        /// Method is used to Show or Hide group of Item(s) depending on the value of the dataitem itemName
        /// compared with the specified value.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName"></param>
        /// <param name="value"></param>
        /// <param name="toShowOrHideItemList"></param>
        public void ShowOrHideIfValueGreaterThanOrEqualTo<T>(string itemName, T value, params string[] toShowOrHideItemList) where T : IConvertible, IComparable
        {
            if (IsValueGreaterThanOrEqualTo(itemName, value))
            {
                ShowItems(toShowOrHideItemList);
            }
            else
            {
                HideItems(toShowOrHideItemList);
            }

        }
        /// <summary>
        /// Method is used to Show or Hide group of Item(s) depending on the value of the dataitem itemName
        /// compared with the specified value.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName"></param>
        /// <param name="value"></param>
        /// <param name="toShowOrHideItemList"></param>
        public void ShowOrHideIfValueLessorThanOrEqualTo<T>(string itemName, T value, params string[] toShowOrHideItemList) where T : IConvertible, IComparable
        {
            if (IsValueLessorThanOrEqualTo(itemName, value))
            {
                ShowItems(toShowOrHideItemList);
            }
            else
            {
                HideItems(toShowOrHideItemList);
            }
        }
        /// <summary>
        /// Method is used to Show or Hide group of Item(s) depending on the value of the dataitem itemName
        /// compared with the specified value.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName"></param>
        /// <param name="value"></param>
        /// <param name="toShowOrHideItemList"></param>
        public void ShowOrHideIfValueGreaterThan<T>(string itemName, T value, params string[] toShowOrHideItemList) where T : IConvertible, IComparable
        {
            if (IsValueGreaterThan(itemName, value))
            {
                ShowItems(toShowOrHideItemList);
            }
            else
            {
                HideItems(toShowOrHideItemList);
            }

        }
        /// <summary>
        /// Method is used to Show or Hide group of Item(s) depending on the value of the dataitem itemName
        /// compared with the specified value.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName"></param>
        /// <param name="value"></param>
        /// <param name="toShowOrHideItemList"></param>
        public void ShowOrHideIfValueLessorThan<T>(string itemName, T value, params string[] toShowOrHideItemList) where T : IConvertible, IComparable
        {
            if (IsValueLessorThan(itemName, value))
            {
                ShowItems(toShowOrHideItemList);
            }
            else
            {
                HideItems(toShowOrHideItemList);
            }
        }

        /// <summary>
        /// Method is used to Enable the items if the value of the DataItem ItemName is equal to any of the specified value.
        /// Otherwise disable the items.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName"></param>
        /// <param name="values"></param>
        /// <param name="toEnableOrDisableItemList"></param>
        public void EnableOrDisableIfValueMatchOne<T>(string itemName, T[] values, params string[] toEnableOrDisableItemList) where T : IConvertible, IComparable
        {
            if (IsValuesEqualsTo(itemName, values))
            {
                EnableItems(toEnableOrDisableItemList);
            }
            else
            {
                DisableItems(toEnableOrDisableItemList);
            }
        }

        /// <summary>
        /// Method is used to Enable the items if the value of the DataItem ItemName is not equal to any of the specified value.
        /// Otherwise disable the items.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName"></param>
        /// <param name="values"></param>
        /// <param name="toEnableOrDisableItemList"></param>
        public void EnableOrDisableIfValueNotMatchOne<T>(string itemName, T[] values, params string[] toEnableOrDisableItemList) where T : IConvertible, IComparable
        {
            // Matching any value disables, and no match enables.
            if (IsValuesEqualsTo(itemName, values))
            {
                DisableItems(toEnableOrDisableItemList);
            }
            else
            {
                EnableItems(toEnableOrDisableItemList);
            }
        }

        /// <summary>
        /// Method is used to Enable the items if the device value of the DataItem Name is equal to the specified value.
        /// Otherwise disable the items.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName"></param>
        /// <param name="value"></param>
        /// <param name="toEnableItemList"></param>
        public void EnableOrDisableIfDeviceValueEqualsTo<T>(string itemName, T value, params string[] toEnableItemList) where T : IConvertible, IComparable
        {
            if (Device.IsDeviceValueEqualsTo<T>(itemName, value))
            {
                EnableItems(toEnableItemList);
            }
            else
            {
                DisableItems(toEnableItemList);
            }
        }

        /// <summary>
        /// Method is used to check whether the dataitem value of type T is equal to any of the provided list.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName"></param>
        /// <param name="values"></param>
        /// <returns></returns>
        public bool IsValuesEqualsTo<T>(string itemName, T[] values) where T : IConvertible, IComparable
        {
            bool _isItemValueEquals = false;
            if (IsItemExists(itemName))
            {                                
                DataItem item = GetItem(itemName);
                
                // Converting the value from any of supported values to T type.
                // By default the max possible type is considered as double.
                T _itemValue = ConvertTo<T>(item.Value);
                // Every value is compared, without stopping at the first match; an empty array
                // gives false.
                foreach (T value in values)
                {
                    if (value.CompareTo(_itemValue) == 0)
                        _isItemValueEquals = true;
                }
                return _isItemValueEquals;
            }
            // A missing item throws, so the MatchAny and MatchOne rules need the item to exist.
            throw new Exception();
        }

        /// <summary>
        /// Method is used to Show or Hide the group of Items based on dataItem (itemName)
        /// value is any of the specified values.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName"></param>
        /// <param name="values"></param>
        /// <param name="toShowOrHideItemList"></param>
        public void ShowOrHideIfValueMatchAny<T>(string itemName, T[] values, params string[] toShowOrHideItemList) where T : IConvertible, IComparable
        {
            if (IsValuesEqualsTo(itemName, values))
            {
                ShowItems(toShowOrHideItemList);
            }
            else
            {
                HideItems(toShowOrHideItemList);
            }
        }

        /// <summary>
        /// Method is used to Show or Hide the group of Items based on dataItem (itemName)
        /// value is not in any of the specified values.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName"></param>
        /// <param name="values"></param>
        /// <param name="toShowOrHideItemList"></param>
        public void ShowOrHideIfNotValueMatchAny<T>(string itemName, T[] values, params string[] toShowOrHideItemList) where T : IConvertible, IComparable
        {
            if (IsValuesEqualsTo(itemName, values))
            {
                HideItems(toShowOrHideItemList);
            }
            else
            {
                ShowItems(toShowOrHideItemList);
            }
        }

        /// <summary>
        /// Method is used to Enable or Disable the group of Items if the DataItem (itemName) data
        /// is between the supplied range (lowerRange to upperRange).
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName"></param>
        /// <param name="lowerRange"></param>
        /// <param name="upperRange"></param>
        /// <param name="toEnableOrDisableItemList"></param>
        public void EnableOrDisableIfValueBetween<T>(string itemName, T lowerRange, T upperRange, params string[] toEnableOrDisableItemList) where T : IConvertible, IComparable
        {
            if (IsValueWithInRange<T>(itemName, lowerRange, upperRange))
            {
                EnableItems(toEnableOrDisableItemList);
            }
            else
                DisableItems(toEnableOrDisableItemList);
        }


        /// <summary>
        /// Method is used to Show Items if the DataItem (itemName) data
        /// is between the supplied range (lowerRange to upperRange).
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName"></param>
        /// <param name="lowerRange"></param>
        /// <param name="upperRange"></param>
        /// <param name="toShowOrHideItemList"></param>
        public void ShowOrHideIfValueBetween<T>(string itemName, T lowerRange, T upperRange, params string[] toShowOrHideItemList) where T : IConvertible, IComparable
        {
            if (IsValueWithInRange<T>(itemName, lowerRange, upperRange))
            {
                ShowItems(toShowOrHideItemList);
            }
            else
                HideItems(toShowOrHideItemList);
        }

        /// <summary>
        /// Method is used to Show the items if the value of the DataItem ItemName is equal to any of the specified value.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName"></param>
        /// <param name="values"></param>
        /// <param name="toShowItemList"></param>
        public void ShowIfValueMatchAny<T>(string itemName, T[] values, params string[] toShowItemList) where T : IConvertible, IComparable
        {
            if (IsValuesEqualsTo(itemName, values))
            {
                ShowItems(toShowItemList);
            }
        }

        /// <summary>
        /// Method is used to Hide the items if the value of the DataItem ItemName is equal to any of the specified value.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName"></param>
        /// <param name="values"></param>
        /// <param name="toHideItemList"></param>
        public void HideIfValueMatchAny<T>(string itemName, T[] values, params string[] toHideItemList) where T : IConvertible, IComparable
        {
            if (IsValuesEqualsTo(itemName, values))
            {
                HideItems(toHideItemList);
            }
        }

        /// <summary>
        /// Method is used to Enable the group of controls depending on the value of the dataitem itemName
        /// compared with the specified value.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName"></param>
        /// <param name="value"></param>
        /// <param name="toEnableOrDisableGroupList"></param>
        public void EnableOrDisableGroupsIfValueEqualsTo<T>(string itemName, T value, params string[] toEnableOrDisableGroupList) where T : IConvertible, IComparable
        {
            if (IsValueEquals(itemName, value))
            {
                EnableGroups(toEnableOrDisableGroupList);
            }
            else
            {
                DisableGroups(toEnableOrDisableGroupList);
            }
        }

        /// <summary>
        /// Method is used to Enable the group of controls depending on the device value of the dataitem name
        /// compared with the specified value.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName"></param>
        /// <param name="value"></param>
        /// <param name="toEnableOrDisableGroupList"></param>
        public void EnableOrDisableGroupsIfDeviceValueEqualsTo<T>(string itemName, T value, params string[] toEnableOrDisableGroupList) where T : IConvertible, IComparable
        {
            if (Device.IsDeviceValueEqualsTo<T>(itemName, value))
            {
                EnableGroups(toEnableOrDisableGroupList);
            }
            else
            {
                DisableGroups(toEnableOrDisableGroupList);
            }
        }

        /// <summary>
        /// Method is used to Show or Hide the group of controls depending on the value of the dataitem itemName
        /// compared with the specified value.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName"></param>
        /// <param name="value"></param>
        /// <param name="toShowOrHideGroupList"></param>
        public void ShowOrHideGroupsIfValueEqualsTo<T>(string itemName, T value, params string[] toShowOrHideGroupList) where T : IConvertible, IComparable
        {
            if (IsValueEquals(itemName, value))
            {
                ShowGroups(toShowOrHideGroupList);
            }
            else
            {
                HideGroups(toShowOrHideGroupList);
            }
        }

        /// <summary>
        /// Method is used to Show or Hide the group of controls depending on the value of the dataitem itemName
        /// compared with the specified value.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName"></param>
        /// <param name="value"></param>
        /// <param name="toShowOrHideGroupList"></param>
        public void ShowOrHideGroupsIfValueNotEqualsTo<T>(string itemName, T value, params string[] toShowOrHideGroupList) where T : IConvertible, IComparable
        {
            if (!IsValueEquals(itemName, value))
            {
                ShowGroups(toShowOrHideGroupList);
            }
            else
            {
                HideGroups(toShowOrHideGroupList);
            }
        }

        /// <summary>
        /// Method is used to enable the set of items based on the comparison of the Item Name with list values
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName"></param>
        /// <param name="values"></param>
        /// <param name="toEnableItemList"></param>
        public void EnableIfValueMatchOne<T>(string itemName, T[] values, params string[] toEnableItemList) where T : IConvertible, IComparable
        {
            if (IsValuesEqualsTo(itemName, values))
            {
                EnableItems(toEnableItemList);
            }
        }

        /// <summary>
        /// Method is used to disable the set of items based on the comparison of the Item Name with list values
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName"></param>
        /// <param name="values"></param>
        /// <param name="toDisableItemList"></param>
        public void DisableIfValueMatchOne<T>(string itemName, T[] values, params string[] toDisableItemList) where T : IConvertible, IComparable
        {
            if (IsValuesEqualsTo(itemName, values))
            {
                DisableItems(toDisableItemList);
            }
        }

        /// <summary>
        /// Method is used to check whether the dataitem value of type T is be between  upperRange and lowerRange.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemName"></param>
        /// <param name="lowerRange"></param>
        /// <param name="upperRange"></param>
        /// <returns></returns>
        public bool IsValueWithInRange<T>(string itemName, T lowerRange, T upperRange) where T : IConvertible, IComparable
        {
            if (IsItemExists(itemName))
            {
                //Getting the DataItem of the given ItemName from the BindableDataItemsCollection.
                //The list contains all the items based on which the control dependent on these items is affeccted accordingly.
                DataItem item = GetItem(itemName);
                // Converting the value from any of supported values to T type.
                // By default the max possible type is considered as double.
                T _itemValue = ConvertTo<T>(item.Value);
                // Both ends are inclusive: range 1 to 5 gives true for 1, 3 and 5, false for 0 and
                // 6.
                if (upperRange.CompareTo(_itemValue) >= 0 && lowerRange.CompareTo(_itemValue) <= 0)
                {
                    return true;
                }
                return false;

            }
            else
                throw new Exception();
        }

        #region * Dispose *

        public virtual void Cleanup()
        {
            UnSubscribe();
        }

        /// <summary>
        /// Method is used to set the object to be stored part of widget controller
        /// This object can be accessed part of any class that has instance of widget controller
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public void SetObject(string key, object value)
        {
            // An existing key is overwritten; null values are allowed, and GetObject returns null
            // for them and for unknown keys alike.
            if (_ObjectCollections.ContainsKey(key))
            {
                _ObjectCollections[key] = value;
            }
            else
            {
                _ObjectCollections.Add(key, value);
            }
        }

        /// <summary>
        /// Method is used to get the object set part of widget controller 
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public object GetObject(string key)
        {
            if (_ObjectCollections.ContainsKey(key))
                return _ObjectCollections[key];
            else
                return null;
        }

        public virtual void SetState(string stateName)
        {
        }
        public virtual void SetControlState(string itemName, bool value)
        {
            IControl control = GetControl(itemName);

            if (control != null)
            {
                control.Enabled = value;
            }
        }
        /// <summary>
        /// Method is used for menu use case operation
        /// </summary>
        /// <param name="UseCase"></param>
        public virtual void Launchusecase(string UseCase)
        {

        }
        /// <summary>
        /// Method is used to perform the state defintion changes
        /// </summary>
        /// <param name="stateName"></param>
        public void PublishState(string stateName)
        {
            // GetElement is called without checking ContainsElement first, and a null result is
            // logged and ignored.
            StatesDefinition statesDefinition =
                     Definition.GetElement("States") as StatesDefinition;

            if (statesDefinition == null)
            {
                Log.Info("Could not get states defintion " + stateName + " on widget " + Definition.Name);
                return;
            }

            StateDefinition stateDefinition = statesDefinition.GetElement(stateName) as StateDefinition;

            if (stateDefinition == null)
            {
                Log.Info("Could not get state defintion " + stateName + " on widget " + Definition.Name);
                return;
            }

            foreach (StateDefinition itemStateDefinition in stateDefinition.Children)
            {
                // Entries whose IncludeIf does not match the device features are skipped.
                if (!CanInclude(itemStateDefinition))
                    continue;

                // ItemStateDefinition entries change data items; every other entry is looked up as
                // a control by name.
                if (itemStateDefinition is ItemStateDefinition)
                {
                    DataItem dataItem = GetItem(itemStateDefinition.Name);

                    if (dataItem == null)
                        continue;

                    // Only properties the state mentions are set; the others keep their current
                    // values.
                    if (itemStateDefinition.IsEnableMentioned)
                    {
                        dataItem.Enabled = itemStateDefinition.Enabled;
                    }

                    if (itemStateDefinition.IsVisibleMentioned)
                    {
                        dataItem.Visible = itemStateDefinition.Visible;
                    }
                }
                else
                {
                    IControl control = GetControl(itemStateDefinition.Name);

                    if (control == null)
                        continue;

                    if (itemStateDefinition.IsEnableMentioned)
                    {
                        control.Enabled = itemStateDefinition.Enabled;
                    }

                    if (itemStateDefinition.IsVisibleMentioned)
                    {
                        control.Visible = itemStateDefinition.Visible;
                    }
                }
            }
        }

        public void Close()
        {
            foreach (IWidgetMediator widgetMediator in MediatorCollection)
            {
                widgetMediator.BeforeCloseWidget();
            }

            UnSubscribe();
            // The handler is removed from the language event here, though this class never adds
            // it.
            ResourceProvider.LanguageChanged -= ResourceProvider_LanguageChanged;

            // Pending async reads for this session are cancelled last, after subscriptions are
            // removed.
            CancelRequests();
        }

        public event HelpTextChangedDelegate HelpTextChanged
        {
            add
            {
                _HelpTextChanged += value;
            }
            remove
            {
                _HelpTextChanged -= value;
            }
        }

        public void ShowControlHelp(string text)
        {
            if (_HelpTextChanged != null)
            {
                _HelpTextChanged(text);
            }
        }

        public event HelpLabelChangedDelegate HelpLabelChanged
        {
            add
            {
                _HelpLabelChanged += value;
            }
            remove
            {
                _HelpLabelChanged -= value;
            }
        }

        public void ShowControlLabel(string text)
        {
            if (_HelpLabelChanged != null)
            {
                _HelpLabelChanged(text);
            }
        }

        public void SaveToPDF()
        {
            if (_SaveAsPDF != null)
            {
                _SaveAsPDF();
            }
        }

        public event SaveToPDFDelegate SaveAsPDF
        {
            add
            {
                _SaveAsPDF += value;
            }
            remove
            {
                _SaveAsPDF -= value;
            }
        }

        public void Print()
        {
            if (_OnPrint != null)
            {
                _OnPrint();
            }
        }

        public event PrintDelegate OnPrint
        {
            add
            {
                _OnPrint += value;
            }
            remove
            {
                _OnPrint -= value;
            }
        }


        public void OnNext()
        {
            foreach (IWidgetMediator widgetMediator in MediatorCollection)
            {
                widgetMediator.OnNext();
            }
        }

        public void OnBack()
        {
            foreach (IWidgetMediator widgetMediator in MediatorCollection)
            {
                widgetMediator.OnBack();
            }
        }

        /// <summary>
        /// Method is used to notify all the mediators for the Widget Finish Operation.
        /// </summary>
        public void OnFinish()
        {
            foreach (IWidgetMediator widgetMediator in MediatorCollection)
            {
                // Each mediator gets BeforeCloseWidget right before its own OnFinish, not all
                // mediators first.
                widgetMediator.BeforeCloseWidget();
                widgetMediator.OnFinish();
            }
        }

        /// <summary>
        /// Method is used to notify all the mediators for the Widget Cancel Operation.
        /// </summary>
        public void OnCancel()
        {
            foreach (IWidgetMediator widgetMediator in MediatorCollection)
            {
                widgetMediator.BeforeCloseWidget();
                widgetMediator.OnCancel();
            }
        }

        /// <summary>
        /// Method is used to undo the edited values
        /// </summary>
        public void CancelChanges()
        {
            foreach (DataItem dataItem in _BindableItemCollection)
            {
                // Edits are undone in place from the last device value without a read; items never
                // read keep their value but stop being hot.
                if (dataItem.IsHot)
                {
                    // Revert the changes to Underlying Device Values for the incomplete user transactions
                    if (dataItem.DeviceValue != null)
                        dataItem.SetValue(dataItem.DeviceValue);

                    dataItem.IsHot = false;
                }
            }
        }

        public bool HandleErrorWarningMessages(WriteResponse writeResponse)
        {
            bool _ErrorMessageShown = HandleErrorWarningMessages(writeResponse.Status,writeResponse.ResultCollection);   
        
            return _ErrorMessageShown;
        }

        public bool HandleErrorWarningMessages(ResultItemsEventArgs eventArgs)
        {
            bool _ErrorMessageShown = HandleErrorWarningMessages(eventArgs.StatusCode,eventArgs.ItemResultCollection);

            return _ErrorMessageShown;
        }

        private bool HandleErrorWarningMessages(StatusCode writeStatus,ItemResultCollection resultCollection)
        {
            bool _ErrorMessageShown = false;
            StringBuilder errorMessage = new StringBuilder();
            StringBuilder warningMessage = new StringBuilder();

            foreach (ItemResult result in resultCollection)
            {
                // Results with no status message are skipped; the messages built here are never
                // shown, and the method always returns false.
                if (string.IsNullOrEmpty(result.StatusCode.Message))
                    continue;

                string paramLabel=  Device.GetLabelForItem(result.Name);
                string actionType = result.StatusCode.Classification;
                
                if (actionType == "Error")
                {
                    errorMessage.AppendLine(ResourceProvider.GetString("res_TransmitterRejected"));
                    errorMessage.AppendLine ( ResourceProvider.GetString("res_Parameter") + " : " + paramLabel + "\n"  + actionType + " : " + 
                                                                                                   ResourceProvider.GetString(result.StatusCode.Message));
                }

            }

            return _ErrorMessageShown;
        }

        public bool HandleErrorWarningMessages(ReadResponse readResponse)
        {
            bool _ErrorMessageShown = false;
            StringBuilder errorMessage = new StringBuilder();
            StringBuilder warningMessage = new StringBuilder();

            foreach (ItemValueResult result in readResponse.ResultCollection)
            {
                if (string.IsNullOrEmpty(result.StatusCode.Message))
                    continue;

                string paramLabel = Device.GetLabelForItem(result.Name);
                string actionType = result.StatusCode.Classification;

                if (actionType == "Error")
                {
                    errorMessage.AppendLine(ResourceProvider.GetString("res_Parameter") + " : " + paramLabel + "\n" +
                                                                                                    actionType + " : " +
                                                                                                    ResourceProvider.GetString(result.StatusCode.Message));
                }
                else if (actionType == "Warning")
                {
                    warningMessage.AppendLine(ResourceProvider.GetString("res_Parameter") + " : " + paramLabel + "\n" +
                                                                                                    actionType + " : " +
                                                                                                    ResourceProvider.GetString(result.StatusCode.Message));
                }
            }

            return _ErrorMessageShown;
        }


        /// <summary>
        /// Method is used to show an information message box
        /// </summary>
        /// <param name="message"></param>
        public virtual void ShowInfoMessage(string message)
        {
            if (!string.IsNullOrEmpty(message) && Frame != null && Frame.FrameUi != null)
            {
                Frame.FrameUi.ShowMessageBox (   message,
                                                            ResourceProvider.GetString("res_EDP300UIP"),
                                                            MessageBoxButton.OK,
                                                            MessageBoxImage.Asterisk);
            }
        }

        /// <summary>
        /// Method is used to show an error message box
        /// </summary>
        /// <param name="message"></param>
        public virtual void ShowErrorMessage(string message)
        {
            if (!string.IsNullOrEmpty(message) && Frame != null && Frame.FrameUi != null)
            {
                Frame.FrameUi.ShowMessageBox (    message, 
                                                             ResourceProvider.GetString("res_EDP300UIP"),
                                                             MessageBoxButton.OK,
                                                             MessageBoxImage.Hand);
            }
        }
        #endregion // Dispose

        #region * IDispose *

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposable)
        {
            if (disposable)
            {

                // Subscriptions are removed from the device, stopped and detached before the
                // collection is disposed and set to null; later calls that use _Subscriptions
                // without a null check throw.
                if (_Subscriptions != null)
                {
                    foreach (IDeviceDataSubscription subscription in _Subscriptions)
                    {
                        if (subscription == null)
                            continue;

                        Device.RemoveSubscription(subscription);
                        subscription.Unsubscribe();
                        subscription.DeviceSubscriptionEvent -= Subscription_DeviceSubscriptionEvent;
                    }
                    _Subscriptions.Dispose();
                    _Subscriptions = null;
                }

                if (_BindableItemCollection != null)
                {
                    // Item events are unhooked before disposal so the items no longer hold a
                    // reference back to this controller.
                    foreach (IDataItem dataItem in _BindableItemCollection)
                    {
                        if (dataItem == null )
                            continue;

                        if (dataItem is DataItem)
                        {
                            DataItem dataItemEntity = dataItem as DataItem;
                            dataItemEntity.UserChangedDataItem -= DataItem_UserChangedDataItem;
                            dataItemEntity.DeviceValueChanged -= DataItem_DeviceValueChanged;
                        }                        
                    }
                    _BindableItemCollection.Dispose();
                    _BindableItemCollection = null;
                }

                if (MediatorCollection != null)
                {
                    MediatorCollection.Dispose();
                    MediatorCollection = null;
                }

                if (_OperationCollection != null)
                {
                    _OperationCollection.Dispose();
                    _OperationCollection = null;
                }

                if (_ControlDictionary != null)
                {
                    foreach (List<IControl> controlList in _ControlDictionary.Values)
                    {
                        if (controlList != null)
                        {
                            foreach (IControl control in controlList)
                            {
                                if (control != null)
                                {
                                    // Each control is removed from the device before it is
                                    // disposed.
                                    Device.RemoveControl(control);
                                    control.Dispose();
                                }
                            }
                            controlList.Clear();
                        }
                    }
                    _ControlDictionary.Clear();
                    _ControlDictionary = null;

                }

                // Device is cleared last of the main parts because the subscription and control
                // steps above still need it.
                if (Device != null)
                    Device = null;

                if (_Definition != null)
                    _Definition = null;

                if (AsyncIO != null)
                {
                    AsyncIO.Dispose();
                    AsyncIO = null;
                }
            }
        }
        #endregion
    }
}
