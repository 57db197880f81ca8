// Plain stand-in for the Syncfusion WPF chart library, written from this project's callers, not the vendor's code.
using System.Windows;
using System.Windows.Controls;

namespace Syncfusion.UI.Xaml.Charts
{
    /// <summary>
    /// The side of the chart a legend is placed on.
    /// </summary>
    public enum ChartDock
    {
        /// <summary>Below the plot.</summary>
        Bottom
    }

    /// <summary>
    /// The chart's legend: a content control whose content (for example a panel of check boxes)
    /// the chart shows on the side given by <see cref="DockPosition"/>.
    /// </summary>
    public class ChartLegend : ContentControl
    {
        /// <summary>Identifies the <see cref="DockPosition"/> property.</summary>
        public static readonly DependencyProperty DockPositionProperty = DependencyProperty.Register(
            "DockPosition", typeof(ChartDock), typeof(ChartLegend),
            new PropertyMetadata(ChartDock.Bottom));

        /// <summary>Side of the chart the legend is placed on (default <see cref="ChartDock.Bottom"/>).</summary>
        public ChartDock DockPosition
        {
            get { return (ChartDock)GetValue(DockPositionProperty); }
            set { SetValue(DockPositionProperty, value); }
        }
    }
}
