/*
 * Sets up a label control from a LabelDefinition. Initialize runs the base setup and
 * InitializeConverter, then applies margin, background, text alignment and width from the
 * definition. Last, ApplyControlState arranges the grid by definition type, and the control
 * becomes its own DataContext. If Definition is not a LabelDefinition, everything after
 * InitializeConverter is skipped.
 */
using System;
using System.Windows;
using System.Windows.Media;
using SOLRELIO.Common;
using SOLRELIO.Configuration;

namespace SOLRELIO.Controls
{
    /// <summary>
    /// A single EnumLabel control for displaying data items
    /// </summary>
    public partial class EnumLable : DataControl
    {
        public EnumLable()
        {
            InitializeComponent();
        }

        public override void OnCultureChanged(string culture)
        {
            ApplyLabels();
        }

        public override void Initialize()
        {
            base.Initialize();

            InitializeConverter();

            LabelDefinition labelDef = this.Definition as LabelDefinition;

            //Initialize labels
            if (labelDef != null)
            {
                if (!(string.IsNullOrWhiteSpace(labelDef.Margin)))
                {
                    // Entries are read in left, top, right, bottom order; "5,0,5,0" gives left 5,
                    // top 0, right 5, bottom 0, and empty entries such as in "5,,0,5,0" are
                    // dropped before indexing.
                    string[] margins = labelDef.Margin.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                    this.Margin = new Thickness(Convert.ToDouble(margins[0]), Convert.ToDouble(margins[1]),
                        Convert.ToDouble(margins[2]), Convert.ToDouble(margins[3]));
                }

                if (!String.IsNullOrEmpty(this.Definition.Background))
                {
                    BrushConverter converter = new BrushConverter();
                    // BrushConverter takes a color name or a hex string such as "#FF0000".
                    var backGroundColor = (Brush)converter.ConvertFrom(this.Definition.Background);
                    EnumLabel.Background = backGroundColor;
                }
                if (!string.IsNullOrEmpty(this.Definition.TextAlignment))
                {
                    // Lowercasing makes the match case-insensitive; any other value leaves the
                    // alignment as it was.
                    switch (this.Definition.TextAlignment.ToLower())
                    {
                        case "center": EnumLabel.TextAlignment = TextAlignment.Center;
                            break;
                        case "left": EnumLabel.TextAlignment = TextAlignment.Left;
                            break;
                        case "right": EnumLabel.TextAlignment = TextAlignment.Right;
                            break;
                    }
                }
                // A width of -1 means none is configured, so the element keeps its XAML width.
                if (!(this.Definition.Width == -1))
                {
                    EnumLabel.Width = (Double)this.Definition.Width;
                }

                // This runs after the width step, so a "linelabel" type replaces any configured
                // width with 200.
                this.ApplyControlState();

                // Bindings in the XAML resolve against this control's own properties.
                DataContext = this;
            }

        }

        protected override void ApplyControlState()
        {
            LabelDefinition labelDef = this.Definition as LabelDefinition;

            //Initialize labels
            if (labelDef != null)
            {
                if (!string.IsNullOrEmpty(this.Definition.Type))
                {
                    // "enumlabel" hides Label and shrinks its column to zero; "linelabel" shows it
                    // in a 200-wide column beside a left-aligned 200-wide value. Other types
                    // change nothing.
                    switch (this.Definition.Type.ToLower())
                    {
                        case "enumlabel":
                            Label.Visibility = System.Windows.Visibility.Collapsed;
                            col1.Width = new System.Windows.GridLength(0);
                            break;
                        case "linelabel":
                            Label.Visibility = System.Windows.Visibility.Visible;
                            EnumLabel.TextAlignment = TextAlignment.Left;
                            col1.Width = new System.Windows.GridLength(200);
                            EnumLabel.Width = 200;
                            EnumLabel.HorizontalAlignment = HorizontalAlignment.Left;
                            break;
                    }
                }
            }
        }
    }
}
