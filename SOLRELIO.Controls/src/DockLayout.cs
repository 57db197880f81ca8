using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using SOLRELIO.Common;
using SOLRELIO.Configuration;
using SOLRELIO.Controls;
using SOLRELIO.Network;
using SOLRELIO.UI;
using SOLRELIO.Localization;

namespace SOLRELIO.Controls
{
    /// <summary>
    /// Dock Layout
    /// </summary>
    public class DockLayout : DockPanel, IControl, IDisposable, IContainerControl, ILocalizable, IControlEx
    {
        /// <summary>
        /// Variable to keep track of the enabled property              
        /// </summary>
        public bool _Enabled = false;

        /// <summary>
        /// Variable to keep track of the visible property
        /// </summary>
        public bool _Visible = false;

        /// <summary>
        /// Dock direction dictionary
        /// </summary>
        protected static Dictionary<string, Dock> DockDictionary;
        #region Properties

        /// <summary>
        /// Parent Container
        /// </summary>
        public IDPIContainer Container { get; set; }

        /// <summary>
        /// IRule Definition         
        /// </summary>
        public ControlDefinition Definition { get; set; }

        /// <summary>
        /// Device Instance
        /// </summary>
        public IDevice Device { get; set; }

        /// <summary>
        /// Widget Controller
        /// </summary>
        public IWidgetController Controller { get; set; }

        /// <summary>
        /// Control property
        /// </summary>
        public bool Enabled
        {
            get
            {
                return _Enabled;
            }
            set
            {
                // Marshals to the UI thread.
                if (!this.Dispatcher.CheckAccess())
                {
                    this.Dispatcher.Invoke(new Action(() => { _Enabled = value; this.IsEnabled = value; }));
                }
                else
                {
                    _Enabled = value;
                    this.IsEnabled = value;
                }
            }
        }

