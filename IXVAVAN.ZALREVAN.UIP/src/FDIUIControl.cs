/*
 * Hosts a WPF user control as an FDI UI function with three tabs: a valve health method wizard, a
 * fast trend view and a butterfly diagnostics view. The host first calls Init, which sets up NLog
 * file logging and stores the host objects. It then runs Initialize, which builds an
 * ApplicationViewModel, loads the package data source and device, merges the package's control
 * dictionary and localizes the tabs. Picking a tab launches a widget from the device configuration
 * through the control factory, and widgets are cached by definition name in _WidgetCollection.
 * Closing follows the Begin/End async pattern: BeginClose queues Close on the dispatcher, Close
 * completes the ManualAsyncResult, and EndClose disposes the view model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

using Fdi.Dtm.Ui;

using FDIUI;
using System.EnterpriseServices;
using System.Windows.Threading;
using System.Reflection;
using Fdi.Frame;
using Fdi.DeviceAccess;
using System.IO;
using System.Xml;
using System.Globalization;

using SOLRELIO.UI;
using SOLRELIO.Core;
using SOLRELIO.FDI;
using SOLRELIO.Common;

using SOLRELIO.Controls;
using System.Windows.Controls.Primitives;

namespace IXVAVAN.ZALREVAN.UIP
{
    [UIPActivationClassAttribute]
    public partial class FDIUIControl : UserControl, IDtmUiFunction, IDisposable, IWidgetLauncher
    {
        #region private member

        /// <summary>
        /// Host frame; it is registered in the container and supplies the message box used to
        /// confirm leaving the fast trend tab.
        /// </summary>
        private IFrame _Frame;
        private CloseMeRequestHandler _CloseMeRequestCallback;
        private Context _Context;

        private RegionInfo _CurrentCountry;
        private CultureInfo _CurrentCulture;

        /// <summary>
        /// Device access from the host; it is handed to the view model, the channel master and the
        /// container in Initialize, so it must be stored before Initialize runs.
        /// </summary>
        private IDeviceAccess _DeviceAccess;

        /// <summary>
        /// Created in Initialize and released by DisposeApplication, so it is null before Init and
        /// after EndClose.
        /// </summary>
        private ApplicationViewModel _ApplicationViewModel = null;

        /// <summary>
        /// Localized label of the current method widget; UpdateMethodEventHandler appends subtitles
        /// to it.
        /// </summary>
        private string _Title = string.Empty;

        private string _SystemGuiLabel;
        private TraceEventTypes _TraceLevel;
        private IDPIContainer _Container;
        private SOLRELIO.Network.IDevice _Device;
        private IApplicationSpecificActions _CustomActions;
        private IStandardActions _StandardActions;

        #region Close

        private delegate void CloseDel(ProgressCallback progress);

        /// <summary>
        /// Non-null once BeginClose has run; it both blocks a second BeginClose and is the token
        /// EndClose checks its argument against.
        /// </summary>
        private ManualAsyncResult<bool> _CloseAsyncResult;
        private ProgressCallback _ClosePogressCallback;

        /// <summary>
        /// Close is queued straight away only while this is zero.
        /// </summary>
        private int _PendingCalls = 0;

        #endregion

        #region IDtmUiFunction

        public string SystemGuiLabel
        {
            get
            {
                return this._SystemGuiLabel;
            }
            set
            {
                this._SystemGuiLabel = value;
            }
        }
        public TraceEventTypes TraceLevel
        {
            get
            {
                return this._TraceLevel;
            }
            set
            {
                this._TraceLevel = value;
            }
        }
        public IDPIContainer Container
        {
            get
            {
                return this._Container;
            }
            set
            {
                this._Container = value;
            }
        }
        public SOLRELIO.Network.IDevice Device
        {
            get
            {
                return this._Device;
            }
            set
            {
                this._Device = value;
            }
        }
        public IApplicationSpecificActions CustomActions
        {
            get
            {
                return this._CustomActions;
            }
            internal set
            {
                this._CustomActions = value;
            }
        }
        public IStandardActions StandardActions
        {
            get
            {
                return this._StandardActions;
            }
            internal set
            {
                this._StandardActions = value;
            }
        }

        #endregion

        #region widgets

        /// <summary>
        /// Widgets are keyed by definition name, so returning to a tab reuses the same instance
        /// instead of creating a new one.
        /// </summary>
        private WidgetCollection _WidgetCollection;
        private IWidget _ActiveWidget;

        #endregion

        #endregion

        #region private method

        /// <summary>
        /// InitializeComponent builds the named XAML elements (tabParent, the tabs and content
        /// holders) that all later methods use.
        /// </summary>
        public FDIUIControl()
        {
            this.InitializeComponent();

            this._WidgetCollection = new WidgetCollection();
        }

        #endregion

        #region IDtmUiFunction members

        /// <summary>
        /// Logging is configured first so that errors logged during Initialize reach the file, and
        /// the host objects are stored before Initialize because it reads _DeviceAccess and _Frame.
        /// </summary>
        void IDtmUiFunction.Init(IDeviceAccess deviceAccess, IFrame frame, CloseMeRequestHandler closeMeRequestCallback, Context context, RegionInfo currentCountry, CultureInfo currentCulture)
        {
            LogInit();

            this._Context = context;
            this._CurrentCountry = currentCountry;
            this._CurrentCulture = currentCulture;

            this._Frame = frame;
            this._CloseMeRequestCallback = closeMeRequestCallback;
            this._DeviceAccess = deviceAccess;

            Initialize();
        }

        /// <summary>
        /// Replaces the process-wide NLog configuration with a single rule that sends every logger
        /// at Debug level and above to a rolling file under the application's Logs folder.
        /// </summary>
        public void LogInit()
        {
            NLog.Config.LoggingConfiguration config = new NLog.Config.LoggingConfiguration();
            NLog.Targets.FileTarget fileTarget = new NLog.Targets.FileTarget();
            config.AddTarget("file", fileTarget);

            fileTarget.FileName = FDIApplication.GetAbsoultePath("\\Logs") + "\\Application.log";
            fileTarget.ArchiveFileName = FDIApplication.GetAbsoultePath("\\Logs") + "\\Application.{#####}.log";
            // A file is archived once it passes 256,000 bytes, and at most 20 archives are kept;
            // rolling numbering fills the five-digit {#####} slot in the archive name.
            fileTarget.ArchiveAboveSize = 256 * 1000;
            fileTarget.MaxArchiveFiles = 20;
            fileTarget.ArchiveNumbering = NLog.Targets.ArchiveNumberingMode.Rolling;
            fileTarget.ConcurrentWrites = true;
            fileTarget.Layout = "${longdate} ${level} ${message}";

            // The async wrapper queues writes so callers don't block on file I/O; the rule below
            // points at the wrapper, not the bare file target.
            NLog.Targets.Wrappers.AsyncTargetWrapper asyncFileTarget = new NLog.Targets.Wrappers.AsyncTargetWrapper(fileTarget);
            config.AddTarget("file", asyncFileTarget);

            NLog.Config.LoggingRule rule = new NLog.Config.LoggingRule("*", NLog.LogLevel.Debug, asyncFileTarget);

            config.LoggingRules.Add(rule);
            NLog.LogManager.Configuration = config;
        }

        public void Initialize()
        {
            string CurrentPath = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase);
            if (CurrentPath.Contains("file:\\"))
            {
                CurrentPath = CurrentPath.Replace("file:\\", string.Empty);
            }

            string[] arrAssembly = Assembly.GetExecutingAssembly().FullName.Split(new char[] { ',' });

            FDIDeviceIdentity deviceIdentity = new FDIDeviceIdentity() { DeviceTypeCode = -1, VendorCode = -1, DeviceType = "HART", SoftwareRevision = -1 };
            AssemblyPackageInformation assemblyInformation = new AssemblyPackageInformation(arrAssembly[0], arrAssembly[1].Split(new char[] { '=' })[1], arrAssembly[3].Split(new char[] { '=' })[1], CurrentPath);
            this._ApplicationViewModel = new ApplicationViewModel(_DeviceAccess, _Frame, deviceIdentity, assemblyInformation, 1033);

            // Registering these instances lets container-resolved components reach the
            // application, the device access and the frame.
            this._ApplicationViewModel.Container.RegisterInstanceWithLifetimeManager<IFDIApplication>(this._ApplicationViewModel);
            this._ApplicationViewModel.Container.RegisterInstanceWithLifetimeManager<IDeviceAccess>(this._DeviceAccess);
            this._ApplicationViewModel.Container.RegisterInstanceWithLifetimeManager<IFrame>(this._Frame);

            //Resource 파일 Load
            this._ApplicationViewModel.LoadResourceFile();

            //Channel build ex) FDIChannelMaster
            this._ApplicationViewModel.Channel = new FDIChannelMaster(this._DeviceAccess);

            //Package에서 DataSource Load Ex) HARTDataService
            if (!this._ApplicationViewModel.InitializeDataSource())
            {
                // On failure Initialize returns early, so Device, Container, the merged dictionary
                // and the tab headers all stay unset.
                SOLRELIO.Log.Error("InitializeDataSource Failed. Exit Application!");            
                return;
            }

            //DataSource 기반으로로부터 Device 초기화
            if (!this._ApplicationViewModel.BuildDevice())
            {
                SOLRELIO.Log.Error("BuildDevice Failed. Exit Application!");
                return;
            }

            //FDI 속성은 Device에 인터페이스가 없어서 DPIApplication에 설정함
            Device = _ApplicationViewModel.Device;
            // Device and Container are taken from the view model only after BuildDevice succeeds.
            this.Container = this._ApplicationViewModel.Container;

            this._ApplicationViewModel.ReadFeatures();
            // The control factory must be set before any tab is opened, because both LaunchWidget
            // and Launch create widgets through it.
            this._ApplicationViewModel.Device.ControlFactory = new FDIControlFactory();

            // If the package has no ControlDictionary.xaml, the method returns before the
            // factory's resource element and the localized headers are set.
            Stream controlDictionaryStream = this._ApplicationViewModel.Package.GetFileStream("ControlDictionary.xaml");
            if (controlDictionaryStream == null)
            {
                return;
            }
            // Merging the package dictionary makes its styles and templates resolvable by
            // everything inside this control.
            this.Resources.MergedDictionaries.Add((ResourceDictionary)XamlReader.Load(XmlReader.Create(controlDictionaryStream)));

            this.Container = _ApplicationViewModel.Container;
            // The factory finds resources through this static element, so it is set to this
            // control once the dictionary has been merged.
            FDIControlFactory.ResourceElement = this;

            btnButterflyDiagnosticsClose.Content = Device.ResourceProvider.GetString("res_Close");
            btnFastTrendClose.Content = Device.ResourceProvider.GetString("res_Close");

            tabValveHealthWizard.Header = Device.ResourceProvider.GetString("res_ValveHealthWizard");
            tabFastTrend.Header = Device.ResourceProvider.GetString("res_FastTrend");
            tabButterflyDiagnostics.Header = Device.ResourceProvider.GetString("res_ButterFlyDiagnostics");

            // Set default tab
            tabParent.SelectedIndex = 0;
        }

        /// <summary>
        /// Only one close is allowed: a second call throws before any state changes. The returned
        /// result is the one EndClose later expects.
        /// </summary>
        public IAsyncResult BeginClose(ProgressCallback progressCallback, AsyncCallback callback, object asyncState)
        {
            if (_CloseAsyncResult != null)
            {
                throw new InvalidOperationException("BeginClose called more than once.");
            }

            this._ClosePogressCallback = progressCallback;

            ManualAsyncResult<bool> result = _CloseAsyncResult = new ManualAsyncResult<bool>(callback, asyncState);

            // BeginInvoke runs Close later on the UI thread, so the caller gets the async result
            // back before completion is reported.
            if (_PendingCalls == 0)
            {
                this.Dispatcher.BeginInvoke((Action)this.Close);
            }

            return result;
        }

        /// <summary>
        /// Reports 40% and then completes; any exception is routed into the async result instead of
        /// escaping onto the dispatcher.
        /// </summary>
        private void Close()
        {
            try
            {
                UpdateProgress(_ClosePogressCallback, 40);
                CloseCompleted(null);
            }
            catch (Exception ex)
            {
                _CloseAsyncResult.ReportFailure(ex);
            }
        }

        /// <summary>
        /// Reports 100% before completing, so progress ends at 100 on both success and failure.
        /// </summary>
        private void CloseCompleted(Exception exception)
        {
            UpdateProgress(_ClosePogressCallback, 100);

            if (exception == null)
            {
                _CloseAsyncResult.ReportCompletion(true);
            }
            else
            {
                _CloseAsyncResult.ReportFailure(exception);
            }
        }

        /// <summary>
        /// A null callback is allowed and simply means no progress is reported.
        /// </summary>
        private static void UpdateProgress(ProgressCallback progressCallback, int percentage)
        {
            if (progressCallback != null)
            {
                progressCallback(new Fdi.ProgressInfo(percentage));
            }
        }

        /// <summary>
        /// The argument must be the very object BeginClose returned; both checks throw before the
        /// view model is disposed.
        /// </summary>
        public void EndClose(IAsyncResult asyncResult)
        {
            if (asyncResult == null)
            {
                throw new ArgumentNullException("asyncResult");
            }
            if (asyncResult != _CloseAsyncResult)
            {
                throw new ArgumentException("AsyncResult from earlier BeginClose call expected.");
            }

            this.DisposeApplication();

            ManualAsyncResult<bool> manualResult = (ManualAsyncResult<bool>)asyncResult;
            bool result = manualResult.Result;
        }

        #region widgets

        /// <summary>
        /// Only definitions that cast to MethodWidgetDefinition are launched; any other kind makes
        /// this return with nothing shown.
        /// </summary>
        private void LaunchWidget(string widgetName)
        {
            MethodWidget widget = null;

            MethodWidgetDefinition methodDef = this.Device.DeviceConfiguration.GetWidgetDefinition(widgetName) as MethodWidgetDefinition;

            if (methodDef == null)
            {
                return;
            }

            if (this._WidgetCollection != null && this._WidgetCollection.Contains(methodDef.Name))
            {
                widget = this._WidgetCollection[methodDef.Name] as MethodWidget;
            }
            else
            {
                widget = this.Device.ControlFactory.CreateWidget(Container, Device, null, methodDef) as MethodWidget;
                this._WidgetCollection.Add(widget);
            }

            if (widget == null)
                return;

            // The title is kept in _Title so UpdateMethodEventHandler can add a subtitle to it
            // later.
            lblTitle.Content = _Title = Device.ResourceProvider.GetString(methodDef.Label);

            widget.WidgetName = widgetName;
            widget.EnableCloseWidget = true;
            widget.MethodWidgetDefinition = methodDef;
            widget.UpdateMethodEventHandler += new UpdateMethodEventHandler(this.UpdateMethodEventHandler);
            // ShowMethodWindow is passed as the callback for when the method path has been chosen
            // or loaded.
            widget.ChooseOrLoadMethodPath(new GenericCallback(ShowMethodWindow));

            // The wizard always shows its widget in cntValveHealthWizard, and the widget also
            // becomes the active widget.
            cntValveHealthWizard.Content = widget;
            _ActiveWidget = widget;
        }

        /// <summary>
        /// Works like LaunchWidget, but for any dynamic widget and into a content holder the caller
        /// chooses; it leaves the title label unchanged.
        /// </summary>
        public void Launch(string widgetName, ContentControl contentHolder)
        {
            DynamicWidget widget = null;

            WidgetDefinition widgetDef = this.Device.DeviceConfiguration.GetWidgetDefinition(widgetName);

            if (widgetDef == null)
            {
                return;
            }

            if (this._WidgetCollection != null && this._WidgetCollection.Contains(widgetDef.Name))
            {
                widget = this._WidgetCollection[widgetDef.Name] as DynamicWidget;
            }
            else
            {
                widget = this.Device.ControlFactory.CreateWidget(Container, Device, null, widgetDef) as DynamicWidget;
                this._WidgetCollection.Add(widget);
            }

            if (widget == null)
                return;

            widget.WidgetName = widgetName;
            widget.WidgetDefinition = widgetDef;

            contentHolder.Content = widget;
            _ActiveWidget = widget;
        }

        public void Remove(string widgetName)
        {
        }

        public void RemoveAll()
        {
        }

        public void Launch(string widgetName)
        {
        }

        #endregion

        #region Method

        public void ShowMethodWindow(object methodLoaded)
        {
        }

        /// <summary>
        /// While a method runs, the other two tabs are enabled or disabled together, and each
        /// property is only set when its value changes.
        /// </summary>
        private void UpdateMethodEventHandler(bool enable, string subTitle)
        {
            if (tabFastTrend.IsEnabled != enable)
            {
                tabFastTrend.IsEnabled = enable;
            }
            if (tabButterflyDiagnostics.IsEnabled != enable)
            {
                tabButterflyDiagnostics.IsEnabled = enable;
            }

            // Both parts must be non-empty; for example, a title of "Wizard" and a subtitle of
            // "Step 2" give "Wizard/Step 2", and otherwise the label keeps its previous text.
            if (!string.IsNullOrEmpty(subTitle) && !string.IsNullOrEmpty(this._Title))
            {
                lblTitle.Content = this._Title + "/" + subTitle;
            }
        }
        #endregion

        #endregion

        /// <summary>
        /// SelectionChanged can bubble up from nested selectors, so the TabItem cast and the
        /// IsSelected check make sure only a real tab switch launches a widget.
        /// </summary>
        private void OnTabItemSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!(e.AddedItems.Count > 0))
                return;

            TabItem tabItem = e.AddedItems[0] as TabItem;

            if (tabItem != null && tabItem.IsSelected)
            {
                // Tabs are matched by their XAML x:Name, so renaming a tab in the markup breaks
                // this mapping.
                if (tabItem.Name == "tabValveHealthWizard")
                {
                    LaunchWidget("ManualTestExecutionModeMethod");
                }
                else if (tabItem.Name == "tabFastTrend")
                {
                    Launch("FastTrendWidget", cntFastTrend);
                    lblFastTrendTitle.Content = this.Device.ResourceProvider.GetString("res_FastTrend");
                }
                else if (tabItem.Name == "tabButterflyDiagnostics")
                {
                    Launch("ButterflyDiagnosticsWidget", cntButterflyDiagnostics);
                    lblButterflyDiagnosticsTitle.Content = this.Device.ResourceProvider.GetString("res_ButterFlyDiagnostics");
                }            
            }
        }

        /// <summary>
        /// Going back to the first tab leaves the diagnostics widget cached and not disposed.
        /// </summary>
        private void OnButterflyDiagnosticsCloseClick(object sender, RoutedEventArgs e)
        {
            tabParent.SelectedIndex = 0;
        }

        /// <summary>
        /// The fast trend widget is disposed before the tab switch, because DisposeFastTrend only
        /// disposes it while its tab is still selected.
        /// </summary>
        private void OnFastTrendCloseClick(object sender, RoutedEventArgs e)
        {
            MessageBoxResult res = this._Frame.FrameUi.ShowMessageBox(Device.ResourceProvider.GetString("res_ConfirmNavigation"), Device.ResourceProvider.GetString("res_EDP300UIP"), MessageBoxButton.YesNo, MessageBoxImage.Asterisk);

            if (res.Equals(MessageBoxResult.Yes))
            {
                this.DisposeFastTrend();
                tabParent.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Each helper disposes only the widget whose tab is currently selected.
        /// </summary>
        public void Dispose()
        {
            this.DisposeFastTrend();
            this.DisposeButterflyDiagnostics();
        }

        private void DisposeButterflyDiagnostics()
        {
            if (tabButterflyDiagnostics.IsSelected && cntButterflyDiagnostics.Content != null)
            {
                DynamicWidget widget = cntButterflyDiagnostics.Content as DynamicWidget;
                widget.Dispose();
                widget = null;
            }
        }

        private void DisposeFastTrend()
        {
            if (tabFastTrend.IsSelected && cntFastTrend.Content != null)
            {
                DynamicWidget widget = cntFastTrend.Content as DynamicWidget;
                widget.Dispose();
                widget = null;
            }

            // The cache entry is removed whether or not the tab is selected, so the next visit
            // creates a new fast trend widget.
            if (this._WidgetCollection.Contains("FastTrendWidget"))
            {
                this._WidgetCollection.Remove("FastTrendWidget");
            }
        }

        /// <summary>
        /// Application 해제
        /// </summary>
        public void DisposeApplication()
        {
            // The null check and reset mean calling this more than once does no harm.
            if (this._ApplicationViewModel != null)
            {
                this._ApplicationViewModel.Dispose();
                this._ApplicationViewModel = null;
            }
        }
    }
}
