using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Windows.Data;
using System.Windows.Controls;

namespace SOLRELIO.Controls
{
    /// <summary>
    /// Convert a collection of validation errors to string
    /// </summary>
    public class ErrorsToMessageConverter : IValueConverter
    {
        /// <summary>
        /// Convert value
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>        
        /// <returns>Transformed value</returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            StringBuilder sb = new StringBuilder();
            // Any other value type, including null, produces an empty string rather than null.
            ReadOnlyCollection<ValidationError> allErrors = value as ReadOnlyCollection<ValidationError>;
            if (allErrors != null)
            {
                // Errors without content are skipped instead of adding blank lines.
                foreach (ValidationError error in allErrors.Where(e => e.ErrorContent != null))
                {
                    // AppendLine ends every message with a line break, the last one included, so
                    // two errors give two terminated lines.
                    sb.AppendLine(error.ErrorContent.ToString());
                }
            }
            object result = sb.ToString();
            return result;
        }

        /// <summary>
        /// Convert back value. Not supported.
        /// </summary>
        /// <param name="value">Value</param>
        /// <param name="targetType">Target type</param>
        /// <param name="parameter">Parameter</param>
        /// <param name="culture">Culture</param>
        /// <returns>Not supported</returns>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// SelectionChangedDelegate
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public delegate void SelectionChangedDelegate(object sender, SelectionChangedEventArgs e);
}
