/*
 * Hosts a device UI inside a WPF user control and serves as the IDtmUiFunction entry point. Init
 * marks the control Active at once and does the setup on a background task: it builds the logger,
 * wraps the device access and frame, loads a helper assembly from the package folder and creates
 * the device model. It then initializes that model on the UI thread, starts building the view, and
 * enables communication when online. BeginClose disables communication off the caller's thread,
 * and EndClose waits for that, marks the control DeActive and disposes it. Because setup can still
 * be running when closing finishes, the background steps check _UipState before touching the model
 * or view.
 */
using System;
using ZALREVAN_FastTrendUIP.BL.Core;
using ZALREVAN_FastTrendUIP.BL.Models;
using Fdi.DeviceAccess;
using Fdi.Dtm.Ui;
using Fdi.Frame;
using System.Windows.Controls;
using uFdiUIP.Core;
using uFdiUIP.Core.Common;
using uFdiUIP.Core.Communication;
using uFdiUIP.Core.Device;
using uFdiUIP.Core.Interfaces;
using uFdiUIP.Core.Log;
using uFdiUIP.Service;

using Fdi;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;
using uFdiUIP.Core.Util;
using System.Windows;
using FDIUI;

namespace ZALREVAN_FastTrendUIP.BL.Views
{
    /// <summary>
    /// Enum UipState
    /// </summary>
    public enum UipState
    {
        /// <summary>
        /// The none
        /// </summary>
        None,
        /// <summary>
        /// The active
        /// </summary>
        Active,
        /// <summary>
        /// The de active
        /// </summary>
        DeActive
    }

    /// <summary>
    /// FDI UI Control Class
    /// </summary>
    [UIPActivationClass]
    public partial class FDIUIControl : System.Windows.Controls.UserControl, Fdi.Dtm.Ui.IDtmUiFunction, IDisposable
    {
        #region Private variables

        /// <summary>
        /// The device model
        /// </summary>
        private uFdiUIP.Core.Device.IDeviceModel _DeviceModel;
        /// <summary>
        /// The log
        /// </summary>
        private ILogger _Log;
        /// <summary>
        /// The close me request callback
        /// </summary>
        private CloseMeRequestHandler _CloseMeRequestCallback;
        /// <summary>
        /// The context
        /// </summary>
        private Fdi.Dtm.Ui.Context _Context;
        /// <summary>
        /// The standard action items
        /// </summary>
        private IStandardActions _StandardActions;
        /// <summary>
        /// The application specific action items
        /// </summary>
        private IApplicationSpecificActions _ApplicationSpecificActions;
        /// <summary>
        /// The device UI view
        /// </summary>
        private IDeviceUIView _DeviceUiView = null;
        /// <summary>
        /// The uip state
        /// </summary>
        private UipState _UipState = UipState.None;
        #endregion

        #region Public methods

        /// <summary>
        /// InitializeComponent loads the XAML part of this partial class, which supplies gridRoot,
        /// where InitializeGUI places the view.
        /// </summary>
        public FDIUIControl()
        {
            InitializeComponent();
        }

        #region IDtmUiFunction Members

        /// <summary>
        /// The host assigns this and reads it back. Dispose clears it.
        /// </summary>
        public IApplicationSpecificActions CustomActions
        {
            get
            {
                return _ApplicationSpecificActions;
            }
            set
            {
                _ApplicationSpecificActions = value;
            }
        }

        public IStandardActions StandardActions
        {
            get
            {
                return _StandardActions;
            }
            set
            {
                _StandardActions = value;
            }
        }

        public string SystemGuiLabel { get; set; }

        public TraceEventTypes TraceLevel { get; set; }

        /// <summary>
        /// Closing is allowed only while Active, so a call before Init or after EndClose throws
        /// FdiCannotCloseUiException.
        /// </summary>
        public IAsyncResult BeginClose(ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            if (_UipState != UipState.Active)
            {
                throw new FdiCannotCloseUiException();
            }

            if (_UipState == UipState.DeActive)
            {
                throw new FdiException();
            }

            DpiAsyncOperation asyncOperation = new DpiAsyncOperation(callback, asyncState);
            // The work runs asynchronously on a delegate. Complete is reached on every path,
            // including a missing model and a throwing DisableCommunication, so the wait in
            // EndClose is released.
            new Action(() =>
            {
                // The model can still be null if Init's background task has not created it yet.
                if (_DeviceModel == null)
                {
                    asyncOperation.Complete();
                    return;
                }
                try
                {
                    _DeviceModel.DisableCommunication();
                }
                finally
                {
                    asyncOperation.Complete();
                }
            }).BeginInvoke(null, null);

            return asyncOperation;
        }

