/*
 * User control that shows a drag count string through the Count dependency property, which
 * defaults to an empty string.
 */
using System.Windows;
using System.Windows.Controls;

namespace WPFCommonFiles.Drags;

public partial class DragCount : UserControl
{
    public static readonly DependencyProperty CountProperty = DependencyProperty.Register("Count", typeof(string), typeof(DragCount), new PropertyMetadata(string.Empty));

    public string Count
    {
        get => (string)GetValue(CountProperty);
        set => SetValue(CountProperty, value);
    }

    public DragCount()
    {
        InitializeComponent();
        // With the control as its own data context, bindings in its XAML that name no source
        // resolve against Count.
        DataContext = this;
    }
}
