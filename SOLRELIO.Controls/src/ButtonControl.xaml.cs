/*
 * Builds a clickable button from a ButtonDefinition and routes its clicks to the owning device or
 * widget controller. Initialize must run after Definition, Controller and Device are set: it
 * applies size, margin and alignment, wires the click handler and sets the localized label. Clicks
 * dispatch on ActionType to launch a use case, raise an event or run an operation, each named by
 * Action. Hovering pushes the localized description and label to the controller, and culture
 * changes re-read the label through the controller's resource provider.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;

using SOLRELIO.Common;
using SOLRELIO.Network;
using SOLRELIO.Configuration;
using SOLRELIO.UI;
using SOLRELIO.Localization;


namespace SOLRELIO.Controls
{
    /// <summary>
    /// Interaction logic for ButtonControl.xaml
    /// </summary>
    public partial class ButtonControl : DataControl
    {

        /// <summary>
        /// Gets and sets the Container reference
        /// </summary>
        public SOLRELIO.UI.IDPIContainer Container
        {
            get;
            set;
        }
        /// <summary>
        /// Constructor
        /// </summary>
        public ButtonControl()
        {
            InitializeComponent();
            MouseEnter += new System.Windows.Input.MouseEventHandler(ButtonControl_MouseEnter);
        }

        #region Event Handlers
        /// <summary>
        /// Resolves Description and Label as resource keys each time the pointer enters. A
        /// non-empty description feeds both the button tooltip and the controller's help area,
        /// while the label is sent even when there is no description.
        /// </summary>
        void ButtonControl_MouseEnter(object sender, MouseEventArgs e)
        {
           if(Definition == null)
               return;
            if (sender == this)
            {
                if (!string.IsNullOrEmpty(Definition.Description))
                {
                    btn.ToolTip = Controller.ResourceProvider.GetString(Definition.Description); 
                    Controller.ShowControlHelp(Controller.ResourceProvider.GetString(Definition.Description));
                }
                Controller.ShowControlLabel(Controller.ResourceProvider.GetString(Definition.Label));
            }
            
        }
        #endregion
        /// <summary>
        /// Builds the BUttonControl from the Button definition
        /// </summary>
        public override void Initialize()
        {
            ButtonDefinition def = Definition as ButtonDefinition;
            // Margin is four comma-separated numbers in left, top, right, bottom order, so
            // "5,2,5,0" gives Thickness(5,2,5,0). Empty entries are dropped before indexing, so
            // "5,,2,0" or fewer than four values throws. Parsing follows the current culture.
            if (!string.IsNullOrWhiteSpace(def.Margin))
            {
                string[] s = def.Margin.Split(new[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                btn.Margin = new Thickness(Convert.ToDouble(s[0]), Convert.ToDouble(s[1]), Convert.ToDouble(s[2]), Convert.ToDouble(s[3]));
            }
            if (def.Height > 0)
            {
                btn.Height = def.Height;
            }
            if (def.MinWidth > 0)
            {
                btn.MinWidth = def.MinWidth;
            }
            if (def.Width > 0)
            {
                btn.Width = def.Width;
            }

            // The click handler, enabled and visible state, data context, default flag and label
            // are applied only inside this branch. An unrecognized alignment value still enters it
            // and keeps the default alignment. When HorizontalAlignment is empty, the control and
            // its definition are both marked disabled and hidden, and clicks are not wired.
            if (!string.IsNullOrEmpty(def.HorizontalAlignment))
            {
                switch (def.HorizontalAlignment.ToLower())
                {
                    case "center":
                        this.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        break;
                    case "left":
                        this.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        break;
                    case "right":
                        this.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                        break;
                    case "stretch":
                        this.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                        break;

                }
                btn.Click += new RoutedEventHandler(OnButtonClick);
                IsEnabled = Definition.Enabled;
                Visible = Definition.Visible;
                btn.DataContext = Definition;
                // IsDefault makes pressing Enter in the window activate this button.
                btn.IsDefault = def.IsDefault;
                ApplyLabels();
            }
            else
            {
                IsEnabled = false;
                Visible = false;
                def.Enabled = false;
                def.Visible = false;
                btn.DataContext = def;
            }
            if (!string.IsNullOrEmpty(def.VerticalAlignment))
            {

                switch (def.VerticalAlignment.ToLower())
                {
                    case "bottom":
                        this.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                        break;
                    case "center":
                        this.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        break;
                    case "stretch":
                        this.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                        break;
                    case "top":
                        this.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                        break;
                }
            }
            // Each language switch reaches OnCultureChanged, which re-reads the label.
            Device.ResourceProvider.LanguageChanged += new LanguageChangedDelegate(OnCultureChanged);

        }


        /// <summary>
        /// Fires when a button is clicked
        /// </summary>
        /// <param name="sender"></param>
        private void OnButtonClick(object sender, RoutedEventArgs e)
        {
            ButtonDefinition def = Definition as ButtonDefinition;
            (sender as Button).Focus();
            // ActionType is compared case-sensitively, and a null, empty or unrecognized value
            // leaves the click without effect. Action is passed unchanged as the use case, event
            // or operation name.
            if (Device != null && Controller != null && def != null)
            {
                if (!string.IsNullOrEmpty(def.ActionType) && def.ActionType.Equals("UseCase"))
                {
                    Device.LaunchUseCase(def.Action);
                }
                else if ("Event".Equals(def.ActionType))
                {

                    Controller.ExecuteEvent(def.Action);
                }
                else if ("Operation".Equals(def.ActionType))
                {
                    Controller.ExecuteOperation(def.Action);
                }
            }
        }
        /// <summary>
        /// Watcher to update the language
        /// </summary>
        /// <param name="culture"></param>
        private void ResourceProvider_LanguageChanged(string culture)
        {
            ApplyLabels();
        }


        /// <summary>
        /// Gets and applys the button label from the resource provider
        /// </summary>
        private void ApplyLabels()
        {
            btn.Content = Controller.ResourceProvider.GetString(Definition.Label);
        }

        /// <summary>
        /// Sets the button value
        /// </summary>
        /// <param name="Label"></param>
        public override void SetLabel(string Label)
        {
            // The Label argument is not used. The content is re-read from Definition.Label,
            // exactly as ApplyLabels does.
            btn.Content = Controller.ResourceProvider.GetString(Definition.Label);
        }

        public override void Close()
        {
        }

        /// <summary>
        /// diposes the button container
        /// </summary>
        protected override void Dispose(bool disposable)
        {
            if (disposable == true)
            {
                // Removing a newly created delegate works because delegates bound to the same
                // method on the same instance compare equal.
                MouseEnter -= new System.Windows.Input.MouseEventHandler(ButtonControl_MouseEnter);

                btn.Click -= new RoutedEventHandler(OnButtonClick);
               
            }
            base.Dispose(disposable);
        }


        public override void OnCultureChanged(string culture)
        {
            ApplyLabels();
        }


    }
}
