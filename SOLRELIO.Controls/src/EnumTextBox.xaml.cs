using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using SOLRELIO.Common;
using SOLRELIO.Network;
using SOLRELIO.UI;
using SOLRELIO.Data;
using System.Windows.Controls.Primitives;
using SOLRELIO.Configuration;
#pragma warning disable 1591
namespace SOLRELIO.Controls
{
    /// <summary>
    /// Interaction logic for EnumTextBox.xaml
    /// </summary>
    public partial class EnumTextBox : DataControl
    {

        /// <summary>
        /// Specialized control constructor.
        /// </summary>
        public EnumTextBox()
        {
            InitializeComponent();
        }              

        public override void OnCultureChanged(string culture)
        {
            // Update label.
            ApplyLabels();
        }
        /// <summary>
        /// Initialize the Specialized control.
        /// </summary>
        public override void Initialize()
        {
            // Initialize the data control.
            base.Initialize();
            // Initialize the converter for the subordinate data element (combo box).
            InitializeConverter();
            // based on configuration, set the control is enabled.
            EnumLabel.IsEnabled = Definition.Enabled;

            if (!string.IsNullOrEmpty(Definition.Background))
            {
                BrushConverter converter = new BrushConverter();
                // Accepts any BrushConverter string such as "Red" or "#FF00FF00"; an unparsable
                // string throws and aborts the rest of Initialize.
                Brush brush = (Brush)converter.ConvertFrom(Definition.Background);
                EnumLabel.Background = brush;
            }


            if (!string.IsNullOrEmpty(Definition.TextAlignment))
            {
                switch (Definition.TextAlignment.ToLower())
                {
                    case "center":
                        EnumLabel.TextAlignment = System.Windows.TextAlignment.Center;
                        break;
                    case "left":
                        EnumLabel.TextAlignment = System.Windows.TextAlignment.Left;
                        break;
                    case "right":
                        EnumLabel.TextAlignment = System.Windows.TextAlignment.Right;
                        break;
                    default:
                        break;
                }
            }

            // -1 means no width configured; the width goes to the inner text box, while the margin
            // below goes to the whole control.
            if (Definition.Width != -1)
            {
                EnumLabel.Width = Definition.Width;
            }
            if (!String.IsNullOrWhiteSpace(Definition.Margin))
            {
                string[] margin = Definition.Margin.Split(',');
                // Margin format is four comma-separated numbers, left,top,right,bottom; fewer
                // parts throw.
                Margin = new Thickness(Convert.ToDouble(margin[0]), Convert.ToDouble(margin[1]), Convert.ToDouble(margin[2]), Convert.ToDouble(margin[3]));
            }

            // Apply the intiail control state to the UI element.
            ApplyControlState();
            // Complete the UI glue by setting the subordinate's UI Element.
            DataContext = this;
        }
    }
}
