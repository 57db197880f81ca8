/*
 * Builds a WPF Expander that shows one control created from a configuration definition, under a
 * localized header. After the owner sets Device, Controller and Definition, Initialize first
 * subscribes to the device's LanguageChanged event and sets the header. It then creates a control
 * for each child definition through the device's control factory and applies margin, expansion,
 * tab navigation and the enabled state. Enabled and Visible marshal to the UI thread when called
 * from another thread. Close or Dispose detaches from the device and the language event, and
 * Dispose also releases the control collection and clears the references.
 */
using System;
using System.Linq;
using System.Text;
using System.Diagnostics;

using System.Windows.Controls;
using System.Windows.Input;

using SOLRELIO.Common;
using SOLRELIO.UI;
using SOLRELIO.Localization;
using SOLRELIO.Configuration;

namespace SOLRELIO.Controls
{
    public class CustomExpanderLayout : Expander, IControl, IContainerControl, IControlEx, ILocalizable
    {
        private IDPIContainer _Container;
        public IDPIContainer Container
        {
            get { return _Container; }
            set { _Container = value; }
        }

        /// <summary>
        /// Starts false, unlike ExpanderLayout; Initialize sets it and IsEnabled from the
        /// definition.
        /// </summary>
        public bool _Enabled = false;
        /// <summary>
        /// Only the Visible setter writes this field, and it is never read back from Visibility, so
        /// it reads false while WPF still shows the expander until Visible is first set.
        /// </summary>
        public bool _Visible = false;



        public CustomExpanderLayout()
            : base()
        {
            // Created empty here so that Dispose(bool) and RemoveControlHandler find a collection.
            ControlList = new ControlCollection();
        }

        private ControlCollection _ControlList = null;

        public ControlCollection ControlList
        {
            get { return _ControlList; }
            set { _ControlList = value; }
        }

        private ControlDefinition _Definition;
        public ControlDefinition Definition
        {
            get { return _Definition; }
            set { _Definition = value; }
        }


        private IWidgetController _Controller;
        public IWidgetController Controller
        {
            get { return _Controller; }
            set { _Controller = value; }
        }

        private Network.IDevice _Device;
        public Network.IDevice Device
        {
            get { return _Device; }
            set { _Device = value; }
        }

        public bool Enabled
        {
            get
            {
                return _Enabled;
            }
            set
            {
                // Off the UI thread, Dispatcher.Invoke blocks the caller until both values are
                // written on the UI thread, so the new state holds on return; on the UI thread
                // both are written directly.
                if (this.Dispatcher.CheckAccess() == false)
                {
                    this.Dispatcher.Invoke((Action)(() =>
                    {

                        _Enabled = value;
                        IsEnabled = value;
                    }));
                }
                else
                {

                    _Enabled = value;
                    IsEnabled = value;
                }
            }
        }

        public bool Visible
        {
            get
            {
                return _Visible;
            }
            set
            {
                // The field is written on the calling thread before the marshalled call; false
                // maps to Collapsed, not Hidden, so the expander also gives up its layout space.
                _Visible = value;

                if (this.Dispatcher.CheckAccess() == false)
                {
                    this.Dispatcher.Invoke((Action)(() =>
                        {
                            Visibility = (value == true ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed);
                        }));
                }
                else
                {
                    Visibility = (value == true ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed);
                }
            }
        }

        private void ApplyLabels()
        {
            // Replaces the whole header with the plain localized string for Definition.Label, so a
            // TextBlock set by SetLabel or SetLabelText is lost on the next language or culture
            // change.
            this.Header = Device.ResourceProvider.GetString(this.Definition.Label);
        }

