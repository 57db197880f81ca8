/*
 * A tree-view item that groups child widgets under a localized header. Initialize subscribes to
 * the device's language-change event, sets the header from the definition's Label key, then asks
 * the device's control factory to build one child for each entry in Definition.Children and adds
 * it to Items. Device, Definition and Controller must therefore be set before Initialize is
 * called. The Enabled and Visible setters marshal onto the dispatcher thread when called from
 * another thread. Dispose unhooks the language handler, removes the group from the device and
 * drops its references.
 */
namespace SOLRELIO.Controls
{
    using System;
    using System.Diagnostics;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    using SOLRELIO.UI;
    using SOLRELIO.Common;
    using SOLRELIO.Localization;
    using SOLRELIO.Network;

    /// <summary>
    /// Grouped layout with label that contains controls.
    /// </summary>
    public class GroupLayout : TreeViewItem, IControl, IDisposable, IContainerControl, IControlEx, ILocalizable
    {
        #region Delegates and Events

        /// <summary>
        /// Backing field for Visible. The getter reads this field rather than Visibility, so it
        /// reports false until Visible is set.
        /// </summary>
        public bool _Visible;

        #endregion Delegates and Events

        #region Fields

        IDPIContainer _container;
        ControlCollection _controlList;

        ControlDefinition _definition;
        IWidgetController _controller;
        IDevice _device;

        #endregion Fields

        #region Properties

        public IDPIContainer Container
        {
            get { return this._container; }
            set { this._container = value; }
        }

        /// <summary>
        /// Backing field for Enabled. The getter reads this field rather than IsEnabled, so setting
        /// IsEnabled directly, as Initialize does, leaves it unchanged.
        /// </summary>
        public bool _Enabled = true;


        #endregion Properties

        #region Constructors

        public GroupLayout()
        {
            this.ControlList = new ControlCollection();
        }

        #endregion Constructors

        public ControlCollection ControlList { get { return this._controlList; } set { this._controlList = value; } }

        public ControlDefinition Definition { get { return this._definition; } set { this._definition = value; } }

        public IWidgetController Controller { get { return this._controller; } set { this._controller = value; } }

        public IDevice Device { get { return this._device; } set { this._device = value; } }

        #region IControl Members
        /// <summary>
        /// Defines whether a user can select this <see cref="T:System.Windows.FrameworkElement"/>.
        /// </summary>
        /// <returns>true if the element is enabled; otherwise, false. The default is true.</returns>
        public bool Enabled
        {
            get
            {
                return this._Enabled;
            }
            set
            {
                this._Enabled = value; 
                // CheckAccess is false off the UI thread. IsEnabled can only be set on the owning
                // thread, so the assignment is invoked there synchronously; the field itself is
                // updated first, on the calling thread.
                if (!this.Dispatcher.CheckAccess())
                {
                    this.Dispatcher.Invoke(
                        (System.Action)(() => this.IsEnabled = value)
                        );
                }
                else
                {
                    this.IsEnabled = value;
                }
            }
        }


        /// <summary>
        /// Gets or sets the visibility of a UI element.
        /// </summary>
        /// <returns>true if the element is visible; otherwise, false (the element is collapsed).</returns>
        public bool Visible
        {
            get
            {
                return this._Visible;
            }
            set
            {
                this._Visible = value; 
                if ( !this.Dispatcher.CheckAccess() )
                {
                    // True maps to Visible and false to Collapsed, so a hidden group takes no
                    // layout space.
                    this.Dispatcher.Invoke(
                        (System.Action)(() => this.Visibility = value ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed)
                        );
                }
                else
                {
                    this.Visibility = value ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed; 
                }
            }
        }

        #endregion IControl Members

        private void ApplyLabels()
        {
            // Label holds a resource key, not display text. The looked-up string becomes a plain
            // header and replaces any TextBlock header set by SetLabel or SetLabelText.
            this.Header = this.Device.ResourceProvider.GetString(this.Definition.Label);
        }


        public void Initialize()
        {
            // Dispose removes this handler; while it is attached, the resource provider holds a
            // reference to this item.
            this.Device.ResourceProvider.LanguageChanged += ResourceProvider_LanguageChanged;

            this.ApplyLabels();

            foreach (ControlDefinition controlDefinition in Definition.Children)
            {
                try
                {
                    // Registration sits inside the loop, so it runs once per child and not at all
                    // when Children is empty. An exception from registration or creation is logged
                    // and that child skipped, so the remaining children are still built.
                    this.Device.RegisterControlWithRule(this);
                    this.AddControl(controlDefinition);
                }
                catch (Exception ex)
                {
                    System.Diagnostics.Debug.Assert(false, ex.Message);
                    Log.Error("Exception Captured", ex);
                }
            }
            this.IsExpanded = true;

            KeyboardNavigation.SetTabNavigation(this, KeyboardNavigationMode.Local);
            // Sets IsEnabled directly, bypassing the Enabled property.
            this.IsEnabled = Definition.Enabled;
        }

        private void ResourceProvider_LanguageChanged(string culture)
        {
            this.ApplyLabels();
        }

        public void AddControl(ControlDefinition controlDefinition)
        {
            // The factory receives this group as the parent. The new control goes into Items only,
            // not into ControlList.
            IControl control = this.Device.ControlFactory.CreateControl(Controller, this, controlDefinition);

            this.Items.Add(control);
        }

        /// <summary>
        /// The key is looked up once; a later language change runs ApplyLabels, which replaces this
        /// styled header with a plain string.
        /// </summary>
        public void SetLabel(string Label)
        {
            var header = new System.Windows.Controls.TextBlock();
            header.FontWeight = System.Windows.FontWeights.SemiBold;
            header.FontSize = 12;
            header.Text = this.Device.ResourceProvider.GetString(Label);
            this.Header = header;
        }

        /// <summary>
        /// Same styling as SetLabel, but the text is used as given, without a resource lookup.
        /// </summary>
        public void SetLabelText(string text)
        {
            var header = new System.Windows.Controls.TextBlock();
            header.FontWeight = System.Windows.FontWeights.SemiBold;
            header.FontSize = 12;
            header.Text = text;
            this.Header = header;
        }


        private delegate void RemoveControlDelegate(string name);

        public void RemoveControlHandler(string name)
        {
            // Removes the control registered under this name from Items and does nothing when the
            // name is absent; the ControlList entry itself stays.
            if (this.ControlList.Contains(name))
            {
                IControl control = (IControl)this.ControlList[name];
                this.Items.Remove(control);
            }
        }

        public void RemoveControl(string name)
        {
            // Invoke is synchronous, so the caller blocks until the UI thread has done the
            // removal.
            this.Dispatcher.Invoke(new RemoveControlDelegate(this.RemoveControlHandler), name);
        }


        public void OnCultureChanged(string culture)
        {
            this.ApplyLabels();
        }

        public void Close()
        {
            // Only unregisters from the device; the language handler and child controls stay in
            // place.
            this.Device.RemoveControl((IControl)this);
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        public virtual void Dispose(bool disposable)
        {
            if (disposable)
            {
                if (this.ControlList != null)
                {
                    this.ControlList.Dispose();
                    this.ControlList = null;
                }

                // When Device was never set, both unhooking and device removal are skipped. A
                // second Dispose finds ControlList and Device null and only clears Items.
                if (this.Device != null)
                {
                    this.Device.ResourceProvider.LanguageChanged -= this.ResourceProvider_LanguageChanged;
                    this.Device.RemoveControl((IControl)this);
                    this.Device = null;
                }

                this.Items.Clear();
                this._controller = null;
                this._container = null;
                this._definition = null;
            }
        }


    }
}
