/*
 * A read-only, non-focusable TextBox that shows a localized label. ApplyLabels looks up
 * Definition.Label through the device's resource provider and writes the result to Text, with four
 * spaces in front for each TabIndent level. Initialize applies the label, reads layout settings
 * from a StaticTextBlockDefinition and subscribes to the provider's LanguageChanged event so the
 * text is rebuilt when the language changes; Dispose and Close unsubscribe. Device and Definition
 * must be set before Initialize, because ApplyLabels uses both.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using SOLRELIO.Common;
using SOLRELIO.Network;
using SOLRELIO.UI;
using System.Windows.Input;
using System.Text;
using SOLRELIO.Localization;

namespace SOLRELIO.Controls
{
    /// <summary>
    /// Static text box control class. 
    /// </summary>
#pragma warning disable 1591
    public class StaticTextBox : System.Windows.Controls.TextBox, IControl, IDisposable, IControlEx, ILocalizable
    {
        public bool _Visible;
        /// <summary>
        /// With Focusable false and tab navigation off, keyboard focus does not land on the label.
        /// </summary>
        public StaticTextBox()
        {
            VerticalAlignment = VerticalAlignment.Center;
            Focusable = false;
            KeyboardNavigation.SetTabNavigation(this, KeyboardNavigationMode.None);
        }
        #region IControlEx Members

        public IDPIContainer Container { get; set; }
        public ControlDefinition Definition { get; set; }
        public IWidgetController Controller { get; set; }
        public IDevice Device { set; get; }

        #endregion

        public bool Enabled
        {
            get
            {
                return IsEnabled;
            }
            // Enabled is backed directly by IsEnabled, so reading it also reflects a direct
            // IsEnabled change.
            set
            {
                if (!Dispatcher.CheckAccess())
                {
                    Dispatcher.Invoke((Action)(() => this.IsEnabled = value));
                }
                else
                {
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
                    Dispatcher.Invoke((Action)(() => Visibility = (value) ?(System.Windows.Visibility.Visible):(System.Windows.Visibility.Collapsed)));
                }
                else
                {
                    Visibility = (value) ? (System.Windows.Visibility.Visible) : (System.Windows.Visibility.Collapsed);
                }
            }
        }

        #region IDisposable Members

        /// <summary>
        /// Dispose the base and managed resources.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }
        public virtual void Dispose(bool disposable)
        {
            if (disposable)
            {                
                if (Device != null)
                {            
                    // Removing a new delegate instance works because delegates compare equal by
                    // target and method. Device is cleared afterwards, so Close, which uses
                    // Device, has to come before Dispose.
                    Device.ResourceProvider.LanguageChanged -= new LanguageChangedDelegate(ResourceProvider_LanguageChanged);
                    Device = null;
                }
            }
        }
        #endregion
        /// <summary>
        /// Applies current language to the TextBox UI.
        /// </summary>
        public void ApplyLabels()
        {
            // With TabIndent 2 the text is eight spaces followed by the localized label; zero or a
            // negative value gives the label alone.
            if (Definition.TabIndent > 0)
            {
                int TabValue = Definition.TabIndent;
                StringBuilder strbuilder = new StringBuilder();
                while (TabValue != 0)
                {
                    strbuilder.Append("    ");//4spaces
                    TabValue--;
                }
                strbuilder.Append(Device.ResourceProvider.GetString(Definition.Label));

                Text = strbuilder.ToString();
            }
            else
            {
                // set the legend for the control.
                Text = Device.ResourceProvider.GetString(Definition.Label);
            }
            // Each label pass also makes the control its own DataContext.
            DataContext = this;
        }
        public void Initialize()
        {
            // initialize with initial margin
            Margin = new Thickness(1, 5, 1, 5);
            // set text to the normal 
            ApplyLabels();

            // The label is applied before this type check. A definition of another type still gets
            // its text but returns before the LanguageChanged subscription, so its text then
            // changes only through OnCultureChanged.
            StaticTextBlockDefinition layout = Definition as StaticTextBlockDefinition;
            if (layout == null)
            {
                return;
            }
            if (layout.Width != -1)
            {
                Width = layout.Width;
            }
            // This is replaced by the later Enabled = Definition.Enabled.
            IsEnabled = false;
            // In WPF, MinWidth takes precedence over Width, so a configured Width below 220 still
            // lays out at 220.
            MinWidth = 220;
            // Matching is case-sensitive on the exact names; any other value keeps the inherited
            // FontWeight.
            switch (layout.FontWeight)
                {
                    case "Normal":
                        this.FontWeight = System.Windows.FontWeights.Normal;
                        break;
                    case "SemiBold":
                        this.FontWeight = System.Windows.FontWeights.SemiBold;
                        break;
                    case "Bold":
                        this.FontWeight = System.Windows.FontWeights.Bold;
                        break;
                    default:
                        break;
                }
           
            // The definition's TextAlignment positions the whole control through
            // HorizontalAlignment, and it starts from Center when the value is missing or not
            // recognised.
            HorizontalAlignment = HorizontalAlignment.Center;
                if (!string.IsNullOrEmpty(layout.TextAlignment))
                {
                    switch (layout.TextAlignment.ToLower())
                    {
                        case "center":
                            HorizontalAlignment = HorizontalAlignment.Center;
                            break;
                        case "left":
                            HorizontalAlignment = HorizontalAlignment.Left;
                            break;
                        case "right":
                            HorizontalAlignment = HorizontalAlignment.Right;
                            break;
                        case "stretch":
                            HorizontalAlignment = HorizontalAlignment.Stretch;
                            break;
                    }
                }

            VerticalAlignment = VerticalAlignment.Center;
                if (!string.IsNullOrEmpty(layout.VerticalAlignment))
                {
                    switch (layout.VerticalAlignment.ToLower())
                    {
                        case "center":
                            VerticalAlignment = VerticalAlignment.Center;
                            break;
                        case "bottom":
                            VerticalAlignment = VerticalAlignment.Bottom;
                            break;
                        case "top":
                            VerticalAlignment = VerticalAlignment.Top;
                            break;
                        case "stretch":
                            VerticalAlignment = VerticalAlignment.Stretch;
                            break;
                    }
                }

                // Same four-part margin format as elsewhere: "1,2,3,4" gives Thickness(1,2,3,4).
                // Fewer parts or a non-number throws.
                if (!String.IsNullOrWhiteSpace(layout.Margin))
                {
                    string[] margin = Definition.Margin.Split(',');
                    Margin = new Thickness(Convert.ToDouble(margin[0]), Convert.ToDouble(margin[1]), Convert.ToDouble(margin[2]), Convert.ToDouble(margin[3]));
                }

                if (!string.IsNullOrEmpty(Definition.Background))
                {
                    // The string is parsed by BrushConverter, so a colour name or a "#RRGGBB"
                    // value works; an unparsable string throws.
                    BrushConverter converter = new BrushConverter();
                    Brush brush = (Brush)converter.ConvertFrom(Definition.Background);
                    Background = brush;
                }

                // set enabled
                Enabled = Definition.Enabled;
                //register to event for language change 
                Device.ResourceProvider.LanguageChanged += new LanguageChangedDelegate(ResourceProvider_LanguageChanged);
        }
        void ResourceProvider_LanguageChanged(string culture)
        {
            //Change the text in the control to new language
            ApplyLabels();
        }

        public void SetLabelText(string text)
        {
            // Dispatcher.Invoke lets this be called from any thread; the caller blocks until Text
            // is set on the UI thread.
            this.Dispatcher.Invoke(new Action(() => { this.Text = text; }));
        } 

        public void Close()
        {
            Device.ResourceProvider.LanguageChanged -= new LanguageChangedDelegate(ResourceProvider_LanguageChanged);
            Device.RemoveControl(this);
        }

        public void OnCultureChanged(string culture)
        {
            ApplyLabels();
        }

    }

}
