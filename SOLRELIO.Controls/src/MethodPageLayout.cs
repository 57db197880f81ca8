/*
 * Hosts the layout of one method wizard page as this control's content. Initialize treats
 * Definition as a MethodPageDefinition and, when it is one, takes the first child of its View. If
 * that child is a LayoutDefinition, the device's control factory builds it with this control as
 * parent and the result becomes Content. AddControl, RemoveControl and OnCultureChanged do
 * nothing. Enabled and Visible can be set from any thread, and Dispose releases the control
 * collection, detaches from the device and drops its references.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

using SOLRELIO.Configuration;
using SOLRELIO.Common;
using SOLRELIO.UI;
using SOLRELIO.Network;
using SOLRELIO.Localization;

namespace SOLRELIO.Controls
{
    /// <summary>
    /// Represents the MethodPage layout control used within the MethodWidget.
    /// </summary>
    public class MethodPageLayout : ContentControl, IControl, IDisposable, IContainerControl, IControlEx, ILocalizable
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
        /// Public field backing Enabled; assigning it directly skips the IsEnabled update the
        /// property performs.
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
                // Dispatcher.Invoke runs the assignment on the control's UI thread and blocks the
                // caller until it completes, so the value is applied by the time the setter
                // returns.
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
                // _Visible is stored on the calling thread before marshalling, while Visibility
                // changes on the UI thread; false maps to Collapsed, so a hidden page takes no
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

        /// <summary>
        /// Constructor.
        /// </summary>
        public MethodPageLayout()
        {
            this.ControlList = new ControlCollection();
        }

        #region IControl Members

        /// <summary>
        /// IControl interface method.
        /// </summary>
        public void Initialize()
        {
            // A definition of another type gives null here, and BuildLayout then leaves the
            // content empty.
            MethodPageDefinition pageDefn = this.Definition as MethodPageDefinition;
            this.BuildLayout(pageDefn);
        }

        private void BuildLayout(MethodPageDefinition pageDefn)
        {
            if (pageDefn != null)
            {
                // Only the first View child is considered; if it is not a LayoutDefinition nothing
                // is built, even when later children are layouts.
                LayoutDefinition layoutDefn = pageDefn.View.Children.FirstOrDefault() as LayoutDefinition;
                if (layoutDefn != null)
                {
                    // Controller and Device must be assigned before Initialize, since the factory
                    // call reads both.
                    IControl childControl = this.Device.ControlFactory.CreateControl(this.Controller, this, layoutDefn);
                    Content = childControl;
                }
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
            // Close only asks the device to remove this control; it does not dispose it.
            this.Device.RemoveControl(this as IControl);
        }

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

        private void Dispose(bool disposable)
        {
            if (disposable)
            {
                if (this.ControlList != null)
                {
                    this.ControlList.Dispose();
                    this.ControlList = null;
                }

                // Device is set to null after removal, so a repeated Dispose does not remove the
                // control from the device twice; the ControlList check above does the same for the
                // collection.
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
