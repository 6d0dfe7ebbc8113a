/*
 * Chooses the PropertySetter used for a property change or revert from the edit-all-animations
 * flag, which is read from the view model on every call.
 */
using System;
using InteropDependencies.PropertiesPanel;
using WPFCommonFiles.EditAllAnimations;
using WPFCommonFiles.DataTypes;

namespace WPFPropertiesPanel
{
    public class GetPropertySetterProvider : IGetPropertySetterProvider
    {
        private readonly IEditAllAnimationsViewModel _editAllAnimationsViewModel;

        public GetPropertySetterProvider(IEditAllAnimationsViewModel editAllAnimationsViewModel)
        {
            _editAllAnimationsViewModel = editAllAnimationsViewModel ?? throw new ArgumentNullException(nameof(editAllAnimationsViewModel));
        }

        /// <summary>
        /// Reverts ignore the property category, so with the flag on, every revert uses the general
        /// animations-cleanup setter.
        /// </summary>
        public PropertySetter GetRevertPropertySetter()
        {
            if (!_editAllAnimationsViewModel.EditAllAnimations)
            {
                return PropertySetter.RegularPropertySetter;
            }

            return PropertySetter.PropertySetterWithAnimationsCleanup;
        }

        /// <summary>
        /// With the flag off, every category gets the regular setter. With it on, only Callout
        /// selects the TextArrowShape cleanup and all other categories get full animations cleanup.
        /// </summary>
        public PropertySetter GetPropertySetter(PropertyCategory propertyCategory)
        {
            if (!_editAllAnimationsViewModel.EditAllAnimations)
            {
                return PropertySetter.RegularPropertySetter;
            }

            return propertyCategory == PropertyCategory.Callout
                ? PropertySetter.PropertySetterWithTextArrowShapeAnimationsCleanup // For callout properties the user intention is to preserve animations excepting the one of the TextArrowShape 
                : PropertySetter.PropertySetterWithAnimationsCleanup;
        }
    }
}
