namespace FeatureSwitching
{
    using System.Windows;

    /// <summary>
    /// A dependency object that can be attached to a feature and control whether the feature is available(Visible/Enabled) using attached
    /// dependency properties.
    /// </summary>
    public class FeatureSwitch : DependencyObject
    {
        /// <summary>
        /// These constants are not read by the code in this class.
        /// </summary>
        private const string _name = "Name";
        private const string _visibility = "Visibility";
        private const string _inverse = "Inverse";

        /// <summary>
        /// This property represents the name of an item that must be registered with the ICamtasiaFeatureManager and the 
        /// FeatureSwitchNames classes. This property must be populated to control the availability of a feature.
        /// </summary>
        public static readonly DependencyProperty NameProperty = DependencyProperty.RegisterAttached(
            "Name",
            typeof(string),
            typeof(FeatureSwitch),
            new FrameworkPropertyMetadata(string.Empty, OnNameChanged));

        /// <summary>
        /// This property represents the visibility state of the feature object.
        /// The default value is <see cref="Visibility.Visible" />.
        /// </summary>
        public static readonly DependencyProperty VisibilityProperty = DependencyProperty.RegisterAttached(
            "Visibility",
            typeof(Visibility),
            typeof(FeatureSwitch),
            new FrameworkPropertyMetadata(Visibility.Visible, OnVisibilityChanged));

        /// <summary>
        /// This property represents whether the check of if the feature name is enabled should be executed in a 
        /// reversed state.
        /// </summary>
        public static readonly DependencyProperty InverseProperty = DependencyProperty.RegisterAttached(
            "Inverse",
            typeof(bool),
            typeof(FeatureSwitch),
            new FrameworkPropertyMetadata(false, OnInverseChanged));

        /// <summary>
        /// This property represents the camtasia feature manager of the feature object.
        /// </summary>
        public static ICamtasiaFeatureManager? CamtasiaFeatureManager { get; set; }

        /// <summary>
        /// Runs when Name changes and uses the Visibility already stored on the element, so the
        /// order in which the attached properties are set does not matter.
        /// </summary>
        private static void OnNameChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // This cast requires the attached properties to be set only on UIElement instances.
            SetAvailability(e.NewValue?.ToString(), (UIElement)d, GetVisibility((UIElement)d));
        }

        /// <summary>
        /// Sets the FeatureSwitch.Name dependency property.
        /// <param name="element">The object upon which to set the FeatureSwitch.Name attached property.</param>
        /// <param name="value">The name of the feature to enable or disable.</param>
        /// </summary>
        public static void SetName(UIElement element, string? value)
        {
            element.SetValue(NameProperty, value);
        }

        /// <summary>
        /// Gets the value of the FeatureSwitch.Name dependency property.
        /// </summary>
        /// <param name="element">The element from which the property value is read.</param>
        /// <returns>
        /// Returns the value of FeatureSwitch.Name dependency property.
        /// </returns>
        public static string? GetName(UIElement element)
        {
            return (string?)element.GetValue(NameProperty);
        }

        /// <summary>
        /// Reapplies the availability check using the new Visibility, which is used only while the
        /// feature is available.
        /// </summary>
        private static void OnVisibilityChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            SetAvailability(GetName((UIElement)d), (UIElement)d, (Visibility)e.NewValue);
        }

        /// <summary>
        /// Sets the FeatureSwitch.Visibility dependency property.
        /// <param name="element">The object upon which to set the FeatureSwitch.Visibility attached property.</param>
        /// <param name="visibility">Sets the visibility for the feature associated with the Name value.</param>
        /// </summary>
        public static void SetVisibility(UIElement element, Visibility visibility)
        {
            element.SetValue(VisibilityProperty, visibility);
        }

        /// <summary>
        /// Gets the value of the FeatureSwitch.Visibility dependency property.
        /// </summary>
        /// <param name="element">The element from which the property value is read.</param>
        /// <returns>
        /// Returns the <see cref="Visibility"/> of FeatureSwitch.Visibility dependency property.
        /// </returns>
        public static Visibility GetVisibility(UIElement element)
        {
            return (Visibility)element.GetValue(VisibilityProperty);
        }

        /// <summary>
        /// Changing Inverse flips the outcome, so the whole availability check runs again.
        /// </summary>
        private static void OnInverseChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            SetAvailability(GetName((UIElement)d), (UIElement)d, GetVisibility((UIElement)d));
        }

        /// <summary>
        /// Sets the FeatureSwitch.Inverse dependency property.
        /// <param name="element">The object upon which to set the FeatureSwitch.Inverse attached property.</param>
        /// <param name="value">Sets whether the check of if the feature name is enabled should be executed in a reversed state.</param>
        /// </summary>
        public static void SetInverse(UIElement element, bool value)
        {
            element.SetValue(InverseProperty, value);
        }

        /// <summary>
        /// Gets the value of the FeatureSwitch.Inverse dependency property.
        /// </summary>
        /// <param name="element">The element from which the property value is read.</param>
        /// <returns>
        /// Returns the value of the FeatureSwitch.Inverse dependency property.
        /// </returns>
        public static bool GetInverse(UIElement element)
        {
            return (bool)element.GetValue(InverseProperty);
        }

        /// <summary>
        /// Does nothing while CamtasiaFeatureManager is null, so elements that change before the
        /// manager is assigned keep their current visibility.
        /// </summary>
        private static void SetAvailability(string? featureName, UIElement element, Visibility visibility)
        {
            if (CamtasiaFeatureManager != null)
            {
                // A name cleared to null is checked as the default empty name.
                var isEnaled = CamtasiaFeatureManager.IsFeatureEnabled(featureName ?? string.Empty);
                // With Inverse true, the element shows only while the feature is disabled.
                var isAvailable = GetInverse(element) ? !isEnaled : isEnaled;
                if (isAvailable)
                {
                    element.Visibility = visibility;
                }
                else
                {
                    // An unavailable feature always collapses, whatever FeatureSwitch.Visibility
                    // requests.
                    element.Visibility = Visibility.Collapsed;
                }
            }
        }
    }
}
