// Stands in for the XAML namespace mapping of the Microsoft.Xaml.Behaviors.Wpf package.
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.microsoft.com/xaml/behaviors", "Microsoft.Xaml.Behaviors")]
