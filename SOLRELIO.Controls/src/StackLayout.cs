/*
 * Arranges a configured list of child controls in a stack for page widgets. Initialize reads a
 * StackLayoutDefinition for orientation, alignment, size and margin, and passes the panel to the
 * device's RegisterControlWithRule. It then builds each child definition through the device's
 * control factory, wrapping children marked to scroll in a ScrollViewer. A WaveOptionSet child
 * with its own children also has each of those added to this panel as a sibling and can set the
 * panel's height. Enabled and Visible can be set from any thread, and Dispose detaches the size
 * handler, clears the children and removes the panel from its device.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using SOLRELIO.Configuration;
using SOLRELIO.Common;
using SOLRELIO.UI;
using SOLRELIO.Network;
using SOLRELIO.Localization;

namespace SOLRELIO.Controls
{
    /// <summary>
    /// Represents the Stack layout control used within the PageWidget.
    /// </summary>
    public class StackLayout : StackPanel, IControl, IDisposable, IContainerControl, IControlEx, ILocalizable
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

        private IWidgetController _Controller;
        /// <summary>
        /// IControl interface property.
        /// </summary>
        public IWidgetController Controller
        {
            get { return _Controller; }
            set { _Controller = value; }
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
        /// Public field backing Enabled; Initialize sets IsEnabled without updating this field.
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
                // Dispatcher.Invoke makes the caller wait until the UI thread has applied both the
                // field and IsEnabled.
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
                // _Visible is written before the thread check and again in whichever branch runs;
                // false maps to Collapsed, so the panel takes no space.
                _Visible = value;
                if (!Dispatcher.CheckAccess())
                {
                    Dispatcher.Invoke((Action)delegate()
                    {
                        _Visible = value;
                        this.Visibility = value == true ? Visibility.Visible : Visibility.Collapsed;
                    });
                    return;
                }
                _Visible = value;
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

        /// <summary>
        /// Constructor.
        /// </summary>
        public StackLayout()
        {
            this.ControlList = new ControlCollection();

            this.SizeChanged += new SizeChangedEventHandler(StackLayout_SizeChanged);
        }

        void StackLayout_SizeChanged(object sender, SizeChangedEventArgs e)
        {
        }

        #region IControl Members

        /// <summary>
        /// IControl interface method.
        /// </summary>
        public void Initialize()
        {
            StackLayoutDefinition stackLayoutDefn = this.Definition as StackLayoutDefinition;
            if (stackLayoutDefn == null) return;

            // Orientation is compared after lowercasing, so "Horizontal" and "HORIZONTAL" both
            // match; a null or any other value gives Vertical.
            if (stackLayoutDefn.Orientation != null 
                && stackLayoutDefn.Orientation.ToLower() == "horizontal")
            {
                this.Orientation = Orientation.Horizontal;
            }
            else
            {
                this.Orientation = Orientation.Vertical;
            }

            // Each axis is read on its own; a horizontal alignment other than Right or Left gives
            // Center.
            if (stackLayoutDefn.VerticalAlignment == "Center")
            {
                // Alignment names are compared case-sensitively, so "center" does not match; a
                // vertical value other than Center or Bottom, Top included, leaves
                // VerticalAlignment unchanged.
                this.VerticalAlignment = VerticalAlignment.Center;
            }
            else if (stackLayoutDefn.VerticalAlignment == "Bottom")
            {
                this.VerticalAlignment = VerticalAlignment.Bottom;
            }

            if (stackLayoutDefn.HorizontalAlignment == "Right")
            {
                this.HorizontalAlignment = HorizontalAlignment.Right;
            }
            else if (stackLayoutDefn.HorizontalAlignment == "Left")
            {
                this.HorizontalAlignment = HorizontalAlignment.Left;
            }
            else
            {
                this.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            }

            // Each -1 means unset and leaves the panel's default size; BuildLayout runs after
            // these, so a WaveOptionSet height replaces the Height set here.
            if (stackLayoutDefn.Height != -1)
            {
                this.Height = stackLayoutDefn.Height;
            }

            if (stackLayoutDefn.MinWidth != -1)
            {
                this.MinWidth = stackLayoutDefn.MinWidth;
            }

            if (stackLayoutDefn.Width != -1)
            {
                this.Width = stackLayoutDefn.Width;
            }

            this.BuildLayout(stackLayoutDefn);

            if (!String.IsNullOrWhiteSpace(stackLayoutDefn.Margin))
            {
                // RemoveEmptyEntries drops empty parts, so "4,,2,0,1" becomes 4, 2, 0, 1 for left,
                // top, right and bottom; fewer than four remaining parts throws on indexing.
                string[] values = stackLayoutDefn.Margin.Split(new string[] {","}, StringSplitOptions.RemoveEmptyEntries);
                this.Margin = new Thickness(Convert.ToDouble(values[0]), Convert.ToDouble(values[1]), Convert.ToDouble(values[2]), Convert.ToDouble(values[3]));
            }

            // Cycle makes Tab wrap from the last child back to the first instead of leaving the
            // panel.
            KeyboardNavigation.SetTabNavigation(this, KeyboardNavigationMode.Cycle);

            // This uses the definition's Enabled, not the Enabled property.
            this.IsEnabled = this.Definition.Enabled;
        }

        private void BuildLayout(LayoutDefinition layout)
        {
			// The panel is registered with the device before any child is created.
			this.Device.RegisterControlWithRule(this);

            foreach (IConfigurationElement element in layout.Children)
            {
                ControlDefinition controlDefn = element as ControlDefinition;
                // Children are added in definition order, so a WaveOptionSet's own control comes
                // before the option controls added below it.
                this.AddControl(controlDefn);

                //update to layout if set height in xml file
                if (controlDefn.TypeOf == "WaveOptionSet" && controlDefn.Children.Count > 0)
                {
                    // Only a set whose definition is a WaveOptionSetDefinition with a height other
                    // than -1 changes the panel height, and the last such set wins.
                    WaveOptionSetDefinition setDefn = controlDefn as WaveOptionSetDefinition;
                    if (setDefn != null && setDefn.Height != -1)
                    {
                        this.Height = setDefn.Height;
                    }

                    foreach (IConfigurationElement el in controlDefn.Children)
                    {
                        // Each option definition is built by this panel and added as its direct
                        // child, right after the set.
                        ControlDefinition waveOptionDefn = el as ControlDefinition;
                        this.AddControl(waveOptionDefn);
                    }
                }
            }
        }

        /// <summary>
        /// IControl interface method.
        /// </summary>
        public void AddControl(ControlDefinition controlDefinition)
        {
            IControl childControl = this.Device.ControlFactory.CreateControl(this.Controller, this, controlDefinition);
            UIElement childElement = childControl as UIElement;

            // A scrolling child is wrapped in a ScrollViewer whose vertical bar is always shown,
            // and CanContentScroll lets content that implements IScrollInfo scroll by item; the
            // wrapper, not the control, is then added to Children.
            if (controlDefinition.Scroll)
            {
                childElement = new ScrollViewer() { VerticalScrollBarVisibility = ScrollBarVisibility.Visible, CanContentScroll = true, Content = childControl };
            }

            this.Children.Add(childElement);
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
            // Close removes the panel from the device but leaves its children and references in
            // place.
            this.Device.RemoveControl(this as IControl);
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
                // Removal works with a new delegate because delegates for the same method and
                // instance compare equal.
                this.SizeChanged -= new SizeChangedEventHandler(StackLayout_SizeChanged);
                if (this.ControlList != null)
                {
                    this.ControlList.Dispose();
                    this.ControlList = null;
                }

                // Children are cleared after the collection is disposed, detaching every child
                // element, ScrollViewer wrappers included, from the panel.
                this.Children.Clear();

                // Device is set to null after removal, so a second Dispose skips this call.
                if (this.Device != null)
                {
                    this.Device.RemoveControl(this as IControl);
                    this.Device = null;
                }

                // Makes it available for garbage collection.
                this.Controller = null;
                this.Container = null;
                this.Definition = null;
            }
        }

        #endregion
    }
}
