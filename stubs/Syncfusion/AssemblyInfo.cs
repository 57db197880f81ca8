// Plain stand-in for the Syncfusion WPF chart library, written from this project's callers, not the vendor's code.
using System.Windows.Markup;

// The project's XAML reaches the chart types through this URI (xmlns:chart="http://schemas.syncfusion.com/wpf").
[assembly: XmlnsDefinition("http://schemas.syncfusion.com/wpf", "Syncfusion.UI.Xaml.Charts")]
[assembly: XmlnsPrefix("http://schemas.syncfusion.com/wpf", "syncfusion")]
