/*
 * Picks a WPF DataTemplate for an ElementDefinition through a resource keyed by its TypeOf in
 * ResourceElement; other items and null get none.
 */
using System.Windows.Controls;
using SOLRELIO.Configuration;
using System.Windows;
using System.Windows.Markup;
using SOLRELIO.Controls;

namespace SOLRELIO.FDI
{
    public class FDIControlFactory : DeviceControlFactory
    {
        /// <summary>
        /// Must be set before any ElementDefinition is selected.
        /// </summary>
        public static FrameworkElement ResourceElement { get; set; }

        public override System.Windows.DataTemplate SelectTemplate(object item)
        {
           if(item != null && item is ElementDefinition)
            {
                ElementDefinition itemDoc = item as ElementDefinition;
               return ResourceElement.FindResource(itemDoc.TypeOf) as System.Windows.DataTemplate;
            }

            return null;
        }
    }
}
