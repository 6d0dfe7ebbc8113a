/*
 * Header control for an animation section that adds one bindable boolean, false by default, to
 * show an edit-all-animations button.
 */
using System.Windows;

namespace WPFPropertiesPanel.PropertiesPanelUI
{
    public partial class AnimationHeaderControl : BaseSectionHeaderControl
    {
        public AnimationHeaderControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Registered as a dependency property so it can be bound or styled; the wrapper below only
        /// calls GetValue and SetValue.
        /// </summary>
        public static readonly DependencyProperty IsEditAllAnimationsButtonVisibleProperty =
            DependencyProperty.Register("IsEditAllAnimationsButtonVisible",
                typeof(bool),
                typeof(AnimationHeaderControl),
                new PropertyMetadata(false));

        public bool IsEditAllAnimationsButtonVisible
        {
            get { return (bool)GetValue(IsEditAllAnimationsButtonVisibleProperty); }
            set { SetValue(IsEditAllAnimationsButtonVisibleProperty, value); }
        }
    }
}