        /// <summary>
        /// Results not made by BeginClose are ignored. Otherwise it blocks until communication is
        /// disabled. It then sets DeActive before disposing, so Init's pending steps see the closed
        /// state.
        /// </summary>
        public void EndClose(IAsyncResult asyncResult)
        {
            DpiAsyncOperation asyncOperation = asyncResult as DpiAsyncOperation;
            if (asyncOperation == null) return;
            asyncOperation.AsyncWaitHandle.WaitOne();
            _UipState = UipState.DeActive;
            Dispose();
        }

        /// <summary>
        /// A second Init, or an Init after closing, throws. Note that Active is set right after the
        /// task is queued, not when setup finishes.
        /// </summary>
        public void Init(IDeviceAccess deviceAccess, IFrame frame, CloseMeRequestHandler closeMeRequestCallback, Fdi.Dtm.Ui.Context context, RegionInfo currentCountry, CultureInfo currentCulture)
        {
            if (_UipState == UipState.Active) throw new FdiException();
            if (_UipState == UipState.DeActive) throw new FdiException();
            // Init returns immediately; failures inside this task are only logged, not reported to
            // the caller.
            Task.Run(() =>
            {
                _CloseMeRequestCallback = closeMeRequestCallback;
                _Context = context;
                InitializeLogger();//logger

                FdiDeviceModel _FdiDeviceModel = new FdiDeviceModel(deviceAccess, _Log, frame);
                FdiFrameUiServices _FdiFrameUiServices = new FdiFrameUiServices(frame, _Log);
                // The package path is the folder of this assembly, and the helper assembly is
                // loaded from there before the model is created.
                var assemPakage = GetPackageAssemblyInfo();
                if (assemPakage != null)
                {
                    CurrentDomain_AssemblyResolve(assemPakage.Path);
                }
                // The culture's LCID is passed as an unsigned value.
                _DeviceModel = DeviceFactory.CreateDeviceModel((uint)currentCulture.LCID, "ZALREVAN_FastTrendUIP.BL", assemPakage, null, _FdiFrameUiServices, _FdiDeviceModel);
                Boolean result = false;
                // Dispatcher.Invoke blocks this task until the UI thread has run the lambda, so
                // result holds Initialize's outcome when it is checked below.
                this.Dispatcher.Invoke((Action)(() =>
                {
                    // EndClose runs on this thread; if it already ran, the model made above is
                    // disposed here instead of initialized.
                    if (_UipState == UipState.DeActive)
                    {
                        Dispose();
                        return;
                    }
                    // The model is initialized on the UI thread. View creation starts on another
                    // task that marshals back to the dispatcher, so it runs only after this
                    // callback returns.
                    result = _DeviceModel.Initialize();
                    //Loading gui
                    Task.Factory.StartNew(() => { InitializeGUI(); });
                }));
                // Once closed, the device model is disposed, so communication is not enabled.
                if (_UipState == UipState.DeActive) return;
                // On failure the error is logged and communication stays off, while the control
                // remains Active and SystemGuiLabel stays unset.
                if (!result)
                {
                    _Log.Error("FDIUIControl::Init:Failed to launch the UIP, device initialization failed");
                    return;
                }
                else
                {
                    // Communication is enabled only in the online context; other contexts run
                    // without a channel.
                    if (context == Context.Online)
                    {
                        FdiCommunicationChannel channel = new FdiCommunicationChannel(deviceAccess, _Log);
                        _DeviceModel.EnableCommunication(channel);
                    }
                }
                SystemGuiLabel = "ZALREVAN_FastTrendUIP.BL";
            });
            _UipState = UipState.Active;
        }

