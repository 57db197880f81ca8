/*
 * A TabItem whose header and body are built from a TabItemDefinition. Initialize applies the
 * maximum width and margin, then BuildLayout registers the tab with the device and asks the
 * device's control factory to create one header control and one body control from the first child
 * of the "Header" and "Body" elements. It then applies the definition's enabled and visible
 * settings. The Enabled and Visible setters move writes onto the dispatcher thread, and Dispose
 * disposes ControlList, removes the tab from its device and clears references.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using SOLRELIO.Common;
using SOLRELIO.Configuration;
using SOLRELIO.Network;
using SOLRELIO.UI;
using SOLRELIO.Localization;

namespace SOLRELIO.Controls
{
    public class TabItemControl : TabItem, IControl, IDisposable, IContainerControl, IControlEx, ILocalizable
    {
        
        public bool _Enabled;
        public bool _Visible;
        #region IControlEx Members

        public IDPIContainer Container { get; set; }
        public ControlDefinition Definition { get; set; }
        public IWidgetController Controller { get; set; }
        public IDevice Device { set; get; }

        #endregion

        #region IControl Members

        public bool Enabled
        {
            get
            {
                return _Enabled;
            }
            set
            {
                // Enabled stores the flag and applies it to IsEnabled; Initialize applies the
                // definition's value.
                if (!Dispatcher.CheckAccess())
                {
                    // The flag and IsEnabled are both written inside one dispatcher call, so they
                    // change together on the UI thread.
                    Dispatcher.Invoke((Action)(() => { _Enabled = value; IsEnabled = value; }));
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
                _Visible = value;
                if (!Dispatcher.CheckAccess())
                {
                    Dispatcher.Invoke((Action)(() => Visibility = (value) ? Visibility.Visible : Visibility.Collapsed));
                }
                else
                {
                    Visibility = (value) ? Visibility.Visible : Visibility.Collapsed;
                }
            }
        }
         #endregion

        #region IContainerControl Members

        public ControlCollection ControlList { get; set; }

        #region IDisposable Members

        public void Dispose()
        {
             Dispose(true);
             GC.SuppressFinalize(this);
        }

            public virtual void Dispose(bool disposable)
            {
                if (disposable)
                {
                    // ControlList is nulled after disposal, so a repeated Dispose skips it.
                    if (ControlList != null)
                    {
                        ControlList.Dispose();
                        ControlList = null;
                    }
                    if (Device != null)
                    {
                        // Dispose already removes the tab from the device and nulls Device, so
                        // Close, which uses Device, has to come before Dispose.
                        Device.RemoveControl(this);
                        Device = null;
                    }
                    Controller = null;
                    Container = null;
                    Definition = null;
                }
        }
        #endregion
        #endregion
        public TabItemControl()
        {
            // ControlList is created here, so it is non-null from construction until Dispose.
            ControlList = new ControlCollection();
        }

        public virtual void Initialize()
        {
            TabItemDefinition Layout = Definition as TabItemDefinition;
            // A MaxWidth of zero or less leaves the tab's width unconstrained.
            if (Definition.MaxWidth > 0)
            {
                MaxWidth = Definition.MaxWidth;
            }

            if (!string.IsNullOrWhiteSpace(Layout.Margin))
            {
                string[] margin = Definition.Margin.Split(',');
                Margin = new Thickness(Convert.ToDouble(margin[0]), Convert.ToDouble(margin[1]), Convert.ToDouble(margin[2]), Convert.ToDouble(margin[3]));
            }
            BuildLayout(Layout);             
            // IsEnabled and Visibility are set directly rather than through Enabled and Visible,
            // so _Enabled and _Visible are not updated here.
            IsEnabled = Definition.Enabled;
            Visibility = (Definition.Visible) ? Visibility.Visible : Visibility.Collapsed;


        }
        /// <summary>
        /// Builds the tab header and body from the layout
        /// </summary>
        private void BuildLayout(TabItemDefinition layout)
        {
            // The tab is registered before its children are created, and each factory call
            // receives this tab as the parent.
            Device.RegisterControlWithRule(this);
            //get tab header
            TabHeaderDefinition header = layout.GetElement("Header") as TabHeaderDefinition;
            // Only the first child is used; the break skips any later ones, and with no children
            // Header stays unset.
            foreach (IConfigurationElement element in header.Children)
            {
                ControlDefinition tabHeaderDef = (element as ControlDefinition);
                Header = Device.ControlFactory.CreateControl(Controller, this, tabHeaderDef);
                break; // only one element can exist.
            }
            //get Tab body
            TabBodyDefinition body = layout.GetElement("Body") as TabBodyDefinition;
            // Same rule for the body: the first child becomes Content, and an empty Body leaves
            // Content unset.
            foreach (IConfigurationElement element in body.Children)
            {
                ControlDefinition tabBodyDef = (element as ControlDefinition);
                Content = Device.ControlFactory.CreateControl(Controller, this, tabBodyDef);
                break; // only one element can exist.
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
            Device.RemoveControl(this);
        }


        public void OnCultureChanged(string culture)
        {
            
        }
    }
}
