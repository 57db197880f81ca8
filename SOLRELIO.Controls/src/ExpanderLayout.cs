/*
 * Builds a WPF Expander that shows one control created from a layout definition, under a localized
 * header. After Device, Controller and Definition are set, Initialize runs BuildLayout.
 * BuildLayout creates a control per child definition through the device's control factory, applies
 * the margin, sets the header and only then subscribes to language changes. Initialize then
 * expands the expander, keeps Tab navigation local and applies the enabled state. Enabled and
 * Visible always go through the dispatcher, and Close or Dispose detaches from the device and the
 * language event.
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
    public class ExpanderLayout : Expander, IControl, IContainerControl, IControlEx, ILocalizable
    {
        private IDPIContainer _Container;
        public IDPIContainer Container
        {
            get { return _Container; }
            set { _Container = value; }
        }


        public bool _Visible = false;
        /// <summary>
        /// Starts true, matching WPF's default IsEnabled, until Initialize applies
        /// Definition.Enabled.
        /// </summary>
        public bool _Enabled = true;

        public ExpanderLayout()
            : base()
        {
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
                // The field is written on the calling thread; Dispatcher.Invoke then runs inline
                // on the UI thread, or blocks any other thread until IsEnabled is set.
                _Enabled = value;
                this.Dispatcher.Invoke((Action)(() =>
                {
                    this.IsEnabled = value;
                }));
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
                // Same pattern as Enabled; false maps to Collapsed, so the expander also gives up
                // its layout space.
                _Visible = value;
                this.Dispatcher.Invoke((Action)(() =>
                    {
                        this.Visibility = (value == true ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed);
                    }));
            }
        }

        private void ApplyLabels()
        {
            this.Header = Device.ResourceProvider.GetString(this.Definition.Label);
        }

        public void Initialize()
        {
            GroupLayoutDefinition layout = this.Definition as GroupLayoutDefinition;

            // BuildLayout reads this.Definition itself, so a definition of another type still gets
            // its children built.
            BuildLayout(layout);

            this.IsExpanded = true;
            KeyboardNavigation.SetTabNavigation(this, KeyboardNavigationMode.Local);

            this.Enabled = Definition.Enabled;


        }

        private void BuildLayout(GroupLayoutDefinition layout)
        {

            foreach (IConfigurationElement ce in this.Definition.Children)
            {
                ControlDefinition def = (ControlDefinition)ce;

                try
                {
                    // Runs once per child definition and passes this expander; an exception from
                    // registration or creation is asserted in debug builds, logged and skipped, so
                    // later children are still tried. The cast above sits outside the try, so a
                    // wrong child type aborts Initialize.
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
                // Four comma-separated numbers in left, top, right, bottom order: "0,6,0,6" gives
                // 6 above and below. With fewer parts or a non-number, the exception leaves
                // BuildLayout before the header is set and the language handler subscribed.
                this.Margin = new System.Windows.Thickness(Convert.ToDouble(dim[0]), Convert.ToDouble(dim[1]), Convert.ToDouble(dim[2]), Convert.ToDouble(dim[3]));
            }

            // Header and language subscription come last here, after children and margin, whereas
            // CustomExpanderLayout subscribes first.
            this.ApplyLabels();
            Device.ResourceProvider.LanguageChanged += new LanguageChangedDelegate(ResourceProvider_LanguageChanged);
        }

        void ResourceProvider_LanguageChanged(string culture)
        {
            ApplyLabels();
        }


        public void AddControl(ControlDefinition controlDefinition)
        {
            IControl c = Device.ControlFactory.CreateControl(Controller, this, controlDefinition);

            // Each call replaces Content, so only the last created child stays shown.
            this.Content = c;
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
            // Needs Device still set; after Dispose, Device is null and these calls throw.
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
                // The null checks let Dispose run more than once, and it also unsubscribes and
                // unregisters, so Close is not needed before it.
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
