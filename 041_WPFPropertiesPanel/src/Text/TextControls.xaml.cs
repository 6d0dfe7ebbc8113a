/*
 * Code-behind for a user control that exposes two bindable dependency properties, a
 * properties-panel reference and a slider color, and otherwise only loads its XAML.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;


using InteropDependencies.PropertiesPanel;

using NeverTranslateNS;

using IPropertiesPanel = WPFCommonFiles.Interfaces.IPropertiesPanel;

namespace WPFPropertiesPanel.Text
{
    /// <summary>
    /// Interaction logic for TextControls.xaml
    /// </summary>
    public partial class TextControls : UserControl
    {
        public static readonly DependencyProperty PropertiesPanelGateProperty = DependencyProperty.Register(
          nameof(PropertiesPanelGate), typeof(IPropertiesPanel), typeof(TextControls), new PropertyMetadata());

        /// <summary>
        /// The default color is read from the application resources when the type is initialized,
        /// so the cast fails if Application.Current is missing or the resource is absent or not a
        /// Color.
        /// </summary>
        public static readonly DependencyProperty SliderColorProperty = DependencyProperty.Register(
          nameof(SliderColor), typeof(Color), typeof(TextControls),
          new PropertyMetadata((Color) Application.Current.Resources[NeverTranslateClass.NeverTranslate("InputPrimaryColor")]));


        public TextControls()
        {
            InitializeComponent();
        }

        public IPropertiesPanel PropertiesPanelGate { get => (IPropertiesPanel) GetValue(PropertiesPanelGateProperty); set => SetValue(PropertiesPanelGateProperty, value); }
        public Color SliderColor { get => (Color) GetValue(SliderColorProperty); set => SetValue(SliderColorProperty, value); }
    }
}