        /// <summary>
        /// Currents the domain assembly resolve.
        /// </summary>
        /// <param name="assemblyInfo">The assembly information.</param>
        private void CurrentDomain_AssemblyResolve(string assemblyInfo)
        {
            // If WPFToolkit.dll exists in the given folder, it is loaded into the current domain;
            // otherwise nothing happens. The loaded assembly is not kept.
            string wpfToolkit = "WPFToolkit";

            var newPath = assemblyInfo + "\\" + wpfToolkit + ".dll";
            if (File.Exists(newPath))
            {
                Assembly lAssembly = Assembly.LoadFrom(newPath);
                return;
            }
        }
        /// <summary>
        /// Initializes the logger.
        /// </summary>
        private void InitializeLogger()
        {
            // Logs go under the local application data folder; the configuration file is expected
            // beside the executing assembly.
            string logDir = Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData);
            string logConfigFilePath = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), @"logConfig.xml");
            _Log = new Logger("ZALREVAN_FastTrendUIP", logDir, logConfigFilePath);
        }

        /// <summary>
        /// Gets the package assembly information.
        /// </summary>
        /// <returns></returns>
        private AssemblyPackageInformation GetPackageAssemblyInfo()
        {
            // The last argument is this assembly's folder, which Init also uses as the folder for
            // the helper assembly.
            return new AssemblyPackageInformation("ZALREVAN_FastTrendUIP.Package", "1.0.5", "6a89a77a1cacc8d6", System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location));
        }

        /// <summary>
        /// Called when [standard action invoked].
        /// </summary>
        /// <param name="actionId">The action identifier.</param>
        private void OnStandardActionInvoked(StandardActionId actionId)
        {
            switch (actionId)
            {
                case StandardActionId.Cut:
                case StandardActionId.Copy:
                case StandardActionId.Paste:
                    break;
            }
        }

        /// <summary>
        /// Called when [custom action invoked].
        /// </summary>
        /// <param name="actionId">The action identifier.</param>
        private void OnCustomActionInvoked(int actionId)
        {
        }

        /// <summary>
        /// Initializes the GUI.
        /// </summary>
        private void InitializeGUI()
        {
            // Creating the view and adding it to gridRoot must happen on the UI thread, hence the
            // dispatcher.
            this.Dispatcher.Invoke(new Action(() =>
            {
                // No view is built for a UIP that EndClose has already closed.
                if (_UipState == UipState.DeActive) return;
                _DeviceUiView = new DeviceUIView(_DeviceModel, _Log, "ZALREVAN_FastTrendUIP.BL", "1.0.5");
                // If initialization fails, the view is kept but neither shown nor hooked to Close;
                // Dispose still disposes it.
                if (!_DeviceUiView.Initialize("OnlineMenuGroup"))
                {
                    _Log.Error("FDIUIControl::OnControlLoaded:Failed to initialize the device ui view host, return false");
                    return;
                }
                // A Close raised by the view is forwarded to the host's close request.
                _DeviceUiView.Close += OnDeviceUiViewClose;
                gridRoot.Children.Add(_DeviceUiView as UserControl);
            }));
        }

        /// <summary>
        /// Called when [device UI view close].
        /// </summary>
        private void OnDeviceUiViewClose()
        {
            // Detaching first stops a later Close from this view from calling back again.
            if (_DeviceUiView != null)
            {
                _DeviceUiView.Close -= OnDeviceUiViewClose;
            }
            if (_CloseMeRequestCallback != null)
            {
                _CloseMeRequestCallback();
            }
        }

        /// <summary>
        /// Dispose can run more than once, from EndClose or from Init's closed-state check. Each
        /// member is nulled after release, so a repeat call does nothing more.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        private void Dispose(bool isDisposable)
        {
            if (isDisposable)
            {
                if (_DeviceModel != null)
                {
                    // The model is disposed before the view that was built on it.
                    _DeviceModel.Dispose();
                    _DeviceModel = null;
                }

                if (_DeviceUiView != null)
                {
                    _DeviceUiView.Close -= OnDeviceUiViewClose;
                    _DeviceUiView.Dispose();
                    _DeviceUiView = null;
                }

                // Only references are dropped here; the handlers supplied by the host are not
                // disposed.
                _StandardActions = null;
                _ApplicationSpecificActions = null;
                _Log = null;
            }
        }

        #endregion


        #endregion
    }
}
