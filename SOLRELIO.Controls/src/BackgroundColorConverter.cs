using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace SOLRELIO.Controls
{
    /// <summary>
    /// BackgroundColor Converter
    /// </summary>
    public class BackgroundColorConverter : System.Windows.Data.IValueConverter
    {
        /// <summary>
        /// Convert value
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>+
        /// <param name="parameter"></param>
        /// <param name="culture"></param>        
        /// <returns>Radial gradient brush of the color passed</returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Unboxing requires a Color; null or any other type throws.
            Color color = (Color)value;
            
            RadialGradientBrush gradient = new RadialGradientBrush();
            GradientStop second = new GradientStop();
            // Stops are drawn by offset, not insertion order: the fixed color sits at the center
            // (offset 0) and blends into the passed color, which holds from 0.982 out to the edge.
            second.Offset = 0.982;
            second.Color = color;
            GradientStop first = new GradientStop();
            first.Color = Color.FromArgb(255, 175, 178, 176);
            gradient.GradientStops.Add(second);
            gradient.GradientStops.Add(first);            
            return gradient;
        }

        /// <summary>
        /// ConvertBack
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>        
        /// <returns>Not supported</returns>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
