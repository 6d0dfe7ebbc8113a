/*
 * Reverts an encode-level ComboBox to its last accepted choice when the box loses focus while
 * HasErrors is true. The fallback item is taken at Loaded and refreshed by selection changes made
 * without errors. On LostFocus or LostKeyboardFocus, the fallback's DisplayName is written into
 * Text.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Interactivity;
using WPFCommonControls.ExtensionMethods;
using WPFTimeline.ViewModel;
using static WPFTimeline.ViewModel.NuevoViewModel;

namespace WPFTimeline.ProductionWizardUI.AttachedBehaviors
{
    internal class RevertH264LevelComboBoxValueOnFocusLostBehavior : Behavior<ComboBox>
    {
        public static readonly DependencyProperty HasErrorsProperty =
            DependencyProperty.Register("HasErrors", typeof(bool),
            typeof(RevertH264LevelComboBoxValueOnFocusLostBehavior), new PropertyMetadata(false));

        public bool HasErrors
        {
            get { return (bool)GetValue(HasErrorsProperty); }
            set { SetValue(HasErrorsProperty, value); }
        }

        protected override void OnAttached()
        {
            AssociatedObject.Loaded += OnLoaded;
            AssociatedObject.LostFocus += OnLostFocus;
            AssociatedObject.LostKeyboardFocus += OnLostFocus;
            AssociatedObject.SelectionChanged += OnSelectionChanged;
        }

        /// <summary>
        /// Fallback level: null until Loaded runs, and it stays null if nothing was selected at
        /// that point.
        /// </summary>
        private EncodeLevelItem ValidEncodeLevel { get; set; }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // Taken without checking HasErrors, and taken again on every Loaded; a selected item
            // that is not an EncodeLevelItem makes the cast throw.
            ValidEncodeLevel = (EncodeLevelItem)AssociatedObject.SelectedItem;
        }

        private void OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Selections made while HasErrors is true are not kept as the fallback. A change that
            // adds no item leaves the fallback as it was.
            if (!HasErrors && e.AddedItems.Count > 0)
            {
                ValidEncodeLevel = (EncodeLevelItem)e.AddedItems[0];
            }
        }

        private void OnLostFocus(object sender, RoutedEventArgs e)
        {
            // While the template part named PART_Popup is open, no revert happens, so the user can
            // still pick from the list.
            if (AssociatedObject.FindChildInVisualTree<Popup>(child => (child as Popup).Name == "PART_Popup") is Popup popup && popup.IsOpen)
            {
                return;
            }

            if (HasErrors && ValidEncodeLevel != null)
            {
                AssociatedObject.Text = ValidEncodeLevel.DisplayName;
            }
        }
    }
}
