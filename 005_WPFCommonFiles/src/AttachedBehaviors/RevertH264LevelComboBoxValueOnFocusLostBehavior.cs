/*
 * Restores a ComboBox's text to the last level chosen while HasErrors was false. The selection
 * present at load seeds that remembered level, and later selections replace it only while
 * HasErrors is false. When focus leaves with HasErrors true and the dropdown closed, the
 * remembered level's display name is written back.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Microsoft.Xaml.Behaviors;
using WPFCommonControls.ExtensionMethods;
using NeverTranslateNS;
using static NeverTranslateNS.NeverTranslateClass;
using static WPFCommonFiles.ViewModel.NuevoViewModel;

namespace WPFCommonFiles.AttachedBehaviors
{
    public class RevertH264LevelComboBoxValueOnFocusLostBehavior : Behavior<ComboBox>
    {
        protected override void OnAttached()
        {
            AssociatedObject.Loaded += OnLoaded;
            AssociatedObject.LostFocus += OnLostFocus;
            // Both logical and keyboard focus loss run the same revert check.
            AssociatedObject.LostKeyboardFocus += OnLostFocus;
            AssociatedObject.SelectionChanged += OnSelectionChanged;
        }

        private EncodeLevelItem ValidEncodeLevel { get; set; }

        public static readonly DependencyProperty HasErrorsProperty = DependencyProperty.Register(nameof(HasErrors), typeof(bool),
            typeof(RevertH264LevelComboBoxValueOnFocusLostBehavior), new PropertyMetadata(default(bool)));

        public bool HasErrors
        {
            get { return (bool)GetValue(HasErrorsProperty); }
            set { SetValue(HasErrorsProperty, value); }
        }
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // If nothing is selected at load, the remembered level stays null, and reverting is
            // skipped until a selection is made while HasErrors is false.
            ValidEncodeLevel = (EncodeLevelItem)AssociatedObject.SelectedItem;
        }

        private void OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // If the user's input was valid, remember it as the last valid level.
            if (!HasErrors && e.AddedItems.Count > 0)
            {
                ValidEncodeLevel = (EncodeLevelItem)e.AddedItems[0];
            }
        }

        private void OnLostFocus(object sender, RoutedEventArgs e)
        {
            const string popupElementName = "PART_Popup";
            // The popup is found by its template part name. If it is not found, popup is null and
            // the revert check still runs.
            var popup = AssociatedObject.FindChildInVisualTree<Popup>(child => (child as Popup).Name == popupElementName.NeverTranslate());

            // The dropdown is open. No need to revert (yet).
            if (popup?.IsOpen == true)
            {
                return;
            }

            if (HasErrors && ValidEncodeLevel != null)
            {
                // Only the displayed text is reset; SelectedItem is not set here.
                AssociatedObject.Text = ValidEncodeLevel.DisplayName;
            }
        }
    }
}
