/*
 * Shows a non-focusable, localized text label built from a StaticTextBlockDefinition. Once
 * Definition and Device are set, Initialize resolves the label through the device's resource
 * provider and applies width, wrapping, font, alignment, margin and background. It then subscribes
 * to language changes so that ApplyLabels re-runs on each switch. Enabled and Visible keep backing
 * fields, and Visible also drives Visibility on the UI thread. Dispose unsubscribes from language
 * changes and drops the device and container references.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Controls;
using SOLRELIO.Common;
using System.Xml.Serialization;
using SOLRELIO.Network;
using SOLRELIO.UI;
using SOLRELIO.Configuration;
using SOLRELIO.Controls;
using SOLRELIO.Localization;

namespace SOLRELIO.Controls
{
    public class StaticTextBlock : TextBlock, IControl, IControlEx
    {
        public bool _Enabled;
        public bool _Visible;
        
        /// <summary>
        /// Gets and sets the Container reference
        /// </summary>
        public SOLRELIO.UI.IDPIContainer Container
        {
            get;
            set;
        }
        public StaticTextBlock()
            : base()
        {
            VerticalAlignment = System.Windows.VerticalAlignment.Center;
            Focusable = false;
            // Tab navigation None keeps keyboard focus from entering this element or its
            // descendants, in line with Focusable being false.
            KeyboardNavigation.SetTabNavigation(this, KeyboardNavigationMode.None);
        }

        /// <summary>
        /// Gets and sets the text block definition element loaded
        /// from the container configuration
        /// </summary>
        public ControlDefinition Definition
        {
            get;
            set;
        }

        /// <summary>
        /// Gets and sets the Widget Controller
        /// </summary>
        public IWidgetController Controller
        {
            get;
            set;
        }

        /// <summary>
        /// Gets and sets the Device this text block is related to
        /// </summary>
        public IDevice Device
        {
            get;
            set;
        }

        /// <summary>
        /// Gets and sets the Enabled state of the text block
        /// </summary>
        public bool Enabled
        {
            get
            {
                return _Enabled;
            }
            set
            {
                // Only the backing field changes; the element's own IsEnabled is left alone, so
                // this has no visible effect on the text. The write is marshalled to the UI thread
                // when called from another thread.
                if (!Dispatcher.CheckAccess())
                {
                    Dispatcher.Invoke(new Action(() =>
                    {
                        _Enabled = value;
                    }));
                }
                else
                {
                    _Enabled = value;
                }
            }
        }

        /// <summary>
        /// Gets and sets the value of whether the 
        /// text block is visible on the screen.
        /// </summary>
        public bool Visible
        {
            get
            {
                return _Visible;
            }
            set
            {
                // The field is updated on the caller's thread before the Visibility change is
                // marshalled. A value of false maps to Collapsed, so the block also gives up its
                // layout space.
                _Visible = value;
                if (!Dispatcher.CheckAccess())
                {
                    Dispatcher.Invoke(new Action(() =>
                    {
                        Visibility = (value == true) ? Visibility.Visible : Visibility.Collapsed;
                    }));
                }
                else
                {
                    Visibility = (value == true) ? Visibility.Visible : Visibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// Applies the global and local labels based on the definition
        /// </summary>
        public virtual void ApplyLabels()
        {
            if (Definition == null)
                return;
            // Each TabIndent level prefixes four spaces, so TabIndent 2 yields eight spaces
            // followed by the resolved label. A value of zero or below takes the plain path.
            if (Definition.TabIndent > 0)
            {
                int indent = Definition.TabIndent;
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
               
                while (indent != 0)
                {
                    sb.Append("    ");
                    indent--;
                }
                sb.Append(Device.ResourceProvider.GetString(Definition.Label));
                Text = sb.ToString();
            }
            else
            {

                // Without a device or resource provider, Text keeps its previous value.
                if (Device != null && Device.ResourceProvider != null)
                    Text = Device.ResourceProvider.GetString(Definition.Label);
            }
               
            // Points bindings inside the element at the control itself.
            DataContext = this;
            
           

        }

        /// <summary>
        /// Builds the text block from the static text block definition
        /// </summary>
        public void Initialize()
        {
            StaticTextBlockDefinition textDef = Definition as StaticTextBlockDefinition;
            // A definition of any other type leaves the block unconfigured and not subscribed to
            // language changes.
            if (textDef == null)
                return;

            ApplyLabels();

            // A width of -1 keeps the automatic width sized to the text.
            if (textDef.Width != -1)
            {
                Width = textDef.Width;
            }
            
            
            
            // Wrapping is on only for "true" in any letter case. Any other non-empty value forces
            // NoWrap, and an empty value keeps the default.
            if (!string.IsNullOrEmpty(textDef.TextWrapping)
                && textDef.TextWrapping.ToLower() == "true")
                this.TextWrapping = System.Windows.TextWrapping.Wrap;
            else if(!string.IsNullOrEmpty(textDef.TextWrapping))
                this.TextWrapping = System.Windows.TextWrapping.NoWrap;


            // Only bold, semibold and normal are recognized; any other value keeps the current
            // weight.
            switch (textDef.FontWeight.ToLower())
            {
                case "bold":
                    this.FontWeight = FontWeights.Bold;
                    break;
                case "semibold":
                    this.FontWeight = FontWeights.SemiBold;
                    break;
                case "normal":
                    this.FontWeight = FontWeights.Normal;
                    break;
            }


            

            // A size of 0 falls back to 10pt, which FontSizeConverter turns into
            // device-independent pixels: 10 × 96 / 72 ≈ 13.33.
            if (textDef.FontSize != 0)
            {
                FontSize = textDef.FontSize;
            }
            else
            {
                FontSizeConverter converter = new FontSizeConverter();
               FontSize = (double)converter.ConvertFrom("10pt");
            }

            // Horizontal placement defaults to centered and is read from TextAlignment rather than
            // from a horizontal alignment setting. Unknown values keep Center.
            HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            if (!string.IsNullOrEmpty(Definition.TextAlignment))
            {
                switch (Definition.TextAlignment.ToLower())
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
            }
            VerticalAlignment = System.Windows.VerticalAlignment.Center;
            if (!string.IsNullOrEmpty(Definition.VerticalAlignment))
            {

                switch (Definition.VerticalAlignment.ToLower())
                {
                    case "center":
                        this.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        break;
                    case "bottom":
                        this.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                        break;
                    case "top":
                        this.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                        break;
                    case "stretch":
                        this.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                        break;

                }
            }
            // Margin is read as left, top, right, bottom, so "3,0,1,0" equals the default used
            // when none is given. Empty entries are kept here, so "3,,1,0" or fewer than four
            // values throws.
            if (!string.IsNullOrWhiteSpace(Definition.Margin))
            {
                string[] s = Definition.Margin.Split(new[] { ',' });
                Margin = new Thickness(Convert.ToDouble(s[0]), Convert.ToDouble(s[1]), Convert.ToDouble(s[2]), Convert.ToDouble(s[3]));
            }
            else
            {
                Margin = new Thickness(3, 0, 1, 0);
            }

            if (!string.IsNullOrEmpty(Definition.Background))
            {

                // BrushConverter accepts color names or hex forms such as "#FF0000". An
                // unparseable value throws and stops the rest of Initialize, including the
                // language subscription.
                System.Windows.Media.BrushConverter bc = new System.Windows.Media.BrushConverter();
                System.Windows.Media.Brush brush = (System.Windows.Media.Brush)bc.ConvertFrom(Definition.Background);
                Background = brush;

            }
            // Each language switch re-runs ApplyLabels, which replaces any text set through
            // SetLabelText.
            if (Device != null && Device.ResourceProvider != null)
                Device.ResourceProvider.LanguageChanged += new LanguageChangedDelegate(ResourceProvider_LanguageChanged);
        }


        private void ResourceProvider_LanguageChanged(string culture)
        {
            ApplyLabels();
        }

        public void SetLabelText( string text)
        {
            // Invoke blocks until the UI thread has set the text, and runs inline when already on
            // that thread. The text is shown verbatim, without any resource lookup.
            Dispatcher.Invoke(new Action(() =>
                {
                    this.Text = text;
            }));
        }

        /// <summary>
        /// Called when the text block is closing
        /// </summary>
        public void Close()
        {
            // Removes the block from the device's control registry. This needs Device to still be
            // set, so it must run before Dispose.
            Device.RemoveControl(this);
        }
        /// <summary>
        /// Called when a culture change is requited 
        /// on the static text block control
        /// </summary>
        /// <param name="culture"></param>
        public void OnCultureChanged(string culture)
        {
            ApplyLabels();
        }


        /// <summary>
        /// diposes the text block
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// diposes the text block
        /// </summary>
        private void Dispose(bool disposable)
        {
            if (disposable == true)
            {
                
                // The fresh delegate matches the one added in Initialize because both target the
                // same method and instance. Device is nulled afterwards, so Close cannot follow
                // Dispose.
                if (Device != null)
                {
                    if (Device.ResourceProvider != null)
                        Device.ResourceProvider.LanguageChanged -= new LanguageChangedDelegate(ResourceProvider_LanguageChanged);
                    Device = null;
                }
                if (Container != null)
                    Container = null;
            }
           
        }
    }
}
