/*
 * Acts as the client-side device: it loads its configuration, runs two polling loops, and serves
 * reads, writes, subscriptions, named variables, feature-driven control rules, formatters,
 * validators and widgets. Initialize has to run first. It loads the configurations, starts a
 * notification worker and a subscription thread, and then builds formatters and validators from
 * configuration sections. Reads and writes go through the data source, and their results are
 * pushed into variables that are created on demand by name. The worker drains a queue of changed
 * variables and refreshes a communication-status variable. The subscription thread executes due
 * subscriptions. Both loops run until Stop sets the shared stopped flag. Controls are indexed by
 * the feature names their rule expressions mention, so a feature change touches only the affected
 * controls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.ComponentModel;
using System.Diagnostics;
using SOLRELIO.Common;
using SOLRELIO.Data;
using SOLRELIO.Localization;
using SOLRELIO.Util;
using Wintellect.PowerCollections;
using SOLRELIO.Feature;
using SOLRELIO.UI;
using SOLRELIO.Network;
using InversionOfControl;
using SOLRELIO.Validators;
using SOLRELIO.Configuration;
using System.Collections.ObjectModel;
using System.Threading;

namespace SOLRELIO.Client
{
    public class ClientFDADevice : Device, IDevice
    {
        #region Class Variables
        //--------------------------------------------------------
        // Private / Protected Variables
        //--------------------------------------------------------
        private IFeatureManager _FeatureManager = null;
        /// <summary>
        /// Shared stop flag checked by the notify worker loop and the subscription thread on every
        /// pass. Stop sets it from another thread, and volatile makes that write visible to both
        /// loops without a lock.
        /// </summary>
        protected volatile Boolean _Isstopped = false;
        /// <summary>
        /// Application configuration loaded by InitializeUIConfiguration from
        /// _DeviceConfigurationPath. It is separate from FDADeviceConfiguration, which supplies
        /// variable, enumeration, unit and validator definitions.
        /// </summary>
        public DeviceConfiguration _Deviceconfiguration = null;
        protected string _DeviceName = null;
        protected string _DeviceConfigurationPath = null;
        /// <summary>
        /// Only stored and returned through OpMode; nothing else in this class reads it.
        /// </summary>
        private int _Opmode = 0;
        /// <summary>
        /// Variables whose change events are still to be raised. The notify worker dequeues one per
        /// pass, and this class takes no lock around the queue.
        /// </summary>
        private Queue<IVariable> _PublishChangeNotificationQueue = null;
        /// <summary>
        /// Maps a feature name to the controls whose EnableIf expression mentions it. The false
        /// argument makes the PowerCollections MultiDictionary keep one copy of a given control per
        /// key.
        /// </summary>
        MultiDictionary<String, IControl> _EnableIfdictionary = null;
        /// <summary>
        /// Same mapping for VisibleIf expressions. It is filled by RegisterControlWithRule and
        /// emptied by RemoveControl.
        /// </summary>
        MultiDictionary<String, IControl> _VisibleIfdictionary = null;
        /// <summary>
        /// Same mapping for IncludeIf expressions. A feature change re-initializes these controls
        /// instead of toggling a flag.
        /// </summary>
        MultiDictionary<String, IControl> _IncludeIfdictionary = null;
        /// <summary>
        /// Worker whose ProgressChanged handler raises variable change events. BackgroundWorker
        /// raises ProgressChanged on the synchronization context of the thread that started it, so
        /// starting it from the UI thread puts change events on the UI thread.
        /// </summary>
        protected BackgroundWorker _VariableChangeNotifyWorker = null;
        private Object _PriorityLock = new Object();
        #endregion
        
        #region Constructor and Initialization
        //--------------------------------------------------------
        // Constructor and Initialization
        //--------------------------------------------------------
        public ClientFDADevice(IDPIContainer container, IDataSource dataSource)
            : base(container, dataSource)
        {
            // Every collection is created here, so registration and lookup methods work before
            // Initialize runs. This also replaces the variable collection made by the field
            // initializer.
            WidgetCollection = new DeviceWidgetCollection();
            _PublishChangeNotificationQueue = new Queue<IVariable>();
            _EnableIfdictionary = new MultiDictionary<String, IControl>(false);
            _VisibleIfdictionary = new MultiDictionary<String, IControl>(false);
            _IncludeIfdictionary = new MultiDictionary<String, IControl>(false);
            _SubscriptionCollection = new DeviceDataSubscriptionCollection();
            _Formatters = new Dictionary<string, IValueFormatter>();
            _Validators = new Dictionary<string, IValidator>();
            _VariableCollection = new VariableCollection();
        }

        /// <summary>
        /// The order matters. InitializeFormatters prefers _Deviceconfiguration, which
        /// InitializeUIConfiguration creates. Both loops must be running before anything is queued
        /// or subscribed.
        /// </summary>
        public virtual void Initialize()
        {
            InitializeDeviceConfiguration();
            InitializeUIConfiguration();
            InitializeSubscriptionThread();
            InitializeFormatters();
            InitializeValidators();
        }

        public virtual void InitializeUIConfiguration()
        {
            // A load failure is logged and asserted in debug builds but not rethrown. The
            // configuration object is still assigned first, so later steps see a non-null but
            // possibly partly loaded _Deviceconfiguration.
            try
            {
                _Deviceconfiguration = new DeviceConfiguration();
                Log.Info("Loading Device Configuration " + _DeviceConfigurationPath);
                _Deviceconfiguration.Load(_DeviceConfigurationPath);
            }
            catch (Exception e)
            {             
                Debug.Assert(false, e.Message);
                Log.Error("Failed to load device application configuration file" + _DeviceConfigurationPath, e);
            }
        }
        /// <summary>
        /// Starts the notify worker and then a dedicated subscription thread with a unique name.
        /// The caller blocks until that thread reports it has started.
        /// </summary>
        public virtual void InitializeSubscriptionThread()
        {
            // Clearing the flag lets the loops run again after an earlier Stop. Without it, both
            // would exit at once.
            _Isstopped = false;
            _VariableChangeNotifyWorker = new BackgroundWorker();
            _VariableChangeNotifyWorker.WorkerSupportsCancellation = true;
            _VariableChangeNotifyWorker.WorkerReportsProgress = true;
            _VariableChangeNotifyWorker.DoWork += new DoWorkEventHandler(_VariableChangeNotifyWorker_DoWork);
            _VariableChangeNotifyWorker.ProgressChanged += new ProgressChangedEventHandler(_VariableChangeNotifyWorker_ProgressChanged);
            _VariableChangeNotifyWorker.RunWorkerAsync();

            var subscriptionThread = new Thread(new ThreadStart(SubscriptionThread));
            subscriptionThread.Name = "Subscription Thread:" + Guid.NewGuid().ToString();
            subscriptionThread.Start();
            // Polls every 5 ms until SubscriptionThread sets _SubscriptionStarted as its first
            // statement, so Initialize does not return before the loop is live.
            while (_SubscriptionStarted == false)
            {
                System.Threading.Thread.Sleep(5);
            }
        }

        public virtual void LoadWidget()
        {
        }

        #endregion

        #region Properties
        //--------------------------------------------------------
        // Properties
        //--------------------------------------------------------
        public virtual IConditionManager ConditionManager { get; set; }

        /// <summary>
        /// May be null until it is assigned, InitializeFeatures runs, or IsFeatureEnabled or
        /// IsFeatureSetMatch creates one lazily.
        /// </summary>
        public virtual IFeatureManager FeatureManager
        {
            get
            {
                return _FeatureManager;
            }
            set
            {
                _FeatureManager = value;
            }
        }

        public object DeviceIcon { get; protected set; }
        public object ConnectionTypeIcon { get; protected set; }
        public virtual void CloseWidgetSet()
        {
        }

        public virtual void LaunchLauncher(string launcherName)
        {
        }

        public virtual void PrepareToMainWindowClose(ref ObservableCollection<string> statusCollection)
        {
        }

        private string _DisplayName = string.Empty;
        /// <summary>
        /// The setter raises PropertyChanged so that bindings on DisplayName refresh. Subclasses
        /// set it through the protected setter.
        /// </summary>
        public string DisplayName
        {
            get
            {
                return _DisplayName;
            }
            protected set
            {
                _DisplayName = value;
                OnPropertyChanged("DisplayName");
            }
        }

        /// <summary>
        /// The setter replaces the application configuration without disposing the previous object;
        /// Dispose later disposes whichever one is current.
        /// </summary>
        public DeviceConfiguration DeviceConfiguration
        {
            get
            {
                return _Deviceconfiguration;
            }
            set
            {
                _Deviceconfiguration = value;
            }
        }

        public string DeviceName
        {
            get
            {
                return _DeviceName;
            }
        }

        public string DeviceConfigurationPath
        {
            get
            {
                return _DeviceConfigurationPath;
            }
            set
            {
                _DeviceConfigurationPath = value;
            }
        }

        /// <summary>
        /// Plain stored value; see the field note.
        /// </summary>
        public int OpMode
        {
            get
            {
                return _Opmode;
            }
            set
            {
                _Opmode = value;
            }
        }
        private int _Keepaliveinterval = 1000;
        /// <summary>
        /// Defaults to 1000 and is only stored here; this class does not use it in any loop.
        /// </summary>
        public int KeepAliveInterval
        {
            get
            {
                return _Keepaliveinterval;
            }
            set
            {
                _Keepaliveinterval = value;
            }
        }
        private string _WidgetSetName = string.Empty;
        public string WidgetSetName
        {
            get
            {
                return _WidgetSetName;
            }
            set
            {
                _WidgetSetName = value;
            }
        }

        /// <summary>
        /// Counts only subscriptions registered through AddSubscription or GetOrCreateSubscription.
        /// The count is read without taking _SubscriptionLock.
        /// </summary>
        public int SubscriptionCount
        {
            get
            {
                return _SubscriptionCollection.Count;
            }
        }
        #endregion

        #region Public Methods
        //-------------------------------------------------------
        // Public Methods
        //-------------------------------------------------------
        public EnumerationDefinition GetEnumeration(string name)
        {
            // Delegates to FDADeviceConfiguration and does not consult the application
            // configuration.
            return FDADeviceConfiguration.GetEnumeration(name);
        }
        public override bool Equals(object obj)
        {
            // Two devices are equal when the other object is a ClientFDADevice with the same
            // DeviceID. Any other type, or null, compares unequal.
            ClientFDADevice devideId = obj as ClientFDADevice;
            if (devideId != null && devideId.DeviceID == DeviceID)
                return true;
            return false;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        #endregion

        #region Register UI and Evaluate in RegisterUi
        //-------------------------------------------------------
        // Register UI and Evaluate in RegisterUi
        //-------------------------------------------------------
        #region RegisterUI methods
        public void RemoveAllWidgets()
        {
            WidgetCollection.Clear();
        }

        /// <summary>
        /// On first use this creates a FeatureManager bound to this device through the property
        /// setter, which fills _FeatureManager, and then queries the field.
        /// </summary>
        public virtual bool IsFeatureEnabled(string name)
        {
            if (this.FeatureManager == null)
            {
                this.FeatureManager = new FeatureManager(this);
            }
            return _FeatureManager.IsFeatureEnabled(name);
        }

        /// <summary>
        /// Evaluates a rule expression against current feature states. RefreshControl and
        /// FeatureChanged call it for every EnableIf, VisibleIf and IncludeIf expression.
        /// </summary>
        public virtual bool IsFeatureSetMatch(string expressionString)
        {
            if (this.FeatureManager == null)
            {
                this.FeatureManager = new FeatureManager(this);
            }
            return _FeatureManager.IsFeatureSetMatch(expressionString);
        }

        public VariableDefinition GetVariableDefinition(string name)
        {
            // The name is checked by Guard before any lookup.
            Guard.StringNotNullOrEmpty(name, "name");
            // Returns null at each missing step: no FDA configuration, no "variableSection", no
            // element with that name, or an element that is not a VariableDefinition.
            if (_FDADeviceConfiguration == null)
            {
                return null;
            }

            SOLRELIO.Configuration.Section section = FDADeviceConfiguration.GetSection("variableSection");
            if (section == null)
            {
                return null;
            }
            SOLRELIO.Configuration.IConfigurationElement element = section.GetElement(name);
            if (element == null || !(element is VariableDefinition))
            {
                return null;
            }
            return element as VariableDefinition;
        }
        /// <summary>
        /// Uses Convert.ChangeType, which throws InvalidCastException, FormatException or
        /// OverflowException when the value cannot become T. For example,
        /// ConvertTo&lt;int&gt;("42") gives 42 and ConvertTo&lt;int&gt;(3.7) gives 4.
        /// </summary>
        public T ConvertTo<T>(object sourceValue) where T : System.IConvertible
        {
            return (T)System.Convert.ChangeType(sourceValue, typeof(T));
        }
        /// <summary>
        /// Reads one item by name through Read(string, out object) and converts the value to T.
        /// </summary>
        public T ReadValue<T>(string itemName) where T : System.IConvertible
        {
            Util.Guard.ArgumentNotNullOrEmptyString(itemName, "itemName");
            object value = null;           
            SOLRELIO.Common.StatusCode status = this.Read(itemName, out value);
            if (SOLRELIO.Common.StatusCode.IsGood(status) && value != null)
            {
                return ConvertTo<T>(value);
            }
            // A bad status or a null value yields integer 0 converted to T. ReadValue<bool> then
            // gives false, ReadValue<double> gives 0.0 and ReadValue<string> gives "0", the same
            // as a real zero reading.
            return ConvertTo<T>(0);
        }
        /// <summary>
        /// Each comparison calls value.CompareTo(device reading), so the operand order is reversed.
        /// IsDeviceValueEqualsTo is true when the reading equals value.
        /// </summary>
        public bool IsDeviceValueEqualsTo<T>(string itemName, T value) where T : System.IConvertible, System.IComparable
        {
            return (value.CompareTo(ReadValue<T>(itemName)) == 0);
        }

        public bool IsDeviceValueGreaterThan<T>(string itemName, T value) where T : System.IConvertible, System.IComparable
        {
            // For example, with a reading of 10 and value 5, 5.CompareTo(10) is negative, so the
            // method reports that the device value is greater than 5.
            return (value.CompareTo(ReadValue<T>(itemName)) < 0);
        }

        public bool IsDeviceValueLessorThan<T>(string itemName, T value) where T : System.IConvertible, System.IComparable
        {
            // True when value is greater than the reading, that is, when the reading is less than
            // value.
            return (value.CompareTo(ReadValue<T>(itemName)) > 0);
        }

        public bool IsDeviceValueGreaterThanOrEqualTo<T>(string itemName, T value) where T : System.IConvertible, System.IComparable
        {
            // True when the reading is greater than or equal to value; a reading of 5 against 5
            // gives 0, which passes.
            return (value.CompareTo(ReadValue<T>(itemName)) <= 0);
        }

        public bool IsDeviceValueLessorThanOrEqualTo<T>(string itemName, T value) where T : System.IConvertible, System.IComparable
        {
            // True when the reading is less than or equal to value.
            return (value.CompareTo(ReadValue<T>(itemName)) >= 0);
        }
        #endregion
        public void Stop()
        {
            // Logged at Fatal level so that the stop appears in the log whatever the configured
            // threshold.
            Log.Fatal(" Stop called. _Isstopped is true ");
            // Set first so both loops exit at their next check and the subscription thread stops
            // executing subscriptions mid-pass.
            _Isstopped = true;
            //This is to release the Engine , if its running.
            Disconnect();
            // Runs after Disconnect, so subscriptions are unsubscribed after the data source has
            // already been disconnected and the variables closed.
            RemoveAllSubscription();
        }

        /// <summary>
        /// Indexes the control under every feature name its EnableIf, VisibleIf and IncludeIf
        /// expressions mention. For example, EnableIf over features A and B stores the control
        /// under A and under B. Controls without a Definition are ignored, and the Contains checks
        /// prevent a second registration from adding duplicates.
        /// </summary>
        public void RegisterControlWithRule(IControl control)
        {
            if (control.Definition != null)
            {
                if (!string.IsNullOrEmpty(control.Definition.EnableIf))
                {
                    ExpressionParser parser = new ExpressionParser(control.Definition.EnableIf);
                    foreach (string feature in parser.FeatureList)
                    {
                        if (!_EnableIfdictionary.Contains(feature, control))
                        {
                            _EnableIfdictionary.Add(feature, control);
                        }
                    }
                }
                if (!string.IsNullOrEmpty(control.Definition.VisibleIf))
                {
                    ExpressionParser parser = new ExpressionParser(control.Definition.VisibleIf);
                    foreach (string feature in parser.FeatureList)
                    {
                        if (!_VisibleIfdictionary.Contains(feature, control))
                        {
                            _VisibleIfdictionary.Add(feature, control);
                        }
                    }
                }
                if (!string.IsNullOrEmpty(control.Definition.IncludeIf))
                {
                    ExpressionParser parser = new ExpressionParser(control.Definition.IncludeIf);
                    foreach (string feature in parser.FeatureList)
                    {
                        if (!_IncludeIfdictionary.Contains(feature, control))
                        {
                            _IncludeIfdictionary.Add(feature, control);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Re-evaluates every registered control. A control stored under several features appears
        /// once per key in Values, so it is evaluated once per key.
        /// </summary>
        public void RefreshControl()
        {
            IControl control;
            foreach (var controlCollection in _EnableIfdictionary.Values)
            {
                control = controlCollection;
                if (!string.IsNullOrEmpty(control.Definition.EnableIf))
                {
                    control.Enabled = this.IsFeatureSetMatch(control.Definition.EnableIf);
                }
            }

            // IncludeIf and VisibleIf both write Visible. The VisibleIf pass runs last, so its
            // result wins for a control that has both expressions.
            foreach (var controlCollection in _IncludeIfdictionary.Values)
            {
                control = controlCollection;
                if (!string.IsNullOrEmpty(control.Definition.IncludeIf))
                {
                    control.Visible = this.IsFeatureSetMatch(control.Definition.IncludeIf);
                }
            }

            foreach (var controlCollection in _VisibleIfdictionary.Values)
            {
                control = controlCollection as IControl;
                if (!string.IsNullOrEmpty(control.Definition.VisibleIf))
                {
                    control.Visible = this.IsFeatureSetMatch(control.Definition.VisibleIf);
                }
            }
        }

        /// <summary>
        /// Updates only controls indexed under the changed feature names. A control listed under
        /// two changed features is re-evaluated twice. Each control is wrapped in its own try
        /// block, so one failing control does not stop the rest.
        /// </summary>
        public void FeatureChanged(List<string> features)
        {
            IControl control;
            foreach (var featureName in features)
            {
                if (_EnableIfdictionary.ContainsKey(featureName))
                {
                    foreach (var controlCollection in _EnableIfdictionary[featureName])
                    {
                        control = controlCollection;
                        if (!string.IsNullOrEmpty(control.Definition.EnableIf))
                        {
                            try
                            {
                                control.Enabled = this.IsFeatureSetMatch(control.Definition.EnableIf);
                            }
                            catch (Exception e)
                            {
                                Debug.Assert(false, e.Message);
                                Log.Error("Exception while setting control Enabled based on Feature", e);
                            }
                        }
                    }
                }

                if (_VisibleIfdictionary.ContainsKey(featureName))
                {
                    foreach (var controlCollection in _VisibleIfdictionary[featureName])
                    {
                        control = controlCollection;
                        if (!string.IsNullOrEmpty(control.Definition.VisibleIf))
                        {
                            try
                            {
                                control.Visible = this.IsFeatureSetMatch(control.Definition.VisibleIf);
                            }
                            catch (Exception e)
                            {
                                Debug.Assert(false, e.Message);
                                Log.Error("Exception while setting control Visible based on Feature", e);
                            }
                        }
                    }
                }

                // IncludeIf controls are re-initialized rather than having Visible set as
                // RefreshControl does; the control's Initialize decides what an include rule
                // means.
                if (_IncludeIfdictionary.ContainsKey(featureName))
                {
                    foreach (var controlCollection in _IncludeIfdictionary[featureName])
                    {
                        control = controlCollection;
                        if (!string.IsNullOrEmpty(control.Definition.IncludeIf))
                        {
                            try
                            {
                                control.Initialize();
                            }
                            catch (Exception e)
                            {
                                Debug.Assert(false, e.Message);
                                Log.Error("Exception Includeif Initialization", e);
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Finds the keys to remove by re-parsing the control's current expressions. Entries are
        /// removed only under the features those expressions name now, so the expressions should be
        /// the same as at registration.
        /// </summary>
        public void RemoveControl(IControl control)
        {
            // Values.Contains scans every key's collection. It is a cheap guard that skips parsing
            // for controls that were never registered here.
            if (_EnableIfdictionary.Values.Contains(control))
            {
                if (control.Definition != null && !string.IsNullOrEmpty(control.Definition.EnableIf))
                {
                    ExpressionParser parser = new ExpressionParser(control.Definition.EnableIf);
                    foreach (string feature in parser.FeatureList)
                    {
                        if (_EnableIfdictionary.Contains(feature, control))
                        {
                            if (!_EnableIfdictionary.Remove(feature, control))
                            {
                                Log.Debug(string.Format("ClientFDADevice::RemoveControl: Failed to remove the Control {0} from the Enable If dictionary", control.Definition.Name));
                            }
                        }
                    }             
                }
            }
        
            //------------------------visible if
            if (_VisibleIfdictionary.Values.Contains(control))
            {
                if (control.Definition != null && !string.IsNullOrEmpty(control.Definition.VisibleIf))
                {
                    ExpressionParser parser = new ExpressionParser(control.Definition.VisibleIf);
                    foreach (string feature in parser.FeatureList)
                    {
                        if (_VisibleIfdictionary.Contains(feature, control))
                        {
                            if (!_VisibleIfdictionary.Remove(feature, control))
                            {
                                Log.Debug(string.Format("ClientFDADevice::RemoveControl: Failed to remove the Control {0} from the Visible If dictionary", control.Definition.Name));
                            }
                        }
                    }
                }
            }
          
            //------------------------include if
            if (_IncludeIfdictionary.Values.Contains(control))
            {
                if (control.Definition != null && !string.IsNullOrEmpty(control.Definition.IncludeIf))
                {
                    ExpressionParser parser = new ExpressionParser(control.Definition.IncludeIf);
                    foreach (string feature in parser.FeatureList)
                    {
                        if (_IncludeIfdictionary.Contains(feature, control))
                        {
                            if (!_IncludeIfdictionary.Remove(feature, control))
                            {
                                Log.Debug(string.Format("ClientFDADevice::RemoveControl: Failed to remove the Control {0} from the Include If dictionary", control.Definition.Name));
                            }
                        }
                    }
                }
            }
        }
        #endregion

        #region UI related methods and properties

        public DataItem CreateBindableDataItem(string dataItemName)
        {
            // Returns null for a blank name, a name with no variable definition, a failed resolve,
            // or a resolved object that is not a DataItem.
            if (!String.IsNullOrWhiteSpace(dataItemName))
            {
                IDataItem dataItem = null;
                var dataItemDefinition = GetVariableDefinition(dataItemName);

                if (dataItemDefinition == null)
                {
                    Log.Error("Could not found data item definition for " + dataItemName);
                    return null;
                }

                // Maps the definition's TypeOf name to a concrete type from
                // FDADeviceConfiguration. That type is the implementation the container builds.
                var typeOf = FDADeviceConfiguration.GetConfigElementType(dataItemDefinition.TypeOf);
                // A fresh container per call supplies the definition, this device and the resource
                // provider by name, so the data item's constructor can take them as dependencies.
                var container = new InversionOfControl.CompactContainer();               
              
                container.AddComponentInstance("dataItemDefinition", typeof(VariableDefinition), dataItemDefinition);
                container.AddComponentInstance("device", typeof(IDevice), this);
                container.AddComponentInstance("stringProvider", typeof(IResourceProvider), ResourceProvider);
                container.AddComponent("IBindableDataItem", typeof(IDataItem), typeOf);

                try
                {
                    // Resolution errors are logged and asserted but not thrown, and dataItem stays
                    // null.
                    dataItem = container.Resolve<IDataItem>();
                }
                catch (Exception e)
                {
                    Debug.Assert(false, e.Message);
                    Log.Error("Error while creating BindableDataItem: " + dataItemName, e);
                }
                return dataItem as DataItem;
            }
            return null;
        }

        public void InitializeFeatures()
        {
            // Always replaces any existing manager, including one created lazily by
            // IsFeatureEnabled, and then loads its features.
            _FeatureManager = new FeatureManager(this);
            _FeatureManager.InitializeFeatures();
        }

        /// <summary>
        /// False when no manager exists yet. Otherwise the manager decides.
        /// </summary>
        public bool IsFeatureInitialized()
        {
            bool initialized = false;
            if (_FeatureManager != null)
            {
                initialized = _FeatureManager.IsFeatureInitialized();
            }
            return initialized;
        }

        public DeviceInformationDefinition DeviceInformation
        {
            get
            {
                // Reads the application configuration on every access and needs
                // DeviceConfiguration to be set. It returns null when the section is missing or
                // the element is not a DeviceInformationDefinition.
                var section = this.DeviceConfiguration.GetSection("deviceInformationSection");
                if (section != null)
                {
                    var definition = section.GetElement("DeviceInformation") as DeviceInformationDefinition;
                    return definition;
                }
                return null;
            }
        }

        public ControlDefinition GetSnippetDefinition(string name)
        {
            // Snippet definitions live in the application configuration's "snippetsSection"; a
            // name that is missing or of another element type gives null.
            var section = this.DeviceConfiguration.GetSection("snippetsSection");
            if (section != null)
            {
                return section.GetElement(name) as ControlDefinition;
            }
            return null;
        }
        #endregion

        #region Variable Changed
        //-------------------------------------------------------
        // Variable Changed
        //-------------------------------------------------------
        public Queue<IVariable> PublishChangeNotificationQueue
        {
            get
            {
                return _PublishChangeNotificationQueue;
            }
            set
            {
                _PublishChangeNotificationQueue = value;
            }
        }

        /// <summary>
        /// Runs on the worker's thread until _Isstopped is set. While the queue holds items, it
        /// dequeues one per pass, hands it to ProgressChanged, and sleeps 1 ms. When the queue is
        /// empty, it checks the status timer and sleeps 3 ms.
        /// </summary>
        protected virtual void _VariableChangeNotifyWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            HiPerfTimer timer = new HiPerfTimer();
            // The status timer is restarted with this same value after each refresh.
            int DEVICE_COMMUNICATION_TIMEOUT = 4000;
            timer.Start(DEVICE_COMMUNICATION_TIMEOUT);
            while (!_Isstopped)
            {
                if (PublishChangeNotificationQueue != null && PublishChangeNotificationQueue.Count > 0)
                {
                    // ReportProgress carries the variable as UserState. The change event is then
                    // raised in _VariableChangeNotifyWorker_ProgressChanged, not on this thread.
                    IVariable variable = PublishChangeNotificationQueue.Dequeue();
                    _VariableChangeNotifyWorker.ReportProgress(0, variable);
                    System.Threading.Thread.Sleep(1);
                }
                else
                {
                    // The timer is checked only when the queue is empty, so a queue that never
                    // drains delays the status refresh.
                    if (timer.IsExpired)
                    {
                        if (DataSource != null)
                        {
                            var status = DataSource.GetCommunicationStatus();
                            // The status is stored in a variable named
                            // "DeviceCommunicationStatus", created on first use. Its change event
                            // is raised directly on this worker thread rather than through
                            // ReportProgress.
                            var variable = GetOrCreateVariable("DeviceCommunicationStatus");
                            if (variable != null)
                            {
                                variable.UpdateValue(status);
                                variable.FireValueChanged();
                            }
                        }
                        timer.Start(DEVICE_COMMUNICATION_TIMEOUT);
                    }
                    System.Threading.Thread.Sleep(3);
                }
            }
        }

        void _VariableChangeNotifyWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            try
            {
                // Ignores progress reports whose UserState is not an IVariable. Exceptions from
                // change handlers are logged and asserted but do not reach the worker.
                if (e != null && e.UserState != null && e.UserState is IVariable)
                {
                    IVariable variable = e.UserState as IVariable;
                    if (variable != null)
                        variable.FireValueChanged();
                }
            }
            catch (Exception excepObj)
            {
                Debug.Assert(false, excepObj.Message);
                Log.Fatal(" Exception in Variable Change " + excepObj.Message);
            }
        }

        #endregion
        
        #region Formatter
        //-------------------------------------------------------
        // Formatter
        //-------------------------------------------------------
        protected void InitializeFormatters()
        {
            // Prefers the application configuration's "formatterSection" and falls back to
            // FDADeviceConfiguration only when _Deviceconfiguration is null.
            Section formatters = null;
            if (_Deviceconfiguration != null)
            {
                formatters = _Deviceconfiguration.GetSection("formatterSection");
            }
            else
            {
                formatters = _FDADeviceConfiguration.GetSection("formatterSection");
            }
            if (formatters != null)
            {
                // Each FormatterDefinition names a type that is loaded, built with its
                // parameterless constructor, given this device and its definition, initialized,
                // and stored under the definition name. A later definition with the same name
                // replaces an earlier one, and a failing definition is logged and skipped.
                foreach (ElementDefinition formatter in formatters.Children)
                {
                    try
                    {
                        if (formatter is FormatterDefinition)
                        {
                            FormatterDefinition formatterDefinition = formatter as FormatterDefinition;
                            Type type = TypeLoader.LoadType(formatterDefinition.Type);
                            if (type != null)
                            {
                                IValueFormatter dataItemFormatter = Activator.CreateInstance(type) as IValueFormatter;
                                if (dataItemFormatter != null)
                                {
                                    dataItemFormatter.Device = this;
                                    dataItemFormatter.Definition = formatterDefinition;
                                    dataItemFormatter.Initialize();
                                    _Formatters[formatter.Name] = dataItemFormatter;
                                }
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        Debug.Assert(false, e.Message);
                        Log.Error("Error in initializing formatter ", e);
                    }
                }
            }
        }

        #endregion

        #region validators
        //-------------------------------------------------------
        // Validators
        //-------------------------------------------------------
        protected void InitializeValidators()
        {
            // Validators come only from FDADeviceConfiguration's "validatorSection". Unlike
            // formatters, they receive the device but not their definition.
            Section validatorsSection = null;
            if (_FDADeviceConfiguration != null)
            {
                validatorsSection = _FDADeviceConfiguration.GetSection("validatorSection");
            }
            if (validatorsSection != null)
            {
                foreach (ElementDefinition validator in validatorsSection.Children)
                {
                    try
                    {
                        if (validator is ValidatorDefinition)
                        {
                            ValidatorDefinition validatorDefinition = validator as ValidatorDefinition;
                            Type type = TypeLoader.LoadType(validatorDefinition.Type);
                            if (type != null)
                            {
                                // The type needs a parameterless constructor. A type that is not
                                // an IValidator is skipped silently because the as cast returns
                                // null.
                                IValidator dataItemValidator = Activator.CreateInstance(type) as IValidator;
                                if (dataItemValidator != null)
                                {
                                    dataItemValidator.Device = this;
                                    dataItemValidator.InitializeValidator();
                                    _Validators[validator.Name] = dataItemValidator;
                                }
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        Debug.Assert(false, e.Message);
                        Log.Error("Error in initializing formatter ", e);
                    }
                }
            }
        }

        #endregion
        
        #region Data Access Methods
        //-------------------------------------------------------
        // Data Access Methods
        //-------------------------------------------------------
        public StatusCode ReadUnitValueForDataItem(OperationContext context,
            Item item,
            out ItemValueResult value,
            out DiagnosticInfo diagnosticInfo)
        {
            // Reads the unit tied to an item: the item's tag must carry a "Unit" property, whose
            // Value names another item that is read instead. For example, a tag "Flow" whose Unit
            // value is "FlowUnit" reads "FlowUnit".
            Guard.ArgumentNotNull(item, "item");          
            FDAVariableDefinition definition = this.FDADeviceConfiguration.GetDataItemTag(item.Name);
            if (definition != null && definition.ContainsElement("Unit"))
            {
                PropertyDefinition unitDefinition = definition.GetElement("Unit") as PropertyDefinition;
                return ReadUnitItem(context, new Item(unitDefinition.Value), out value, out diagnosticInfo);
            }
            else
            {
                // Without a Unit property, the result is Bad with a null value and an empty
                // DiagnosticInfo.
                value = null;
                diagnosticInfo = new DiagnosticInfo();
                return StatusCode.Bad;
            }           
        }

        /// <summary>
        /// Follows a chain of definitions: item tag, then its Unit property, then the unit's tag,
        /// then its Enum property, then the enumeration definition. It returns the enumeration
        /// entry matching the unit value read. The status of the unit read is returned even when no
        /// entry matches, and enumDataValue then stays null.
        /// </summary>
        public StatusCode ReadUnitEnumItemForDataItem(OperationContext context,
            Item item,
            out EnumItem enumDataValue,
            out DiagnosticInfo diagnosticInfo)
        {
            Guard.ArgumentNotNull(item, "item");
            StatusCode status = StatusCode.Bad;
            enumDataValue = null;
            diagnosticInfo = null;
            ItemValueResult value = null;
            FDAVariableDefinition definition = this.FDADeviceConfiguration.GetDataItemTag(item.Name);
            // The unit value is read before the definitions are checked. If the read returned no
            // value, no enum item is looked up.
            status = ReadUnitValueForDataItem(context, item, out value, out diagnosticInfo);
            if (definition != null && definition.ContainsElement("Unit"))
            {
                PropertyDefinition unitDefinition = definition.GetElement("Unit") as PropertyDefinition;                
                FDAVariableDefinition enumValueDefinition = this.FDADeviceConfiguration.GetDataItemTag(unitDefinition.Value);
                if (enumValueDefinition != null && enumValueDefinition.ContainsElement("Enum"))
                {
                    PropertyDefinition enumDefinition = enumValueDefinition.GetElement("Enum") as PropertyDefinition;
                    EnumVariableDefinition element = (this.FDADeviceConfiguration.GetDataItemTag(enumDefinition.Value) as EnumVariableDefinition);
                    if (element != null && value != null && value.Value != null)
                    {
                        ElementDefinition def = null;
                        foreach (ElementDefinition enumElement in element.Children)
                        {
                            // Matching compares string forms. For example, a unit value of 3
                            // matches the child whose Value prints as "3", whatever the numeric
                            // types on either side.
                            if (enumElement.Value.ToString() == value.Value.ToString())
                            {
                                def = enumElement;
                                break;
                            }
                        }
                        if (def != null)
                        {
                            enumDataValue = new EnumItem(def.Name, def.Value, def.Label);
                        }
                    }
                }
            }
            return status;
        }

        /// <summary>
        /// Reads the unit item like any other item through the collection Read, which also updates
        /// its variable.
        /// </summary>
        public StatusCode ReadUnitItem(OperationContext context,
            Item item,
            out ItemValueResult value,
            out DiagnosticInfo diagnosticInfo)
        {
            Guard.ArgumentNotNull(item, "item");
            FDAVariableDefinition definition = this.FDADeviceConfiguration.GetDataItemTag(item.Name);
            return Read(context, item, out value, out diagnosticInfo);
        }

        /// <summary>
        /// Reads a batch through the data source. Each returned result that has a name is copied
        /// into the output and into its variable, creating the variable if needed. Results without
        /// a name are dropped, so output positions need not match input positions.
        /// </summary>
        public StatusCode Read(OperationContext context,
          ItemCollection itemsToRead,
          out ItemValueResultCollection valueResultCollection,
          out DiagnosticInfoCollection diagnosticInfoCollection)
        {
            var status = StatusCode.Good;
            valueResultCollection = new ItemValueResultCollection();
            diagnosticInfoCollection = new DiagnosticInfoCollection();
            Debug.Assert(_DataSource != null);
            // Arrays are preallocated to the input count. If the data source throws, they stay
            // full of nulls, so the method returns Bad with an empty result collection and a
            // diagnostic collection of nulls.
            ItemValueResult[] results = new ItemValueResult[itemsToRead.Count];
            DiagnosticInfo[] diagnosticInfos = new DiagnosticInfo[itemsToRead.Count];
            try
            {
                status = _DataSource.Read(context, itemsToRead, out results, out diagnosticInfos);
            }
            catch (Exception e)
            {
                Debug.Assert(false, e.Message);
                status = StatusCode.Bad;
                Log.Error("Error _DataSource.Read " + itemsToRead.ToString(), e);
                Debug.Assert(_DataSource != null);
            }
            foreach (ItemValueResult result in results)
            {
                if (result != null && !String.IsNullOrWhiteSpace(result.Name))
                {
                    var variable = GetOrCreateVariable(result.Name);
                    if (variable != null)
                    {
                        // UpdateValue stores the value but raises no change event here. Only the
                        // write path and the status refresh call FireValueChanged.
                        variable.UpdateValue(result);
                    }
                    valueResultCollection.Add(result);
                }
            }
            foreach (DiagnosticInfo di in diagnosticInfos)
            {
                diagnosticInfoCollection.Add(di);
            }
            return status;
        }

        /// <summary>
        /// Reads the items synchronously and returns the values read; null when the read fails.
        /// </summary>
        public ItemValueResultCollection ReadSync(OperationContext context,
          ItemCollection itemsToRead,
          out DiagnosticInfoCollection diagnosticInfoCollection)
        {
            ItemValueResultCollection valueResultCollection;
            StatusCode status = Read(context, itemsToRead, out valueResultCollection, out diagnosticInfoCollection);
            return StatusCode.IsGood(status) ? valueResultCollection : null;
        }

        /// <summary>
        /// Wraps one name in a one-item batch and returns the first result's value on a good
        /// status.
        /// </summary>
        public StatusCode Read(string FDAName, out object value)
        {
            Guard.StringNotNullOrEmpty(FDAName, "FDAName");
            DiagnosticInfoCollection diagnosticInfoCollection;
            ItemValueResultCollection valueResultCollection;
            var itemCollection = new ItemCollection();
            var status = StatusCode.Bad;
            value = null;
            try
            {
                var item = new Item();
                item.Name = FDAName;
                itemCollection.Add(item);
                value = null;
                status = Read(new OperationContext(), itemCollection, 
                    out valueResultCollection, out diagnosticInfoCollection);
                if (StatusCode.IsGood(status) && valueResultCollection != null)
                {
                    // An ArgumentOutOfRangeException from this lookup is caught below and reported
                    // as status code 5102 rather than Bad.
                    if (valueResultCollection[0]!=null)
                    value = valueResultCollection[0].Value;
                }
            }
            catch (ArgumentOutOfRangeException outofRangeException)
            {
                Debug.Assert(false, outofRangeException.Message);
                status = new StatusCode(5102);
                Log.Error("Error while reading items " + itemCollection.ToString(), outofRangeException);
            }
            catch (Exception e)
            {
                Debug.Assert(false, e.Message);
                status = StatusCode.Bad;
                Log.Error("Error while reading items " + itemCollection.ToString(), e);
            }
            return status;
        }

        /// <summary>
        /// Writes a batch through the data source. It forces Priority 1 on the caller's context
        /// object, then copies results and diagnostics. Variables take the written values for items
        /// that succeeded. Exceptions from the data source are not caught here.
        /// </summary>
        public virtual StatusCode Write(OperationContext context,
            ItemValueCollection itemsToWrite,
            out ItemResultCollection resultCollection,
            out DiagnosticInfoCollection diagnosticInfoCollection)
        {
            var status = StatusCode.Good;          
            diagnosticInfoCollection = new DiagnosticInfoCollection();
            resultCollection = new ItemResultCollection();
            Debug.Assert(_DataSource != null);
            ItemResult[] results = new ItemResult[itemsToWrite.Count];
            DiagnosticInfo[] diagnosticInfos = new DiagnosticInfo[itemsToWrite.Count];
            context.Priority = 1;          
            status = _DataSource.Write(context, itemsToWrite, ref results, ref diagnosticInfos);
            foreach (ItemResult result in results)
            {
                Debug.Assert(result != null);
                resultCollection.Add(result);            
            }
            // Variables are updated after all results are collected. They take the values sent,
            // not values read back.
            UpdateVariableCollection(itemsToWrite, resultCollection);
            foreach (DiagnosticInfo di in diagnosticInfos)
            {
                diagnosticInfoCollection.Add(di);
            }
              
            return status;
        }

        /// <summary>
        /// Writes one value at priority 1. When a per-item result exists, its status replaces the
        /// batch status.
        /// </summary>
        public StatusCode Write(string FDAName, object value)
        {
            Guard.StringNotNullOrEmpty(FDAName, "FDAName");
            ItemValueCollection itemsToWrite = new ItemValueCollection();
            ItemResultCollection resultCollection;
            DiagnosticInfoCollection diagnosticInfoCollection;
            StatusCode status = StatusCode.Bad;
            ItemValue item = new ItemValue();
            item.Name = FDAName;
            item.Value = value;
            itemsToWrite.Add(item);
            status = Write(new OperationContext() { Priority = 1 }, 
                itemsToWrite, out resultCollection, out diagnosticInfoCollection);
            if (resultCollection.Count > 0)
                status = resultCollection[0].StatusCode;
            return status;
        }

        /// <summary>
        /// Disconnects the data source when one is set and then always runs ShutDown. Variables
        /// made later by GetOrCreateVariable are new objects.
        /// </summary>
        public void Disconnect()
        {
            if (_DataSource != null)
            {
                _DataSource.Disconnect();
            }
            ShutDown();
        }

        /// <summary>
        /// Closes and disposes every variable before clearing the collection, so old references
        /// held elsewhere refer to closed variables. The feature manager is cleared but kept.
        /// </summary>
        public virtual void ShutDown()
        {
            foreach (IVariable variable in _VariableCollection)
            {
                variable.Close();
                variable.Dispose();
            }
            _VariableCollection.Clear();
            if(_FeatureManager!=null)
            _FeatureManager.Clear();
        }

        public IAsyncResult ReadAsync(OperationContext context,
          ItemCollection itemsToRead,
          DeviceReadCallback deviceReadcallback)
        {
            IAsyncResult result;
            // The wrapper updates variables from the response before the caller's callback runs,
            // on whichever thread the data source invokes it. The caller must supply a non-null
            // callback.
            result = _DataSource.ReadAsync(context, itemsToRead, delegate(ReadResponse readResponse)
               {
                   this.UpdateVariableCollection(readResponse.ResultCollection);
                   deviceReadcallback(readResponse);
               });
            return result;
        }

        /// <summary>
        /// Stores each named result in its variable, creating it if needed, without raising change
        /// events.
        /// </summary>
        public void UpdateVariableCollection(ItemValueResultCollection resultCollection)
        {
            IVariable variable;
            foreach (ItemValueResult itemValue in resultCollection)
            {
                if (itemValue != null && !String.IsNullOrWhiteSpace(itemValue.Name))
                {
                    variable = GetOrCreateVariable(itemValue.Name);                    
                    if (variable != null)
                    {
                        variable.UpdateValue(itemValue);
                    }
                }
            }
        }

        public void CancelRequests(Guid sessionID)
        {
           // Passes the session id straight to the data source; requests created with that session
           // can then be cancelled there.
           _DataSource.CancelRequests(sessionID);
        }
        public IAsyncResult WriteAsync(OperationContext context,
            ItemValueCollection itemsToWrite,
            DeviceWriteCallback deviceWriteCallback)
        {
            IAsyncResult result;
            // Async writes use the same forced priority of 1 as synchronous writes, set on the
            // caller's context object.
            context.Priority = 1;
            result = _DataSource.WriteAsync(context, itemsToWrite, delegate(WriteResponse writeResponse)
               {
                   this.UpdateVariableCollection(itemsToWrite, writeResponse.ResultCollection);
                   deviceWriteCallback(writeResponse);
               });
            return result;
        }

        /// <summary>
        /// Copies written values into variables only for results with a good status whose name has
        /// a VariableDefinition and appears in the written items with a non-null value. For each
        /// such variable, it raises the change event immediately.
        /// </summary>
        public void UpdateVariableCollection(ItemValueCollection itemsToWrite, ItemResultCollection results)
        {
            VariableDefinition varDef;
            IVariable variable;
            foreach (ItemResult itemResult in results)
            {
                Debug.Assert(itemResult != null);
                if (itemResult != null && StatusCode.IsGood(itemResult.StatusCode))
                {
                    varDef = GetVariableDefinition(itemResult.Name);
                    if (varDef != null)
                    {
                        variable = GetOrCreateVariable(itemResult.Name);
                        if (variable != null)
                        {
                            if (itemsToWrite.Contains(itemResult.Name))
                            {
                                if (itemsToWrite[itemResult.Name].Value != null)
                                {
                                    variable.UpdateValue(itemsToWrite[itemResult.Name].Value);
                                    variable.FireValueChanged();
                                }
                            }
                        }
                    }
                }
            }
        }
        #endregion

        #region Subscription Methods
        //-------------------------------------------------------
        // Subscription Methods
        //-------------------------------------------------------

        private DeviceDataSubscriptionCollection _SubscriptionCollection = null;
        /// <summary>
        /// Guards _SubscriptionCollection in the add, get-or-create, remove, pause-all, resume-all
        /// and snapshot methods. GetSubscription and SubscriptionCount read without it.
        /// </summary>
        private Object _SubscriptionLock = new Object();

        /// <summary>
        /// The name is a new GUID string. Like the named overloads, it only builds the
        /// subscription; it runs only after AddSubscription registers it.
        /// </summary>
        public IDeviceDataSubscription CreateSubscription()
        {
            return CreateSubscription(Guid.NewGuid().ToString());
        }

        public IDeviceDataSubscription CreateSubscription(string name)
        {
            var subscription = new DeviceDataIntervalSubscription(name, this);
            return subscription;
        }

        public IDeviceDataSubscription CreateSubscription(string name, Guid sessionID)
        {
            var subscription = new DeviceDataIntervalSubscription(name, this, sessionID);
            return subscription;
        }

        /// <summary>
        /// Check and insert happen under one lock, so concurrent callers with the same name get the
        /// same instance. AddSubscription re-enters the same lock on this thread.
        /// </summary>
        public IDeviceDataSubscription GetOrCreateSubscription(string name)
        {
            IDeviceDataSubscription subcription;
            lock (_SubscriptionLock)
            {
                if (_SubscriptionCollection.Contains(name))
                {
                    return GetSubscription(name);
                }
                else
                {
                    subcription = new DeviceDataIntervalSubscription(name, this);
                    AddSubscription(subcription);
                    return subcription;
                }
            }
        }

        public void AddSubscription(IDeviceDataSubscription subscription)
        {
            lock (_SubscriptionLock)
            {
                // Duplicates are ignored, so adding the same subscription twice leaves one entry.
                if (!_SubscriptionCollection.Contains(subscription))
                {
                    _SubscriptionCollection.Add(subscription);
                }
            }
        }

        public IDeviceDataSubscription GetSubscription(string name)
        {
            // Returns null for an unknown name.
            if (_SubscriptionCollection.Contains(name))
            {
                return _SubscriptionCollection[name];
            }
            return null;
        }

        /// <summary>
        /// Unsubscribe runs even if the subscription was not in the collection. Errors are logged
        /// and asserted, and the lock is still released.
        /// </summary>
        public void RemoveSubscription(IDeviceDataSubscription subscription)
        {
            lock (_SubscriptionLock)
            {
                try
                {
                    if (_SubscriptionCollection != null && _SubscriptionCollection.Contains(subscription))
                    {
                        _SubscriptionCollection.Remove(subscription);
                    }
                    subscription.Unsubscribe();
                }
                catch(Exception e)
                {
                    Debug.Assert(false, e.Message);
                    Log.Error("error while removing subscription", e);
                }
            }
        }

        public void RemoveSubscription(string subscriptionId)
        {
            IDeviceDataSubscription subscription = GetSubscription(subscriptionId);
            if (subscription != null)
            {
                RemoveSubscription(subscription);
            }
            //  just ignore if you can't find the subscription
        }

        public void PauseSubscription(IDeviceDataSubscription subscription)
        {
            // Pausing only unsubscribes; the subscription stays registered and
            // ResumeAllSubscription subscribes it again.
            subscription.Unsubscribe();
        }

        public void PauseSubscription(string subscriptionId)
        {
            IDeviceDataSubscription subscription = GetSubscription(subscriptionId);
            if (subscription != null)
            {
                subscription.Unsubscribe();
            }
            //  just ignore if you can't find the subscription
        }

        public void RemoveAllSubscription()
        {
            // The same lock as the other subscription methods; each removal takes it again, which
            // a Monitor lock allows on one thread.
            lock (_SubscriptionLock)
            {
                // Iterates a snapshot because RemoveSubscription changes _SubscriptionCollection,
                // which cannot be modified while it is being enumerated.
                foreach (IDeviceDataSubscription subscription in GetSubscriptions())
                {                
                    RemoveSubscription(subscription);
                }
            }
        }

        public void PauseAllSubscription()
        {
            // Unsubscribes every registered subscription in place under the lock. Nothing is
            // removed, so ResumeAllSubscription can undo it.
            lock (_SubscriptionLock)
            {
                foreach (IDeviceDataSubscription subscription in _SubscriptionCollection)
                {
                    subscription.Unsubscribe();
                }
            }
        }

        public void ResumeAllSubscription()
        {
            lock (_SubscriptionLock)
            {
                foreach (IDeviceDataSubscription subscription in _SubscriptionCollection)
                {
                    subscription.Subscribe();
                }
            }
        }

        /// <summary>
        /// Copies the collection under the lock, so callers can iterate while other threads add or
        /// remove subscriptions.
        /// </summary>
        private DeviceDataSubscriptionCollection GetSubscriptions()
        {
            DeviceDataSubscriptionCollection subscriptions = new DeviceDataSubscriptionCollection();
            lock (_SubscriptionLock)
            {
                foreach (IDeviceDataSubscription subscription in _SubscriptionCollection)
                {
                    subscriptions.Add(subscription);
                }
            }
            return subscriptions;
        }

        /// <summary>
        /// Set by SubscriptionThread as its first action. InitializeSubscriptionThread waits on it.
        /// </summary>
        private bool _SubscriptionStarted = false;

        /// <summary>
        /// Takes a fresh snapshot every pass and executes each active, expired subscription, then
        /// sleeps 5 ms. Update-once subscriptions that already updated are skipped. _Isstopped is
        /// rechecked before each execution, so Stop takes effect mid-pass. Each subscription has
        /// its own try block, so one failing subscription does not stop the others.
        /// </summary>
        private void SubscriptionThread()
        {
            _SubscriptionStarted = true;
            while (!_Isstopped)
            {
                try
                {
                    foreach (IDeviceDataSubscription subscription in GetSubscriptions())
                    {
                        if ((subscription.isUpdateOnce && subscription.UpdatedOnce))
                        {
                            continue;
                        }
                        try
                        {
                            if (subscription.IsActive && subscription.IsExpired && !_Isstopped)
                            {                             
                                subscription.Execute();                                
                            }
                        }
                        catch(Exception e)
                        {
                            Debug.Assert(false, e.Message);
                            Log.Error("Terminal Image Could not found", e);
                        }
                    }
                }
                catch (Exception e)
                {
                    Debug.Assert(false, e.Message);
                    Log.Error("Exception Captured in Subscription Thread", e);
                }
                finally
                {
                    System.Threading.Thread.Sleep(5);
                }
            }
        }
        #endregion

        /// <summary>
        /// Formatters and validators keyed by their definition name, filled during Initialize and
        /// cleared in Dispose.
        /// </summary>
        private Dictionary<string, IValueFormatter> _Formatters = null;
        private Dictionary<string, IValidator> _Validators = null;
        private VariableCollection _VariableCollection = new VariableCollection();

        /// <summary>
        /// Returns null before initialization when the dictionary is null. An unknown name falls
        /// back to the "Generic" entry, and if none was registered the dictionary indexer throws
        /// KeyNotFoundException.
        /// </summary>
        public IValueFormatter GetFormatter(string name)
        {
            if (_Formatters == null)
            {
                return null;
            }
            if (_Formatters.ContainsKey(name))
            {
                return _Formatters[name];
            }
            return _Formatters["Generic"];
        }
        #region Variable and Subscription Collection
        //-------------------------------------------------------
        // Variable and Subscription Collection
        //-------------------------------------------------------
        public IVariable GetOrCreateVariable(string name)
        {
            // A new variable is initialized before it is added, so later lookups by name return a
            // ready variable. Repeated calls with the same name return the same instance.
            if (HasVariable(name))
            {
                return GetVariable(name);
            }
            else
            {
                IVariable variable = new Variable(name, this);
                variable.Initialize();
                AddVariable(variable);
                return variable;
            }
        }

        public void AddVariable(IVariable variable)
        {
            // The first variable added under a name wins, and later ones with that name are
            // ignored.
            if (!HasVariable(variable.Name))
            {
                if (_VariableCollection != null)
                {
                    _VariableCollection.Add(variable);
                }
            }
        }
        public IVariable GetVariable(string name)
        {
            // Returns null for an unknown name or after Dispose has set the collection to null.
            if (_VariableCollection != null && _VariableCollection.Contains(name))
            {
                return _VariableCollection[name];
            }
            return null;
        }
        public bool HasVariable(string name)
        {
            if (_VariableCollection != null && _VariableCollection.Contains(name))
            {
                return true;
            }
            return false;
        }
        #endregion

        #region WidGetController
        //-------------------------------------------------------
        // WidGetController
        //-------------------------------------------------------
        public virtual bool PrepareToClose()
        {
            // Default lets closing proceed; subclasses can return false to block it.
            return true;
        }
        public virtual void Close()
        {
        }
        public virtual void Print()
        {
        }
        public virtual bool LaunchUseCase(string useCaseName)
        {
            // Default reports success without doing anything.
            return true;
        }
        public virtual void LaunchUseCase(MenuItemDefinition menuDefinition)
        {
        }
        #endregion //-------------------------------------------------------------------------------

        #region Diagnostics Methods

        public List<SOLRELIO.DataAccess.IOBuffer> GetChannelTrafficData(int position, int count)
        {
            // Returns null when no data source is set. Otherwise the data source interprets the
            // position and count.
            return _DataSource == null ? null : this._DataSource.GetChannelTrafficData(position, count);
        }

        public List<SOLRELIO.DataAccess.IOBuffer> GetChannelTrafficData(long startTicks, long endTicks)
        {
            // Same as above, but selects the traffic by a tick range.
            return _DataSource == null ? null : this._DataSource.GetChannelTrafficData(startTicks, endTicks);
        }
        #endregion

        #region IWidgetController Members

        private int _UserLevel = 0;
        //The level of the current user. From this the visibility of the widget decided.
        public virtual int UserLevel
        {
            // Only stored here; subclasses or callers use it to decide widget visibility.
            get { return _UserLevel; }
            set { _UserLevel = value; }
        }

        #endregion

        #region Widget Management

        /// <summary>
        /// Only stored here; nothing in this class calls it.
        /// </summary>
        public INetworkService ConnectionService { get; set; }
        public DeviceWidgetCollection WidgetCollection { get; private set; }

        /// <summary>
        /// Get the registered widget based on the widget name.
        /// </summary>
        /// <param name="name">The widget name.</param>
        /// <returns>The widget object else null</returns>
        public IWidgetController GetWidget(string name)
        {
            IWidgetController retWidget = null;
            // Lookup is by widget name, and an unknown name gives null.
            if (WidgetCollection.Contains(name))
            {
                retWidget = WidgetCollection[name];
            }
            return retWidget;
        }

        /// <summary>
        /// Register widget
        /// </summary>
        /// <param name="widget"></param>
        public void AddWidget(IWidgetController widget)
        {
            if (widget != null)
            {
                // The first widget registered under a name is kept, and a later one with the same
                // name is ignored.
                if (!WidgetCollection.Contains(widget.Name))
                {
                    WidgetCollection.Add(widget);
                }
            }
        }

        /// <summary>
        /// Remove widget
        /// </summary>
        /// <param name="widget"></param>
        public void RemoveWidget(IWidgetController widget)
        {
            if (widget != null)
            {
                // Removes by the widget's name, so a different widget object registered under the
                // same name is removed too.
                if (WidgetCollection.Contains(widget.Name))
                {
                    WidgetCollection.Remove(widget.Name);
                }
            }
        }

        /// <summary>
        /// Remove widget
        /// </summary>
        /// <param name="widgetName"></param>
        public void RemoveWidget(string widgetName)
        {
            // Null or empty names and unknown names are ignored.
            if (!string.IsNullOrEmpty(widgetName))
            {
                if (WidgetCollection.Contains(widgetName))
                {
                    IWidgetController widget = GetWidget(widgetName);
                    WidgetCollection.Remove(widgetName);
                }
            }
        }

        #endregion //----------------------------------------

        #region Validator methods
        public IValidator GetValidator(string name)
        {
            // Null when validators are not loaded or the name is unknown. Unlike GetFormatter,
            // there is no fallback entry.
            if (_Validators != null && _Validators.ContainsKey(name))
            {
                return _Validators[name];
            }
            return null;
        }
        #endregion

        #region Condition Manager
        //-------------------------------------------------------------------------------
        virtual public bool IsConditionValid(string name)
        {
            // Without a condition manager every condition counts as invalid, and an error is
            // logged.
            if (ConditionManager == null)
            {
                Log.Error("ConditionManager is NULL and IsConditionValid called for Name : " + name);
                return false;
            }
            return ConditionManager.IsConditionValid(name);
        }
        #endregion

        virtual public bool IsObserver()
        {
            return false;
        }

        public string GetLabelForItem(string itemName)
        {
            // Falls back to the raw item name. With a definition, it returns the string the
            // resource provider gives for the definition's Label key.
            string itemLabel = itemName;
            VariableDefinition variableDef = GetVariableDefinition(itemName);
            if (variableDef != null)
            {
                itemLabel = ResourceProvider.GetString(variableDef.Label);
            }
            return itemLabel;
        }

        protected override void Dispose(bool disposable)
        {
            // Managed resources are released only on the disposing path. Each field is nulled
            // after release, so later use of this instance meets null fields.
            if (disposable)
            {
                //------------------------------------
                // Dispose Subscription
                //------------------------------------
                if (_SubscriptionCollection != null)
                {
                    _SubscriptionCollection.Dispose();
                    _SubscriptionCollection = null;
                }

                //---------------------------
                // Dispose widgetCollection 
                //---------------------------
                if (WidgetCollection != null)
                {
                    WidgetCollection.Dispose();
                    WidgetCollection = null;
                }

                //---------------------------
                // Dispose VariableChangeNotifyWorker
                //---------------------------
                if (_VariableChangeNotifyWorker != null)
                {
                    // CancelAsync only sets CancellationPending. The DoWork loop in this class
                    // checks only _Isstopped, so Stop is what ends the loop.
                    _VariableChangeNotifyWorker.CancelAsync();
                    _VariableChangeNotifyWorker.DoWork -= new DoWorkEventHandler(_VariableChangeNotifyWorker_DoWork);
                    _VariableChangeNotifyWorker.ProgressChanged -= new ProgressChangedEventHandler(_VariableChangeNotifyWorker_ProgressChanged);
                    _VariableChangeNotifyWorker.Dispose();
                    _VariableChangeNotifyWorker = null;
                }

                //---------------------------
                // _Deviceconfiguration
                //---------------------------
                if (_Deviceconfiguration != null)
                {
                    _Deviceconfiguration.Dispose();
                    _Deviceconfiguration = null;
                }

                //---------------------------
                // ConditionManager
                //---------------------------
                if (ConditionManager != null)
                {
                    ConditionManager.Dispose();
                    ConditionManager = null;
                }

                //---------------------------
                // Dispose Formatters
                //---------------------------
                if (_Formatters != null)
                {
                    // Each formatter is disposed before the dictionary is cleared.
                    System.Collections.IEnumerator enumerator = _Formatters.Values.GetEnumerator() as System.Collections.IEnumerator;
                    if (enumerator != null)
                    {
                        while (enumerator.MoveNext())
                        {
                            IValueFormatter formatter = enumerator.Current as IValueFormatter;
                            if (formatter != null)
                            {
                                formatter.Dispose();
                                formatter = null;
                            }
                        }
                    }
                    _Formatters.Clear();
                    _Formatters = null;
                }

                //---------------------------
                // _Validators
                //---------------------------
                if (_Validators != null)
                {
                    _Validators.Clear();
                    _Validators = null;
                }

                //---------------------------
                // _VariableCollection
                //---------------------------
                if (_VariableCollection != null)
                {
                    _VariableCollection.Dispose();
                    _VariableCollection = null;
                }

                //---------------------------
                // _PublishChangeNotificationQueue
                //---------------------------
                if (_PublishChangeNotificationQueue != null)
                {
                    // Variables still waiting in the queue are disposed before their change events
                    // could be raised.
                    System.Collections.IEnumerator enumerator = _PublishChangeNotificationQueue.GetEnumerator() as System.Collections.IEnumerator;
                    if (enumerator != null)
                    {
                        while (enumerator.MoveNext())
                        {
                            IVariable variable = enumerator.Current as IVariable;
                            if (variable != null)
                            {
                                variable.Dispose();
                                variable = null;
                            }
                        }
                    }
                    _PublishChangeNotificationQueue.Clear();
                    _PublishChangeNotificationQueue = null;
                }

                //---------------------------
                // _FeatureManager
                //---------------------------
                if (_FeatureManager != null)
                {
                    _FeatureManager.Dispose();
                    _FeatureManager = null;
                }

                // Delete enable if controls
                DisposeControlsInMultiDictionary(_EnableIfdictionary);
                _EnableIfdictionary = null;

                // Delete visible if controls
                DisposeControlsInMultiDictionary(_VisibleIfdictionary);
                _VisibleIfdictionary = null;

                // Delete include if controls
                DisposeControlsInMultiDictionary(_IncludeIfdictionary);
                _IncludeIfdictionary = null;
            }
            //---------------------------
            // controlFactory 
            //---------------------------
            ControlFactory = null;

            // The base class runs its own cleanup last, after this class has released its
            // collections and workers.
            base.Dispose(disposable);
        }

        /// <summary>
        /// Disposes every control stored under every key and then clears the dictionary. A control
        /// listed under several features gets Dispose once per key, so IControl.Dispose must
        /// tolerate repeated calls.
        /// </summary>
        private void DisposeControlsInMultiDictionary(MultiDictionary<string, IControl> controlDictionary)
        {
            if (controlDictionary == null) return;

            IEnumerator<KeyValuePair<string, ICollection<IControl>>> enumerator = controlDictionary.GetEnumerator();
            while (enumerator.MoveNext())
            {
                ICollection<IControl> controlCollection = enumerator.Current.Value;
                IEnumerator<IControl> iter = controlCollection.GetEnumerator();

                IControl control; // Put this out here so we're not setting up for garbage collection in the loop
                while (iter.MoveNext())
                {
                    control = iter.Current;
                    if (control != null)
                    {
                        control.Dispose();
                        control = null;
                    }
                }
            }
            controlDictionary.Clear();
        }
    }
}
