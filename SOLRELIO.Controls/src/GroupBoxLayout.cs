/*
 * Shows a grouped, bordered section of the UI that builds itself from a GroupLayoutDefinition.
 * Definition, Device and Controller must be assigned before Initialize, which styles the border,
 * registers with the device, sets a localized header and asks the device's control factory for the
 * one child shown as Content. Initialize also subscribes to the resource provider's
 * LanguageChanged event so the header is re-translated when the language changes. Dispose undoes
 * that subscription, removes the control from the device and drops its references. The Enabled and
 * Visible setters can be called from any thread because they marshal their UI work to the
 * dispatcher.
 */
using System;
using System.ComponentModel;
using System.Text;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;

using SOLRELIO.UI;
using SOLRELIO.Common;
using SOLRELIO.Network;
using SOLRELIO.Localization;

namespace SOLRELIO.Controls
{
    public class GroupBoxLayout : GroupBox, IControl, IDisposable, IContainerControl, IControlEx, ILocalizable
    {
        #region Private / Protected Fields

        /// <summary>
        /// Backing value returned by the Enabled getter; the setter keeps it in step with the WPF
        /// IsEnabled property.
        /// </summary>
        public bool _Enabled;
        public bool _Visible;

        #endregion

        #region Public Properties

        public IDPIContainer Container { get; set; }
        public ControlDefinition Definition { get; set; }
        public IWidgetController Controller { get; set; }

        public IDevice Device { get; set; }

        #region ConfigurationElementBase

        /// <summary>
        /// 元素是否可用
        /// </summary>
        public bool Enabled
        {
            get
            {
                return this._Enabled;
            }
            set
            {
                // Off the UI thread, Dispatcher.Invoke runs the delegate synchronously, so the new
                // state is applied before the setter returns.
                if (!this.Dispatcher.CheckAccess())
                    this.Dispatcher.Invoke(
                        (Action)
                        delegate
                            {
                                this._Enabled = value;
                                this.IsEnabled = value;
                            },
                        new object[] {});
                else
                {
                    this._Enabled = value;
                    this.IsEnabled = value;
                }
            }
        }

        public bool Visible
        {
            get
            {
                return this._Visible;
            }
            set
            {
                // Stored before marshaling, so the getter reports the new value even on a
                // background thread.
                this._Visible = value;
                if (!this.Dispatcher.CheckAccess())
                    this.Dispatcher.Invoke(
                        (Action)
                        delegate
                            {
                                // false maps to Collapsed rather than Hidden, so a hidden group
                                // takes no layout space.
                                this.Visibility = value ? Visibility.Visible : Visibility.Collapsed;
                            },
                        new object[] {});
                else
                {
                    this.Visibility = value ? Visibility.Visible : Visibility.Collapsed;
                }
            }
        }

        #endregion

        #region IContainerControl Properties

        public ControlCollection ControlList { get; set; }

        #endregion

        #endregion

        #region Constructor

        public GroupBoxLayout()
        {
            this.ControlList = new ControlCollection();
        }

        #endregion

        #region Public Method

        public void Initialize()
        {
            GroupLayoutDefinition child = this.Definition as GroupLayoutDefinition;
            // Any other definition type leaves the control unstyled, without content and without
            // the language subscription.
            if (child == null) return;

            Background = new SolidColorBrush(Colors.Transparent);
            BorderBrush = new SolidColorBrush(Colors.Gray);
            BorderThickness = new Thickness(1);

            // Needs Device and Controller, because it registers the control and creates the child
            // through the device's factory.
            this.BuildLayout(child);

            // -1 marks an unset size, so the WPF default sizing stays in place.
            if (this.Definition.Width != -1)
            {
                this.Width = this.Definition.Width;
            }

            if (this.Definition.MinWidth != -1)
            {
                this.MinWidth = this.Definition.MinWidth;
            }

            if (!string.IsNullOrWhiteSpace(this.Definition.Margin))
            {
                // Expects four comma-separated numbers in Thickness order (left, top, right,
                // bottom). For example, "4,2,4,2" gives 4 left, 2 top, 4 right and 2 bottom.
                string[] values = this.Definition.Margin.Split(new char[] {','});
                this.Margin = new Thickness(Convert.ToDouble(values[0]), Convert.ToDouble(values[1]),
                    Convert.ToDouble(values[2]), Convert.ToDouble(values[3]));
            }

            // Local mode makes Tab order inside the group follow the children's TabIndex values
            // within this subtree only.
            this.SetValue(KeyboardNavigation.TabNavigationProperty, KeyboardNavigationMode.Local);

            // Dispose removes this handler; Close does not.
            this.Device.ResourceProvider.LanguageChanged += OnLanguageChanged;
            this.IsEnabled = this.Definition.Enabled;
        }

        private void OnLanguageChanged(string culture)
        {
            // This handler receives the culture but does not use it, because the resource provider
            // resolves the label key for the current language.
            if (!string.IsNullOrWhiteSpace(Definition.Label))
            {
                this.SetLabelText(this.Device.ResourceProvider.GetString(Definition.Label));
            }
        }

        private void BuildLayout(GroupLayoutDefinition layout)
        {
            // Registers before any content is created, so the group is known to the device before
            // its child is built.
            this.Device.RegisterControlWithRule(this);

            if (!string.IsNullOrWhiteSpace(layout.Label))
            {
                this.SetLabelText(this.Device.ResourceProvider.GetString(layout.Label));
            }

            // GroupBox Content holds a single element, so only the first child definition is used
            // and any others are ignored. The child is created with this group passed as its
            // container.
            if (layout.GetElementCount() > 0)
            {
                ControlDefinition cd = layout.Children[0] as ControlDefinition;
                this.Content = this.Device.ControlFactory.CreateControl(this.Controller, this, cd);
            }
        }

        public void AddControl(ControlDefinition controlDefinition)
        {
        }

        public void RemoveControl(string name)
        {
        }

        public void Close()
        {
            // Only detaches the control from the device; the language subscription and the
            // references stay until Dispose.
            this.Device.RemoveControl(this);
        }

        public void SetLabelText(string text)
        {
            // Always goes through the dispatcher because LanguageChanged may be raised off the UI
            // thread. Each call builds a new 12-point TextBlock that replaces the header, bold
            // when the definition asks for it.
            this.Dispatcher.Invoke(
                (Action)
                delegate
                    {
                        TextBlock txtBlock = new TextBlock();
                        txtBlock.FontSize = 12;
                        txtBlock.Text = text;
                        if (this.Definition.Bold) txtBlock.FontWeight = FontWeights.Bold;
                        this.Header = txtBlock;
                    },
                new object[] {});
        }

        #endregion

        #region IDisposable成员(IDisposable Members)

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases resources only when the argument is true. Because each reference is checked and
        /// then nulled, a second call skips the collection and device steps.
        /// </summary>
        public virtual void Dispose(bool disposable)
        {
            if (disposable)
            {
                if (this.ControlList != null)
                {
                    this.ControlList.Dispose();
                    this.ControlList = null;
                }

                if (this.Device != null)
                {
                    this.Device.ResourceProvider.LanguageChanged -= OnLanguageChanged;
                    this.Device.RemoveControl(this);
                    this.Device = null;
                }

                this.Controller = null;
                this.Container = null;
                this.Definition = null;
            }
        }

        #endregion

        #region ILocalizable Methods

        public void OnCultureChanged(string culture)
        {
        }

        #endregion
    } //end of class GroupBoxLayout.
}
