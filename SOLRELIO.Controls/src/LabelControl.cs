/*
 * Displays a labelled value with a unit, arranging the Label, Text and Unit elements in a grid
 * according to one of three styles: Line, Wave or Plain. Initialize derives the style from the
 * concrete definition type, applies the margin and unit visibility, and then calls
 * ApplyControlState to place the elements. CreateControlDefinition goes the other way, building a
 * definition whose type matches the current ControlType. Language changes reapply the labels.
 */
using System;
using System.ComponentModel;

using System.Windows;
using System.Windows.Controls;

using SOLRELIO.Common;
using SOLRELIO.Core;
using SOLRELIO.Localization;
using SOLRELIO.Configuration;

namespace SOLRELIO.Controls
{
    /// <summary>
    /// LabelControl.xaml 的交互逻辑
    /// </summary>
	public partial class LabelControl : DataControl
	{
        public LabelControl()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// The concrete definition type follows ControlType: Line gives a LineLabelDefinition, Wave
        /// a WaveLabelDefinition, Plain a LabelDefinition. Name and label are copied onto whichever
        /// was created.
        /// </summary>
        public override ControlDefinition CreateControlDefinition()
        {
            ControlDefinition cd = null;
            switch (this.ControlType)
            {
                case ControlStyle.Line:
                    cd = new LineLabelDefinition();
                    break;
                case ControlStyle.Wave:
                    cd = new WaveLabelDefinition();
                    break;
                case ControlStyle.Plain:
                    cd = new LabelDefinition();
                    break;
            }

            cd.Name = this.ControlName;
            cd.Label = this.ControlLabel;

            return cd;
        }

        /// <summary>
        /// Must run after ControlType is set, which Initialize ensures, so the layout matches the
        /// definition type.
        /// </summary>
        protected override void ApplyControlState()
        {
            switch (this.ControlType)
            {
                case ControlStyle.Line:
                    this.SetLineStyle();
                    break;
                case ControlStyle.Wave:
                    this.SetWaveStyle();
                    break;
                case ControlStyle.Plain:
                    this.SetPlainStyle();
                    break;
            }
        }

        private void SetWaveStyle()
        {
            // Wave puts the label on its own top row across three columns, with the value in
            // column 0 and the unit in column 1 of the row below.
            Grid.SetRow(this.Label, 0);
            Grid.SetColumn(this.Label, 0);
            Grid.SetColumnSpan(this.Label, 3);
            Grid.SetColumn(this.Text, 0);
            Grid.SetRow(this.Text, 1);
            Grid.SetColumn(this.Unit, 1);
            Grid.SetRow(this.Unit, 1);
        }

        private void SetLineStyle()
        {
            // Line keeps everything on row 0, with the value in column 1 and the unit in column 2.
            // The label keeps whatever grid position it already has.
            Grid.SetColumn(this.Text, 1);
            Grid.SetRow(this.Text, 0);
            Grid.SetColumn(this.Unit, 2);
            Grid.SetRow(this.Unit, 0);
        }

        private void SetPlainStyle()
        {
            this.Label.Visibility = Visibility.Visible;
            this.Text.Visibility = Visibility.Visible;
            // Without a definition the unit is shown. Hidden, unlike Collapsed, keeps the unit's
            // space in the layout.
            this.Unit.Visibility = (this.Definition == null || this.Definition.ShowUnit) ? Visibility.Visible : Visibility.Hidden;
        }

        public override void OnCultureChanged(string culture)
        {
            this.ApplyLabels();
        }

        public override void Initialize()
        {
            // The base setup runs first, so the converter and labels below operate on an
            // initialized control.
            base.Initialize();

            this.InitializeConverter();

            this.ApplyLabels();

            if (this.DataItem != null) this.DataItem.PropertyChanged += new PropertyChangedEventHandler(DataItem_PropertyChanged);

            if (!this.Definition.ShowUnit)
            {
                this.Unit.Visibility = Visibility.Hidden;
            }

            // The type checks run in this order, and the first match decides the style.
            if (this.Definition is LabelDefinition)
            {
                this.ControlType = ControlStyle.Plain;
                LabelDefinition label = this.Definition as LabelDefinition;

                if (!string.IsNullOrWhiteSpace(label.Margin))
                {
                    // RemoveEmptyEntries drops blank pieces, so "1,,2,3" gives only three values.
                    string[] values = label.Margin.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                    this.Margin = new Thickness(Convert.ToDouble(values[0]), Convert.ToDouble(values[1]),
                        Convert.ToDouble(values[2]), Convert.ToDouble(values[3]));
                }
            }
            else if (this.Definition is LineLabelDefinition)
            {
                this.ControlType = ControlStyle.Line;
            }
            else if (this.Definition is WaveLabelDefinition)
            {
                this.ControlType = ControlStyle.Wave;
            }

            // Applied after the LabelDefinition branch, so when set it determines the final
            // margin.
            if (!string.IsNullOrWhiteSpace(this.Definition.Margin))
            {
                string[] values = this.Definition.Margin.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                this.Margin = new Thickness(Convert.ToDouble(values[0]), Convert.ToDouble(values[1]),
                    Convert.ToDouble(values[2]), Convert.ToDouble(values[3]));
            }

            this.ApplyControlState();
            if (this.Definition.Width != -1)
            {
                // Unlike GroupBoxLayout, this width sizes only the label element and not the whole
                // control.
                this.Label.Width = Definition.Width;
            }
            // Makes XAML bindings resolve against this control's own properties.
            this.DataContext = this;
        }

        void DataItem_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }

        public override void Close()
        {
            base.Close();
        }
	}
}
