/*
 * Turns a nullable bool into a WPF Visibility for one-way bindings, with an optional string
 * parameter that flips the value before it is mapped.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace ZALREVAN_UIP.Control
{

    #region Convertors
    /// <summary>
    /// Converts a bool to Visibility: true collapses, false or null shows;
    /// the "Invert" parameter flips the value first
    /// </summary>
    [ValueConversion(typeof(bool), typeof(System.Windows.Visibility))]
    public class VisibilityConverter : IValueConverter
    {
        #region data
        /// <summary>
        /// The parameter must equal this text exactly, since the comparison is ordinal and
        /// case-sensitive; any other value leaves the input as is.
        /// </summary>
        public const string Invert = "Invert";
        #endregion data

        #region public methods
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null value stays null, but a non-null value that is not a bool throws
            // InvalidCastException.
            bool? inv = (bool?)value;
            if (parameter != null)
            {
                // A parameter that is not a string becomes null after the as cast, so it never
                // matches.
                if ((parameter as string) == Invert)
                {
                    // Negating null gives null, so a null value stays Visible even with Invert.
                    inv = !inv;
                }
            }

            // Only a true value collapses; false and null both map to Visible.
            return (inv != null && inv.Value) ? System.Windows.Visibility.Collapsed : System.Windows.Visibility.Visible;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Bindings through this converter can only flow from source to target.
            throw new NotSupportedException();
        }
        #endregion public methods
    }
    #endregion
}
