using System;
using System.Windows.Data;
using System.Windows.Media;

namespace SOLRELIO.Controls
{
    /// <summary>
    /// RangeIndicatorLightPosition Converter
    /// </summary>
    public class RangeIndicatorLightPositionConverter : IValueConverter
    {
        /// <summary>
        /// Convert value
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>+
        /// <param name="parameter"></param>
        /// <param name="culture"></param>        
        /// <returns>Transformed angle</returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A null value gives a zero offset; any other value that is not a boxed double fails
            // the unboxing cast.
            double angle = 0.0;
            if (value != null)
                angle = (double)value;

            // Children apply in order, so the rotation comes before the shift; the bound value
            // moves the light along Y only.
            TransformGroup transformGroup = new TransformGroup();
            RotateTransform rotateTransform = new RotateTransform();
            TranslateTransform translateTransform = new TranslateTransform();
            translateTransform.Y = angle;
            transformGroup.Children.Add(rotateTransform);
            transformGroup.Children.Add(translateTransform);
            return transformGroup;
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
