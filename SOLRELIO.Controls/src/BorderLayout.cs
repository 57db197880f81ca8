/*
 * Wraps a single configured child control in a thin gray border. After Definition, Device and
 * Controller are assigned, Initialize checks that the definition is a BorderLayoutDefinition and
 * styles the border. It then asks the device's control factory to build the first child
 * definition, sets the result as Child, and applies size, margin and tab behaviour from the
 * definition. The Enabled and Visible setters can be called from any thread and marshal onto the
 * UI thread. Dispose releases the control collection and removes the control from its device.
 */
using System;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Input;

using SOLRELIO.Configuration;
using SOLRELIO.Common;
using SOLRELIO.UI;
using SOLRELIO.Network;
using SOLRELIO.Localization;

namespace SOLRELIO.Controls
{
    /// <summary>
    /// Represents the Border layout control.
    /// </summary>
    public class BorderLayout : Border, IControl, IDisposable, IContainerControl, IControlEx, ILocalizable
    {
        #region IControl Members

        private IDPIContainer _Container;
        /// <summary>
        /// IControl interface property.
        /// </summary>
        public IDPIContainer Container
        {
            get { return _Container; }
            set { _Container = value; }
        }

        private ControlDefinition _Definition;
        /// <summary>
        /// IControl interface property.
        /// </summary>
        public ControlDefinition Definition
        {
            get { return _Definition; }
            set { _Definition = value; }
        }

        private IDevice _Device;
        /// <summary>
        /// IControl interface property.
        /// </summary>
        public IDevice Device
        {
            get { return _Device; }
            set { _Device = value; }
        }
        /// <summary>
        /// Public field backing Enabled; writing it directly changes neither IsEnabled nor the
        /// thread the change runs on.
        /// </summary>
        public bool _Enabled;
        /// <summary>
        /// IControl interface property.
        /// </summary>
        public bool Enabled
        {
            get { return _Enabled; }
            set
            {
                // When called off the UI thread, the update is sent through Dispatcher.Invoke,
                // which waits for the UI thread to run it, and the early return keeps the
                // assignment from running a second time on the calling thread.
                if (!Dispatcher.CheckAccess())
                {
                    Dispatcher.Invoke((Action)delegate()
                    {
                        _Enabled = value;
                        this.IsEnabled = value;
                    });
                    return;
                }
                _Enabled = value;
                this.IsEnabled = value;
            }
        }
        public bool _Visible;
        /// <summary>
        /// IControl interface property.
        /// </summary>
        public bool Visible
        {
            set
            {
                // _Visible takes the new value on the calling thread at once, and only Visibility
                // is marshalled; false gives Collapsed rather than Hidden, so the border frees its
                // layout space.
                _Visible = value;
                if (!Dispatcher.CheckAccess())
                {
                    Dispatcher.Invoke((Action)delegate()
                    {
                        this.Visibility = value == true ? Visibility.Visible : Visibility.Collapsed;
                    });
                    return;
                }
                this.Visibility = value == true ? Visibility.Visible : Visibility.Collapsed;
            }
            get { return _Visible; }
        }

        private ControlCollection _ControlList;
        /// <summary>
        /// IControl interface property.
        /// </summary>
        public ControlCollection ControlList
        {
            get { return _ControlList; }
            set { _ControlList = value; }
        }

        #endregion

        #region IContainerControl Members

        private IWidgetController _Controller;
        /// <summary>
        /// IControl interface property.
        /// </summary>
        public IWidgetController Controller
        {
            get { return _Controller; }
            set { _Controller = value; }
        }

        #endregion

        /// <summary>
        /// Constructor.
        /// </summary>
        public BorderLayout()
        {
            this.ControlList = new ControlCollection();
        }

        #region IControl Members

        /// <summary>
        /// IControl interface method.
        /// </summary>
        public void Initialize()
        {
            BorderLayoutDefinition borderLayoutDefn = this.Definition as BorderLayoutDefinition;
            // If Definition is not a BorderLayoutDefinition, Initialize returns before any
            // styling, sizing or child creation.
            if (borderLayoutDefn == null) return;

            this.Background = new SolidColorBrush(Colors.Transparent);

            BorderBrush = new SolidColorBrush(Colors.Gray);

            BorderThickness = new Thickness(1);

            CornerRadius = new CornerRadius(1);

            this.BuildLayout(borderLayoutDefn);

            // A width or height of -1 means not set and leaves WPF's automatic sizing in place.
            if (this.Definition.Width != -1)
            {
                this.Width = Definition.Width;
            }

            if (this.Definition.Height != -1)
            {
                this.Height = Definition.Height;
            }

            if (!String.IsNullOrWhiteSpace(this.Definition.Margin))
            {
                // string comes in as Left,Top,Right,Bottom
                string[] values = this.Definition.Margin.Split(",".ToCharArray());
                this.Margin = new Thickness(Convert.ToDouble(values[0]), Convert.ToDouble(values[1]), Convert.ToDouble(values[2]), Convert.ToDouble(values[3]));
            }

            // KeyboardNavigationMode.None allows no keyboard navigation inside this border's
            // contents.
            KeyboardNavigation.SetTabNavigation(this, KeyboardNavigationMode.None);
        }

        private void BuildLayout(BorderLayoutDefinition layout)
        {
            // With no child elements the border stays empty; children after the first are not
            // built, and a first child that is not a ControlDefinition reaches the factory as
            // null.
            if (layout.GetElementCount() > 0)
            {
                // Only the first child is used.
                ControlDefinition controlDefn = layout.Children[0] as ControlDefinition;
                IControl child = this.Device.ControlFactory.CreateControl(this.Controller, this, controlDefn);
                // The factory result becomes Child only if it is a UIElement; otherwise the
                // as-cast gives null and the border has no child.
                Child = child as UIElement;
            }
        }

        /// <summary>
        /// IControl interface method.
        /// </summary>
        public void AddControl(ControlDefinition controlDefinition)
        {
        }

        /// <summary>
        /// IControl interface method.
        /// </summary>
        public void RemoveControl(string name)
        {
        }

        /// <summary>
        /// IControl interface method.
        /// </summary>
        public void Close()
        {
            // Close asks the device to drop this control; unlike Dispose, it keeps Device and
            // ControlList.
            this.Device.RemoveControl(this as IControl);
        }

        #endregion

        #region IDisposable Members


        /// <summary>
        /// IDisposable interface method.
        /// </summary>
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

                // Device is cleared after removal, so a repeated Dispose skips this step; the
                // ControlList check above does the same for the collection.
                if (this.Device != null)
                {
                    this.Device.RemoveControl(this as IControl);
                    this.Device = null;
                }
            }
        }
        #endregion

        #region ILocalizable Members

        /// <summary>
        /// ILocalizable interface method.
        /// </summary>
        public void OnCultureChanged(string culture)
        {
        }

        #endregion
    }
}
