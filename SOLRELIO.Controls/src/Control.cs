using System;
using SOLRELIO.UI;
using SOLRELIO.Common;
using System.Windows;
using SOLRELIO.Network;
using SOLRELIO.Data;
using SOLRELIO.Localization;
using System.Windows.Controls;
using System.ComponentModel;

namespace SOLRELIO.Controls
{
    /// <summary>
    /// Class provides the Interface implementation to interact with
    /// the DataServer Framework. 
    /// For customers of the DataServer SDK, there are 2 key areas a control
    /// consumer would use this class. 
    /// 1) Create custom controls that derive from this class.
    ///     These custom controls are then added to DeviceWidget child UI elements.
    /// 2) In addition to custom controls, customers could create a custom Control Factory
    ///     that manufactures these features.
    /// An instance of this class is created for each device widget child element. The controls
    /// act as the view element in the MVC pattern. 
    /// 
    /// </summary>
    /// <remarks>
    /// <para>
    /// UI design needs a visible element to interact with the user. This class
    /// provides the logic necessary for a derivied control to interact with the Framework 
    /// through its behaviors. There are 2 primary behaviors that user controls need
    /// to consider for viewing the value of a given parameter. 
    /// 1) the control uses a push/pull model. Meaning the device widget has a mechanism
    /// to update the value of the UI control without any interaction from the user.
    /// and 2) the user has modified the value of the control invoking a communication
    /// session with the device to alter the value of the parameter.
    /// When the device widget writes any number of selected parameters, the framework provides
    /// a notification for the changed value. This notification enables each updated control
    /// to respond accordingly within the application environment.
    /// </para>
    /// 
    /// </remarks>
    public class Control : System.Windows.Controls.UserControl, IControl, System.IDisposable, IControlEx, SOLRELIO.Localization.ILocalizable, IBindControl, INotifyPropertyChanged
    {
        #region Methods
        /// <summary>
        /// Constructor. Adds an event handler for the Loaded event.
        /// </summary>
        public Control()
            : base()
        {
            // Subscribes to Loaded so that ApplyControlState runs once the template exists.
            // Dispose removes this handler.
            this.Loaded += new RoutedEventHandler(DPIControl_Loaded);
        }

        /// <summary>
        /// Disposal of unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Protects and provides the methods to proper mangage the disposing of a control.
        /// </summary>
        /// <param name="disposable">
        /// Identifies if <see cref="Dispose(bool)"/> method is called from
        /// the <c>IDisposable</c> interface implementation and garbage collector.
        /// When True, it is at this point that we release the references held
        /// by this control. When False, nothing is released.
        /// </param>
        protected virtual void Dispose(bool disposable)
        {
            // References are cleared only on the deterministic path; a call with false leaves
            // everything attached.
            if (disposable)
            {
                this.Loaded -= new RoutedEventHandler(DPIControl_Loaded);
                if (Device != null)
                {
                    // The language handler is removed only when the device has a ResourceProvider.
                    // Device is cleared only inside that branch, so with no provider the Device
                    // reference survives Dispose.
                    if (Device.ResourceProvider != null)
                    {
                        // This must match the subscription made in Initialize, or the provider's
                        // event keeps the disposed control alive.
                        Device.ResourceProvider.LanguageChanged -= new LanguageChangedDelegate(this.OnCultureChanged);
                        Device = null;
                    }
                }

                // class member elements
                Definition = null;
                Controller = null;
            }
        }

        /// <summary>
        /// Allows the control the chance to perform initialization. Typically
        /// used to do audits.
        /// </summary>
        public void ControlInitialize()
        {
            // Initialize this control only once, and then only if it needs it
            if (this.ControlInitializeRequired == true)
            {
                // Create this control's definition
                this.Definition = this.CreateControlDefinition();
            }
        }

        /// <summary>
        /// This DependecyProperty which provides the pull control for the ControlName (string).
        /// </summary>
        public static readonly DependencyProperty ControlNameProperty =
            DependencyProperty.Register("ControlName",
            typeof(string),
            typeof(SOLRELIO.Controls.Control),
            new UIPropertyMetadata());

