/*
 * Displays a single value with an optional unit, configured from a ValueTextDefinition. Initialize
 * runs only for that definition type and then sets text alignment, margin and unit visibility.
 * CreateControlDefinition copies the control's name, label, enabled and visible flags and
 * IncludeIf into a new ValueTextDefinition. Language changes reapply the labels, and disposal
 * clears the control's resources before the base cleanup.
 */
using System;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Media;

using SOLRELIO.Common;
using SOLRELIO.Core;
using SOLRELIO.Localization;
using SOLRELIO.UI;
using SOLRELIO.Configuration;

using Brush = System.Windows.Media.Brush;
using Brushes = System.Windows.Media.Brushes;
using Binding = System.Windows.Data.Binding;

namespace SOLRELIO.Controls
{
    /// <summary>
    /// ValueTextControl.xaml 的交互逻辑
    /// </summary>
    public partial class ValueTextControl : DataControl
    {
        #region Constructor

        public ValueTextControl()
        {
            InitializeComponent();
        }

        #endregion

        public override ControlDefinition CreateControlDefinition()
        {
            ControlDefinition cd = new ValueTextDefinition();
            cd.Name = this.ControlName;
            cd.Label = this.ControlLabel;
            cd.Enabled = this.Enabled;

            cd.Visible = this.Visible;
            cd.IncludeIf = this.IncludeIf;
            return cd;
        }

        protected override void ApplyControlState()
        { 
            
        }

        public override void Initialize()
        {
            ValueTextDefinition definition = this.Definition as ValueTextDefinition;
            // Returns before base.Initialize, so a control with any other definition type stays
            // entirely uninitialized.
            if (definition == null) return;
            base.Initialize();

            this.InitializeConverter();

            if (!string.IsNullOrEmpty(definition.TextAlignment))
            {
                // Matching ignores case, so "Center" and "CENTER" behave the same. Any other value
                // keeps the alignment set in XAML.
                switch (definition.TextAlignment.ToLower())
                {
                    case "center":
                        this.txtValue.TextAlignment = TextAlignment.Center;
                        break;
                    case "left":
                        this.txtValue.TextAlignment = TextAlignment.Left;
                        break;
                    case "right":
                        this.txtValue.TextAlignment = TextAlignment.Right;
                        break;
                    default:
                        break;
                }
            }

            if (!string.IsNullOrWhiteSpace(definition.Margin))
            {
                // Splits without dropping empty entries, so exactly four numbers are expected in
                // left, top, right, bottom order.
                string[] values = definition.Margin.Split(new char[] {','});
                this.Margin = new Thickness(Convert.ToDouble(values[0]), Convert.ToDouble(values[1]),
                    Convert.ToDouble(values[2]), Convert.ToDouble(values[3]));
            }

            if (!definition.ShowUnit)
            {
                // Collapsing the unit frees its space, and centering the control keeps the value
                // visually centered.
                this.txtUnit.Visibility = Visibility.Collapsed;
                this.HorizontalAlignment = HorizontalAlignment.Center;
            }
            else
            {
                this.HorizontalAlignment = HorizontalAlignment.Center;
                // With the unit shown, its column is sized to the unit text.
                this.col.Width = new GridLength(1,GridUnitType.Auto);
                this.txtUnit.Visibility = Visibility.Visible;
            }

            this.ApplyControlState();
            this.DataContext = this;
        }

        /// <summary>
        /// 数据内容制变时DataContext数据未变,需要手动触发插入元素变更指令
        /// </summary>
        private void OnDataChanged()
        {
            // Does nothing when no data item is bound.
            if (this.DataItem != null)
            {
                this.DataItem.IsHot = true;
            }
        }

        public override void  Close()
        {
 	         base.Close();
        }

        public override void SetStatus(IOStatus status)
        {
            base.SetStatus(status);
        }

        public override void  OnCultureChanged(string culture)
        {
 	        // The base handling runs first, and then the labels are refreshed for the new culture.
 	        base.OnCultureChanged(culture);

            this.ApplyLabels();
        }

        protected override void Dispose(bool isDisposable)
        {
            if (isDisposable)
            {
                // Resources are cleared only on an explicit dispose, before the base cleanup runs.
                this.Resources.Clear();
            }

            base.Dispose(isDisposable);
        }
    } //end of class ValueTextControl.
}
