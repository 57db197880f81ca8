using System;
using System.ComponentModel;
using System.Collections.Generic;
using SOLRELIO.Common;
using SOLRELIO.Network;
using SOLRELIO.UI;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace SOLRELIO.Controls
{
    /// <summary>
    /// This class provide the base implementation of the DeviceWidget
    /// Other custom device widgets inherit from this.
    /// </summary>
    /// <remarks>
    /// <para>
    /// This class inherits from the in .NET standard class <c>UserControl</c> and implements
    /// the DPI DataServer framework interface <c>IWidget</c>. Each Widget has one instance
    /// of a class that implements <c>IWidgetController</c>.
    /// The controller implements the business logic for the widget. Writing data to the device,
    /// monitoring data on the device, opening files, maniuplating files, etc.
    ///</para>
    /// </remarks>
    public class WidgetControl : System.Windows.Controls.UserControl, SOLRELIO.UI.IWidget, IWizardWidget, SOLRELIO.UI.IControl, System.IDisposable, IContainerControl, SOLRELIO.Controls.IControlEx
    {
        private const string NextEvent = "OnNext";
        private const string BackEvent = "OnBack";
        private const string FinishEvent = "OnFinish";
        private const string CancelEvent = "OnCancel";

        /// <summary>
        /// constructor. Initializes the member data.
        /// </summary>
        public WidgetControl()
            : base()
        {
            ControlList = new SOLRELIO.UI.ControlCollection();
            this.Loaded += new RoutedEventHandler(WidgetControl_Loaded);
        }

        /// <summary>
        /// Check determines if the current widget has outstanding changes.
        /// </summary>
        public bool IsDirty
        {
            get
            {
                return Controller.IsDirty;
            }
        }

        #region IWizardWidget Members
        private IWizardContainer _WizardContainer;
        /// <summary>
        /// The wizard container hosting this widget.
        /// </summary>
        public IWizardContainer WizardContainer
        {
            get { return _WizardContainer; }
            set { _WizardContainer = value; }
        }
        #endregion


        #region IWidget Members
        /// <summary>
        /// Backing value of the Enabled property.
        /// </summary>
        public bool _Enabled;

        /// <summary>
        /// Backing value of the Visible property.
        /// </summary>
        public bool _Visible;
        #endregion

        #region default IWidget implementation

        #region Events
        private SOLRELIO.UI.RequestCloseWidgetDelegate _RequestCloseWidget = null;
        /// <summary>
        /// Requests the parent close the device widget.
        /// </summary>
        public event SOLRELIO.UI.RequestCloseWidgetDelegate RequestCloseWidget
        {
            add { _RequestCloseWidget += value; }
            remove { _RequestCloseWidget -= value; }
        }

        private SOLRELIO.UI.WidgetClosedDelegate _WidgetClosed = null;
        /// <summary>
        /// Event signals the widget has closed. Notifies the parent.
        /// </summary>
        public event SOLRELIO.UI.WidgetClosedDelegate WidgetClosed
        {
            add { _WidgetClosed += value; }
            remove { _WidgetClosed -= value; }
        }
        #endregion

        #region non Interface 
        private bool _EnableCloseWidget;
        /// <summary>
        /// Implements the IWidget Interface property to enable/disable the ability to close a device widget .
        /// </summary>
        public virtual bool EnableCloseWidget
        {
            get { return _EnableCloseWidget; }
            set { _EnableCloseWidget = value; }
        }

        private SOLRELIO.UI.ControlCollection _ControlList;
        /// <summary>
        /// Implements the IWidget interface property to return the control list.
        /// </summary>
        public SOLRELIO.UI.ControlCollection ControlList
        {
            get { return _ControlList; }
            set { _ControlList = value; }
        }

        private SOLRELIO.Common.ControlDefinition _Definition;
        /// <summary>
        /// returns the configuration element for this widget.
        /// </summary>
        public SOLRELIO.Common.ControlDefinition Definition
        {
            get { return _Definition; }
            set { _Definition = value; }
        }

        private SOLRELIO.UI.IWidgetController _Controller;
        /// <summary>
        /// Implements the IWidget interface property to return model of this widget.
        /// </summary>
        public SOLRELIO.UI.IWidgetController Controller
        {
            get { return _Controller; }
            set { _Controller = value; }
        }

        private SOLRELIO.Network.IDevice _Device;
        /// <summary>
        /// Implements the IWidget interface property to return the device model.
        /// </summary>
        public SOLRELIO.Network.IDevice Device
        {
            get
            {
                return _Device;
            }
            set
            {
                _Device = value;
            }
        }

        /// <summary>
        /// Provide the implementation of the mandatory interface.
        /// </summary>
        /// <cref="IWidget.Enabled"/>
        public bool Enabled
        {
            get { return _Enabled; }
            set
            {
                if (!this.Dispatcher.CheckAccess())
                {
                    // Invoke is synchronous, so a background caller blocks until the UI thread has
                    // stored the value. Only the field changes here; IsEnabled is not touched.
                    this.Dispatcher.Invoke(new System.Action(delegate { _Enabled = value; }));
                }
                else
                {
                    _Enabled = value;
                }
            }
        }

        /// <summary>
        /// Provide the implementation of the mandatory interface property.
        /// </summary>
        /// <cref="IWidget.Visible"/>
        public bool Visible
        {
            get { return _Visible; }
            set
            {
                // The backing field is written on the calling thread before the marshalled
                // Visibility change, so the getter can report the new value a moment before the UI
                // shows it.
                _Visible = value;
                if (!this.Dispatcher.CheckAccess())
                {
                    this.Dispatcher.Invoke(new System.Action(delegate { this.Visibility = (value == true) ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed; }));
                }
                else
                {
                    this.Visibility = (value == true) ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
                }
            }
        }
        #endregion

        #region Misc
        private string _WidgetName;
        /// <summary>
        /// Provides the device widgets description to the parent.
        /// </summary>
        public string WidgetName
        {
            get { return _WidgetName; }
            set { _WidgetName = value; }
        }

        private SOLRELIO.UI.IDPIContainer _Container;
        /// <summary>
        /// The parent container of this widget.
        /// </summary>
        public SOLRELIO.UI.IDPIContainer Container
        {
            get { return _Container; }
            set { _Container = value; }
        }

        private Window _ParentWindow;
        /// <summary>
        /// The window hosting this widget.
        /// </summary>
        public Window ParentWindow
        {
            get
            {
                return this._ParentWindow;
            }
            set
            {
                this._ParentWindow = value;
            }
        }

        /// <summary>
        /// Implements a method to set the parent window and update the Device Controller.
        /// </summary>
        /// <param name="window"></param>
        public void SetParentWindow(System.Windows.Window window)
        {
            this.ParentWindow = window;
            this.Controller.SetParentWindow(this.ParentWindow);
        }

        /// <summary>Iterate over visual tree.</summary>
        /// <remarks>Recursively traverse visual tree.</remarks>
        /// <param name="depObj">Dependency object.</param>
        public static System.Collections.Generic.IEnumerable<T> FindVisualChildren<T>(System.Windows.DependencyObject depObj) where T : System.Windows.DependencyObject
        {
            // A null root yields an empty sequence rather than throwing, so callers can pass an
            // unloaded element.
            if (depObj == null)
                yield break;

            // visit each child, then its descendants (depth-first)
            for (int i = 0; i < System.Windows.Media.VisualTreeHelper.GetChildrenCount(depObj); i++)
            {
                System.Windows.DependencyObject child = System.Windows.Media.VisualTreeHelper.GetChild(depObj, i);

                // The root itself is never yielded, only its descendants, in depth-first order: a
                // child comes before its own children, then the next sibling.
                if (child != null && child is T)
                    yield return (T)child;

                foreach (T childOfChild in FindVisualChildren<T>(child))
                    yield return childOfChild;
            }
        }

        /// <summary>
        /// Runs once per Loaded event and walks the whole visual tree, so nested bound controls at
        /// any depth are set up. Only children that are UIElement, IControl and IBindControl at
        /// once are touched; anything else is passed over.
        /// </summary>
        private void WidgetControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Loaded can fire again when the widget is re-attached to the tree, so this loop can
            // run more than once for the same children.
            foreach(DependencyObject child in FindVisualChildren<DependencyObject>(this))
            {
                if (child is UIElement && child is SOLRELIO.UI.IControl && child is IBindControl)
                {
                    IBindControl iBindControl = child as IBindControl;
                    // Controls whose ControlInitializeRequired is false keep their existing
                    // Definition and are not handed to the control factory here.
                    if (iBindControl.ControlInitializeRequired == true)
                    {
                        // Create this control's definition
                        iBindControl.ControlInitialize();
                        SOLRELIO.UI.IControl iControl = child as SOLRELIO.UI.IControl;

                        // check if this control has a definition
                        if (iControl.Definition != null)
                        {
                            // if this control has an includeif condition on the definition
                            if (string.IsNullOrEmpty(iControl.Definition.IncludeIf) == false)
                            {
                                // if this include if question is not an exact match
                                // set the control to not visible and move on to the next one
                                if (this.Controller.Device.IsFeatureSetMatch(iControl.Definition.IncludeIf) == false)
                                {
                                    // A failed IncludeIf match collapses the control and skips
                                    // InitializeControl, so hidden controls are never bound to the
                                    // controller. This reads Controller.Device, while
                                    // initialization below uses this.Device; both must be set
                                    // before the widget loads or this handler throws.
                                    iControl.Visible = false;
                                    continue;
                                }
                            }

                            // initialize this control normally
                            this.Device.ControlFactory.InitializeControl(iControl, this.Controller, this, iControl.Definition);
                        }
                    }
                }
            }
        }

        #endregion
        #endregion
        #region IWidget Methods
        protected virtual SOLRELIO.UI.IWidgetController CreateDeviceWidget()
        {
            // Returns null when no Device is set; Initialize then leaves the controller unset, and
            // ActivateWidget and DeactivateWidget do nothing.
            return (this.Device != null) ? new SOLRELIO.UI.WidgetController(this.Device, this.Container) : null;
        }

        /// <summary>
        /// Creates and sets up the controller for this widget.
        /// </summary>
        public virtual void Initialize()
        {
            // create the controller for this widget
            this.Controller = CreateDeviceWidget();
            if (this.Controller != null)
            {
                // Every dependency of the controller is assigned here, after construction.
                // Definition becomes null when the widget's definition is not a WidgetDefinition.
                this.Controller.AsyncIO = new SOLRELIO.UI.UIAsyncIO(this.Controller);
                this.Controller.Definition = this.Definition as SOLRELIO.Common.WidgetDefinition;
                this.Controller.Device = this.Device;
                this.Controller.Widget = this;
            }
        }

        /// <summary>
        /// Implementation of IWidget inteface entry point. 
        /// </summary>
        public virtual void ActivateWidget()
        {
            // Without a controller the widget cannot activate, so this returns quietly instead of
            // throwing.
            if (this.Controller == null) return;

            // Subscribe runs before WidgetActivate, so activation logic can rely on the
            // subscriptions being in place. Deactivation undoes them in the reverse order.
            if (this.Controller.WidgetSubscriptions != null)
            {
                // subscribe to the device widget subscriptions
                this.Controller.Subscribe();
            }

            // activate the widget
            this.Controller.WidgetActivate();
        }

        /// <summary>
        /// Implementation of IWidget inteface entry point. 
        /// </summary>
        public virtual void DeactivateWidget()
        {
            if (this.Controller == null) return;

            if (this.Controller.WidgetSubscriptions != null)
            {
                // un subscribe from the device widget subscriptions
                this.Controller.UnSubscribe();
            }
            // call the controller to initiate its shutdown and clean up
            this.Controller.WidgetDeactivate();
        }

        /// <summary>
        /// Implementation of IWidget inteface entry point. 
        /// </summary>
        public virtual bool Save()
        {
            // Save and CancelChanges assume Initialize created a controller; with none they throw
            // a NullReferenceException.
            SOLRELIO.Common.StatusCode result = this.Controller.WriteHotItems();
            // Any error status from the write is reported as a plain false, and the status code
            // itself is dropped.
            if (StatusCode.IsError(result)) return false;
            return true;
        }

        /// <summary>
        /// Discards changes made by the user on this device widget.
        /// </summary>
        public void CancelChanges()
        {
            this.Controller.CancelChanges();
        }

        /// <summary>
        /// Implementation of IWidget inteface entry point. 
        /// </summary>
        public virtual bool PrepareToClose()
        {
            return true;
        }
        #endregion

        #region non-interface methods
        public void AddControl(SOLRELIO.Common.ControlDefinition controlDefinition)
        {
        }

        public void RemoveControl(string name)
        {
        }

        /// <summary>
        /// Called by parent to inform child the widget has closed.
        /// </summary>
        public void OnWidgetClosed()
        {
            if (_WidgetClosed != null)
            {
                _WidgetClosed(this, new System.EventArgs());
            }
        }

        /// <summary>
        /// Called by device widget control to request the parent close the widget.
        /// </summary>
        public void OnRequestCloseDeviceWidget()
        {
            if (_RequestCloseWidget != null)
            {
                _RequestCloseWidget(this, new System.EventArgs());
            }
        }


        /// <summary>
        /// Guards Close against running twice. The flag is set only at the end, so if a step
        /// throws, a later Close repeats every step.
        /// </summary>
        private bool _Closed = false;
        /// <summary>
        /// Implementation of IWidget inteface entry point. Called to close the widget.
        /// </summary>
        public virtual void Close()
        {
            // if closed already return
            if (_Closed)
                return;

            // remove references to this widget by the device
            if (Device != null)
                this.Device.RemoveWidget(this.Controller);

            // close the widgets controller
            if (this.Controller != null)
                this.Controller.Close();

            // remove references to this widget by the device
            if (Device != null)
                this.Device.RemoveControl(this);

            // Inform the parent of closing
            OnWidgetClosed();
            // WidgetClosed fires before the flag is set, so a handler that calls Close again
            // re-enters the whole sequence.
            _Closed = true;
        }

        /// <summary>
        /// Is called when wizard framework calls next.
        /// </summary>
        public virtual void OnNext()
        {
            // do custom stuff
            this.Controller.OnNext();

            // perform a refresh sync.
            this.Controller.RefreshSync();
        }

        /// <summary>
        /// Is called when wizard framework passes another operation to complete.
        /// </summary>
        /// <returns></returns>
        public virtual bool OnNextOperation()
        {
            // The bool from the event definition tells the wizard whether the step succeeded.
            return this.Controller.ExecuteEvent(NextEvent);
        }

        /// <summary>
        /// Is called when the wizard is invoked.
        /// </summary>
        public virtual void OnBack()
        {
            // do the custom stuff
            this.Controller.OnBack();

            // execute the event definition last
            this.Controller.ExecuteEvent(BackEvent);
        }

        /// <summary>
        /// Is called when the wizard is invoked.
        /// </summary>
        public virtual bool OnFinish()
        {
            // The custom finish runs before the event definition, and only the event's result is
            // returned.
            this.Controller.OnFinish();
            return this.Controller.ExecuteEvent(FinishEvent);
        }

        /// <summary>
        /// Is called when the wizard is invoked.
        /// </summary>
        public virtual void OnCancel()
        {
            this.Controller.OnCancel();
            this.Controller.ExecuteEvent(CancelEvent);
        }
        #endregion

        #region Misc
        /// <summary>
        /// Returns the name of the widget definition.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // returns the definition name
            string descr = string.Empty;
            // Returns an empty string, never null, when there is no definition or name.
            if (this.Definition != null && this.Definition.Name != null)
            {
                descr += this.Definition.Name;
            }
            return descr;
        }

        /// <summary>
        /// Use this to allow the UI network editor checking if its safe to close a device widget without doing any kind of harm to the device connection.
        /// </summary>
        /// <param name="status"></param>
        /// <returns></returns>
        public virtual bool IsItSafeToClose(ref string status)
        {
            return true;
        }

        public void SetHeaderLabel(string str)
        {
        }
        #endregion
        #region IDisposable Members
        /// <summary>
        /// IDisposable Interface for deterministic destruction.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Called by Dispose() for deterministic destruction and
        /// by the class finalizer for non-deterministic destruction by garbage collection.
        /// </summary>
        /// <param name="isDisposable">Signifies deterministic destruction.</param>
        protected virtual void Dispose(bool isDisposable)
        {
            // Removing a new delegate instance still detaches the handler, because delegates
            // compare equal by target and method. The isDisposable flag is ignored, so everything
            // is always released.
            this.Loaded -= new RoutedEventHandler(WidgetControl_Loaded);
            if (this.ControlList != null)
            {
                this.ControlList.Dispose();
                this.ControlList = null;
            }

            if (this.Device != null)
            {
                // The device unregisters this control before the references are cleared, so it
                // does not keep the widget alive after Dispose.
                this.Device.RemoveControl(this);
                this.Device = null;
            }

            if (this.Controller != null)
            {
                ((System.IDisposable)this.Controller).Dispose();
                this.Controller = null;
            }

            this.Definition = null;
        }
        #endregion
    }
}