        /// <summary>
        /// Property for ControlName Dependency Property
        /// </summary>
        public string ControlName
        {
            get { return (string)GetValue(ControlNameProperty); }
            set { SetValue(ControlNameProperty, value); }
        }

        /// <summary>
        /// This DependecyProperty which provides the pull control for the ControlLabel (string)
        /// </summary>
        public static readonly DependencyProperty ControlLabelProperty =
            DependencyProperty.Register("ControlLabel",
            typeof(string),
            typeof(SOLRELIO.Controls.Control),
            new UIPropertyMetadata());

        /// <summary>
        /// Property for ControlLabel Dependency Property
        /// </summary>
        public string ControlLabel
        {
            get { return (string)GetValue(ControlLabelProperty); }
            set { SetValue(ControlLabelProperty, value); }
        }

        /// <summary>
        /// This DependecyProperty which provides the pull control indicating whether or not this control
        /// has yet completed ControlInitialize 
        /// </summary>
        public static readonly DependencyProperty ControlInitializeRequiredProperty =
            DependencyProperty.Register("ControlInitializeRequired",
            typeof(bool),
            typeof(SOLRELIO.Controls.Control),
            new UIPropertyMetadata(false));

        /// <summary>
        /// Property for ControlInitializeRequired Dependency Property
        /// </summary>
        public bool ControlInitializeRequired
        {
            get { return (bool)GetValue(ControlInitializeRequiredProperty); }
            set { SetValue(ControlInitializeRequiredProperty, value); }
        }

        /// <summary>
        /// This DependecyProperty which provides the pull control for the ControlType (member of
        /// ControlStyle enumeration).
        /// </summary>
        public static readonly DependencyProperty ControlTypeProperty =
            DependencyProperty.Register("ControlType",
            typeof(ControlStyle),
            typeof(SOLRELIO.Controls.Control),
            new UIPropertyMetadata(ControlStyle.Wave, new PropertyChangedCallback(ControlStyleChangedCallback)));

        /// <summary>
        /// Property for ControlType Dependency Property
        /// </summary>
        public ControlStyle ControlType
        {
            get { return (ControlStyle)GetValue(ControlTypeProperty); }
            set { SetValue(ControlTypeProperty, value); }
        }

        /// <summary>
        /// This DependecyProperty which provides the pull control for the IncludeIf (string) condition.
        /// </summary>
        public static readonly DependencyProperty IncludeIfProperty =
            DependencyProperty.Register("IncludeIf",
            typeof(string),
            typeof(SOLRELIO.Controls.Control),
            new UIPropertyMetadata());

        /// <summary>
        /// Property for IncludeIf Dependency Property
        /// </summary>
        public string IncludeIf
        {
            get { return (string)GetValue(IncludeIfProperty); }
            set { SetValue(IncludeIfProperty, value); }
        }

        /// <summary>
        /// Called when dependency property ControlType is changed
        /// </summary>
        public static void ControlStyleChangedCallback(System.Windows.DependencyObject d, System.Windows.DependencyPropertyChangedEventArgs e)
        {
            // avoid exception.
            LabelControl uh = d as LabelControl;
            if (uh != null)
            {
                uh.ApplyControlState();
            }
        }

        /// <summary>
        /// Applies the visual state for the current control style.
        /// </summary>
        protected virtual void ApplyControlState()
        {
        }

        /// <summary>
        /// Event handler for the Loaded event. Cause the default style for the control to apply
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DPIControl_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            // Applying the state on Loaded covers the initial ControlType, which raises no change
            // callback while it still holds its default.
            ApplyControlState();
        }

        /// <summary>
        /// Used to create the control definition for a database created control.
        /// <note type="note">
        /// Developers can create the proper controls in code, not needing any configuration.
        /// The definition is built from the ControlName and ControlLabel properties.
        /// </note>
        /// </summary>
        public virtual ControlDefinition CreateControlDefinition()
        {
            // The definition carries only a name and label; IncludeIf, although it is a property
            // of this control, is not copied into it.
            ControlDefinition def = new ControlDefinition();
            def.Name = this.ControlName;
            def.Label = this.ControlLabel;
            return def;
        }

