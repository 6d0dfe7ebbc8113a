/*
 * Section header that extends the shared header base with two dependency properties, settable from
 * XAML, styles or bindings. One controls the visibility of the header's menu and defaults to
 * Visible. The other holds the section's effect type and defaults to NotMapped until a value is
 * set.
 */
using System.Windows;
using InteropDependencies.Effects;

namespace WPFPropertiesPanel.PropertiesPanelUI
{
    /// <summary>
    /// Interaction logic for SectionHeaderControl.xaml
    /// </summary>
    public partial class SectionHeaderControl : BaseSectionHeaderControl
    {
        public static readonly DependencyProperty MenuVisibilityProperty = DependencyProperty.Register(
            nameof(MenuVisibility), typeof(Visibility), typeof(SectionHeaderControl), new PropertyMetadata(Visibility.Visible));

        /// <summary>
        /// The type of the section's effect, which the header's remove passes to the effect modifier.
        /// </summary>
        public static readonly DependencyProperty EffectTypeProperty = DependencyProperty.Register(
            nameof(EffectType), typeof(EffectType), typeof(SectionHeaderControl), new PropertyMetadata(EffectType.NotMapped));

        public SectionHeaderControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Keep these accessors as plain GetValue and SetValue calls. XAML and bindings set the
        /// registered property directly without running this setter, so any extra logic placed here
        /// would be skipped.
        /// </summary>
        public Visibility MenuVisibility
        {
            get => (Visibility)GetValue(MenuVisibilityProperty);
            set => SetValue(MenuVisibilityProperty, value);
        }

        public EffectType EffectType
        {
            get => (EffectType)GetValue(EffectTypeProperty);
            set => SetValue(EffectTypeProperty, value);
        }
    }
}