        /// <summary>
        /// visibility property
        /// </summary>
        public bool Visible
        {
            get
            {
                return _Visible;
            }
            set
            {
                // The field is set on the calling thread; Invoke blocks, so Visibility is updated
                // before the setter returns.
                _Visible = value;
                if (!this.Dispatcher.CheckAccess())
                {
                    this.Dispatcher.Invoke(new Action(() => this.Visibility = _Visible ? Visibility.Visible : Visibility.Collapsed));
                }
                else
                {
                    this.Visibility = value ? Visibility.Visible : Visibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// Children controls
        /// </summary>
        public ControlCollection ControlList { get; set; }

        #endregion
        #region Constructors

        /// <summary>
        ///  Constructor
        /// </summary>
        public DockLayout()
        {
            this.ControlList = new ControlCollection();
        }

        /// <summary>
        /// Constructor for static variables
        /// </summary>
        static DockLayout()
        {
            // Create Dictionary for Resource names
            DockDictionary = new Dictionary<string, Dock>();
            // Keys match exactly and case-sensitively; any other Dock value leaves the DockPanel
            // default of Left.
            DockDictionary["Left"] = Dock.Left;
            DockDictionary["Right"] = Dock.Right;
            DockDictionary["Top"] = Dock.Top;
            DockDictionary["Bottom"] = Dock.Bottom;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Initialize Control
        /// </summary>
        public void Initialize()
        {
            DockLayoutDefinition layout = this.Definition as DockLayoutDefinition;
            // A definition that is not a DockLayoutDefinition leaves the panel empty.
            if (layout == null) { return; }

            // Build dock layout...
            this.BuildLayout(layout);

            // Set margins on control.
            if (!string.IsNullOrWhiteSpace(layout.Margin))
            {
                // Needs at least four entries in left, top, right, bottom order, e.g. "5,10,5,0"
                // gives Left 5, Top 10, Right 5, Bottom 0. Empty entries are dropped, so "5,,10"
                // has two and throws. Numbers parse with the current culture, and this runs after
                // BuildLayout, so a bad margin throws with children already added.
                string[] margins = layout.Margin.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                this.Margin = new Thickness(
                    Convert.ToDouble(margins[0]),
                    Convert.ToDouble(margins[1]),
                    Convert.ToDouble(margins[2]),
                    Convert.ToDouble(margins[3])
                    );
            }
            this.IsEnabled = Definition.Enabled;

            //Work-around to get all nested layouts tabbabiltity after adding nested layout.
            KeyboardNavigation.SetTabNavigation(this, KeyboardNavigationMode.Continue);
        }

        /// <summary>
        /// Build dock layout
        /// </summary>
        /// <param name="layout">Dock layout</param>
        private void BuildLayout(DockLayoutDefinition layout)
        {
            // With LastChildFill, the last child added fills the remaining space, so definition
            // order decides which child that is.
            this.LastChildFill = layout.IsLastChildFill;

            // Control sender: device should be enabled on passive state 
            this.Device.RegisterControlWithRule(this);
            ControlDefinition controlDefinition;
            // Create controls defined within the view.
            foreach (IConfigurationElement item in Definition.Children)
            {
                // The cast is outside the try, so a child that is not a ControlDefinition ends the
                // loop instead of being logged.
                controlDefinition = (ControlDefinition)item;
                try
                {
                    //If feature is not active, Do not build layout on that feature... 
                    if (!string.IsNullOrWhiteSpace(controlDefinition.IncludeIf))
                    {
                        // A blank IncludeIf always includes the child.
                        if (!this.Device.IsFeatureSetMatch(controlDefinition.IncludeIf)) { continue; }
                    }
                    AddControl(controlDefinition);
                }
                catch (Exception e)
                {
                    // A failing child is logged and skipped; later siblings are still built.
                    Log.Error("Exception captured in DockLayout :: BuildLayout ", e);
                }
            }
        }

        /// <summary>
        /// Add Control dynamically
        /// </summary>
        /// <param name="controlDefinition">Control Definition</param>
        public void AddControl(ControlDefinition controlDefinition)
        {
            IControl control = this.Device.ControlFactory.CreateControl(this.Controller, this, controlDefinition);
            // A nested DockLayout is wrapped in a ScrollViewer, except one named "Layout".
            if (controlDefinition.Name != "Layout" && controlDefinition.TypeOf == "DockLayout")
            {
                ScrollViewer scrollViewer = new ScrollViewer() { HorizontalScrollBarVisibility = ScrollBarVisibility.Auto, VerticalScrollBarVisibility = ScrollBarVisibility.Auto };
                scrollViewer.PageRight();
                scrollViewer.CanContentScroll = true;
                scrollViewer.Content = control;
                if (!String.IsNullOrEmpty(controlDefinition.Dock) && DockDictionary.ContainsKey(controlDefinition.Dock))
                {
                    // The dock is set on the wrapper, since DockPanel reads it only from its
                    // direct children.
                    SetDock(scrollViewer, DockDictionary[controlDefinition.Dock]);
                }
                this.Children.Add(scrollViewer);
            }
            else
            {
                // Add dock direction property
                if (!String.IsNullOrEmpty(controlDefinition.Dock) && DockDictionary.ContainsKey(controlDefinition.Dock))
                {
                    SetDock(control as UIElement, DockDictionary[controlDefinition.Dock]);
                }
                this.Children.Add(control as UIElement);
            }
        }

        /// <summary>
        ///     Removes a control
        /// </summary>
        /// <param name="name">Control Name</param>
        public void RemoveControl(string name)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Cleanup before removing it
        /// </summary>
        public void Close()
        {
            // Dispose also removes the control from the device.
            this.Device.RemoveControl(this);
        }

        /// <summary>
        /// Called global culture changed 
        /// </summary>
        /// <param name="culture">current culture name</param>
        public void OnCultureChanged(string culture)
        {

        }

        /// <summary>
        /// Dispose method
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Dispose method called
        /// </summary>
        /// <param name="disposable">true is dispose, false is do nothing</param>
        private void Dispose(bool disposable)
        {
            // ControlList and Device are nulled after use so a second Dispose neither disposes the
            // list nor removes from the device again.
            if (disposable)
            {
                // Dispose child control list
                if (this.ControlList != null)
                {
                    this.ControlList.Dispose();
                    this.ControlList = null;
                }

                this.Children.Clear();
                if (this.Device != null)
                {
                    this.Device.RemoveControl(this);
                    this.Device = null;
                }
                this.Definition = null;
                this.Controller = null;
                this.Container = null;
            }
        }
        #endregion
    }
}