        private IDPIContainer _Container;
        /// <summary>
        /// DPIContainer property contains the reference to the parent DPIContainer.
        /// </summary>
        public IDPIContainer Container
        {
            get { return _Container; }
            set { _Container = value; }
        }

        /// <summary>
        /// Optional Method that is called when an instance of the Device Framework is running in
        /// a multi-lingual environment. When the environment changes the culture, each control
        /// is notified.
        /// </summary>
        /// <param name="culture"></param>
        public virtual void OnCultureChanged(string culture)
        {
        }

        /// <summary>
        /// Configuration data for this control.
        /// </summary>
        private ControlDefinition _Definition;
        /// <summary>
        /// Configuration data for this control.
        /// </summary>
        public ControlDefinition Definition
        {
            get { return _Definition; }
            set { _Definition = value; }
        }

        private IWidgetController _Controller;
        /// <summary>
        /// The controller of the widget that hosts this control.
        /// </summary>
        public IWidgetController Controller
        {
            get { return _Controller; }
            set { _Controller = value; }
        }

        private IDevice _Device;
        /// <summary>
        /// The device model this control belongs to.
        /// </summary>
        public IDevice Device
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
        /// Enables or disables the control, switching to the UI thread when needed.
        /// </summary>
        public virtual bool Enabled
        {
            get { return this.IsEnabled; }
            set
            {
                // Dispatcher.Invoke blocks the calling thread until the UI thread has applied the
                // change; from the UI thread the change is made directly.
                if (!this.Dispatcher.CheckAccess())
                {
                    this.Dispatcher.Invoke(new System.Action(delegate { this.IsEnabled = value; }));
                }
                else
                {
                    this.IsEnabled = value;
                }
            }
        }

        /// <summary>
        /// Not read by the Enabled property, which reads IsEnabled.
        /// </summary>
        public bool _Enabled;

        /// <summary>
        /// Not read by the Visible property, which reads Visibility.
        /// </summary>
        public bool _Visible;

        /// <summary>
        /// Shows or collapses the control, switching to the UI thread when needed.
        /// </summary>
        public virtual bool Visible
        {
            get { return this.Visibility == System.Windows.Visibility.Visible; }
            set
            {
                if (!this.Dispatcher.CheckAccess())
                {
                    // false maps to Collapsed, not Hidden, so a hidden control gives up its layout
                    // space.
                    this.Dispatcher.Invoke(new System.Action(delegate { this.Visibility = (value == true) ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed; }));
                }
                else
                {
                    this.Visibility = (value == true) ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// Sets the writable status indicator. Override this method to reflect the writable 
        /// status with color or other indicator.
        /// </summary>
        /// <param name="result"></param>
        public virtual void SetWriteStatus(SOLRELIO.Data.ItemResult result)
        {
        }

        /// <summary>
        /// Sets the writable status indicator. Override this method to reflect the writable 
        /// status with color or other indicator.
        /// </summary>
        /// <param name="statusCode"></param>
        public virtual void SetWriteStatus(SOLRELIO.Common.StatusCode statusCode)
        {
        }

        /// <summary>
        /// Subscribes the control to language changes of the device.
        /// </summary>
        public virtual void Initialize()
        {
            // Throws when Device or its ResourceProvider is null. Each call adds one more
            // subscription, so calling it twice makes OnCultureChanged run twice per language
            // change.
            this.Device.ResourceProvider.LanguageChanged += new LanguageChangedDelegate(this.OnCultureChanged);
        }

        /// <summary>
        /// Called to close the control.
        /// </summary>
        public virtual void Close()
        {
        }
        #endregion

        #region INotifyPropertyChanged Members

        private PropertyChangedEventHandler _PropertyChanged = null;
        /// <summary>
        /// PropertyChanged event to allow updating of controls
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            add { _PropertyChanged += value; }
            remove { _PropertyChanged -= value; }
        }

        /// <summary>
        /// OnPropertyChanged to send out an event to update all controls
        /// </summary>
        /// <param name="propertyName"></param>
        protected void OnPropertyChanged(string propertyName)
        {
            // Raises nothing when there are no subscribers. The call runs on the caller's thread
            // without marshalling to the UI thread.
            if (_PropertyChanged != null)
            {
                _PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion
    }
}
