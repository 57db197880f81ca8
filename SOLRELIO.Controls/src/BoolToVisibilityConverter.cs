using System;
using System.Windows.Data;
using System.Windows;

namespace SOLRELIO.Controls
{

    /// <summary>
    /// Bool to Visibility Converter
    /// </summary>
    [ValueConversion(typeof(bool), typeof(System.Windows.Visibility))]
    public class BoolToVisibilityConverter : IValueConverter
    {
        /// <summary>
        /// Contructor
        /// </summary>
        public BoolToVisibilityConverter()
        {
            FalseEquivalent = Visibility.Collapsed;
        }

        /// <summary>
        /// Visibility for false value
        /// </summary>
        public Visibility FalseEquivalent { get; set; }

        /// <summary>
        /// Convert value
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>        
        /// <param name="parameter"></param>
        /// <param name="culture"></param>        
        /// <returns>Is flag if true is visible, otherwise FalseEquivalent attribute</returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Null is treated as false and gets FalseEquivalent; a value that is not a bool
            // throws.
            bool? b = (bool?)value;
            // Inversion only happens for a boxed bool parameter; a string such as "True" written
            // in XAML is ignored.
            if (parameter is bool)
            {
                if ((bool)parameter)
                {
                    // Negating null keeps it null, so an inverted null still yields
                    // FalseEquivalent.
                    b = !b;
                }
            }
            return (b ?? false) ? Visibility.Visible : FalseEquivalent;
        }

        /// <summary>
        /// ConvertBack
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>        
        /// <returns>Is true if Visibility.Visible meaning is Visible attribute</returns>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            Visibility v = (Visibility)value;

            // Hidden counts as Collapsed so both non-visible states invert to Visible.
            if (v == Visibility.Hidden)
            {
                v = Visibility.Collapsed;
            }

            if (parameter is bool)
            {
                if ((bool)parameter)
                {
                    v = v == Visibility.Collapsed ? Visibility.Visible : Visibility.Collapsed;
                }
            }
            // Only Visible maps to true.
            return v == Visibility.Visible;
        }
    }
}