        public void Initialize()
        {
            // Subscribed before anything else, so the header follows language changes from here
            // on; Close or Dispose must unsubscribe, or the resource provider keeps this expander
            // reachable through the handler.
            Device.ResourceProvider.LanguageChanged += new LanguageChangedDelegate(ResourceProvider_LanguageChanged);
            this.ApplyLabels();

            foreach (IConfigurationElement ce in this.Definition.Children)
            {
                // The cast is outside the try block, so a child that is not a ControlDefinition
                // ends Initialize with an InvalidCastException instead of being logged and
                // skipped.
                ControlDefinition def = (ControlDefinition)ce;

                try
                {
                    // Runs once per child definition and passes this expander, not the child; a
                    // failure here or in AddControl is asserted in debug builds, logged, and the
                    // loop moves on to the next child.
                    Device.RegisterControlWithRule(this);
                    this.AddControl(def);
                }
                catch (Exception ex)
                {
                    System.Diagnostics.Debug.Assert(false, ex.Message);
                    Log.Error("Exception Captured", ex);
                }
            }

            if (!String.IsNullOrWhiteSpace(Definition.Margin))
            {
                string[] dim = Definition.Margin.Split(',');
                // Margin is four comma-separated numbers in Thickness order left, top, right,
                // bottom, parsed with the current culture: "4,0,4,8" gives Left 4, Top 0, Right 4,
                // Bottom 8. Fewer than four parts throws IndexOutOfRangeException, which nothing
                // here catches.
                this.Margin = new System.Windows.Thickness(Convert.ToDouble(dim[0]), Convert.ToDouble(dim[1]), Convert.ToDouble(dim[2]), Convert.ToDouble(dim[3]));
            }

            this.IsExpanded = true;
            KeyboardNavigation.SetTabNavigation(this, KeyboardNavigationMode.Local);

            // Applied after the children exist; a false IsEnabled is inherited by the content, so
            // the whole subtree follows the definition.
            this.Enabled = Definition.Enabled;
        }


        void ResourceProvider_LanguageChanged(string culture)
        {
            ApplyLabels();
        }

        public void AddControl(ControlDefinition controlDefinition)
        {
            IControl control = Device.ControlFactory.CreateControl(Controller, this, controlDefinition);

            // An Expander holds a single Content, so each call replaces the previous one; with
            // several child definitions only the last created control stays shown.
            this.Content = control;
        }

        public void SetLabel(string Label)
        {
            // Treats Label as a resource key and wraps the looked-up text in a semibold TextBlock
            // of size 12; ApplyLabels later swaps it for a plain string.
            TextBlock labelBlock = new TextBlock();
            labelBlock.FontWeight = System.Windows.FontWeights.SemiBold;
            labelBlock.FontSize = 12;
            labelBlock.Text = Device.ResourceProvider.GetString(Label);
            this.Header = labelBlock;
        }

        public void SetLabelText(string text)
        {
            // Uses the text as given, without a resource lookup.
            TextBlock labelBlock = new TextBlock();
            labelBlock.FontWeight = System.Windows.FontWeights.SemiBold;
            labelBlock.FontSize = 12;
            labelBlock.Text = text;
            this.Header = labelBlock;
        }

        delegate void RemoveControlDelegate(string name);

        public void RemoveControlHandler(string name)
        {
            if (ControlList.Contains(name) == true)
            {
                IControl control = ControlList[name];
            }
        }

        public void RemoveControl(string name)
        {
            // Runs the handler synchronously on the UI thread and blocks the caller until it
            // returns.
            this.Dispatcher.Invoke(new RemoveControlDelegate(RemoveControlHandler), new object[] { name });
        }

        public void OnCultureChanged(string culture)
        {
            ApplyLabels();
        }

        public void Close()
        {
            // Both calls dereference Device, so Close throws NullReferenceException once Dispose
            // has cleared it. Removing through a new delegate instance works because delegates
            // compare equal by target and method.
            Device.RemoveControl(this);
            Device.ResourceProvider.LanguageChanged -= new LanguageChangedDelegate(ResourceProvider_LanguageChanged);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        public virtual void Dispose(bool disposable)
        {
            if (disposable)
            {
                // The null checks let Dispose run more than once without error, and it also
                // unsubscribes and unregisters, so Close is not needed before it.
                if (ControlList != null)
                {
                    ControlList.Dispose();
                    ControlList = null;
                }

                if (this.Device != null)
                {
                    this.Device.ResourceProvider.LanguageChanged -= new LanguageChangedDelegate(ResourceProvider_LanguageChanged);
                    this.Device.RemoveControl(this);
                    this.Device = null;
                }

                this.Controller = null;
                this.Container = null;
                this.Definition = null;
            }
        }
    }
}
