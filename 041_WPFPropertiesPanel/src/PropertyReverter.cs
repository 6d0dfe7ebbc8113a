/*
 * Turns revert requests into calls on IPropertiesPanel, exposing them both as lazily created
 * commands for binding and as public methods. Every property or effect revert asks the setter
 * provider for a setter at the moment of the call, so the current edit-all-animations state
 * decides whether animations are cleaned up. Ease-in and ease-out reverts pass no setter at all.
 */
using InteropDependencies.Annotations;
using InteropDependencies.PropertiesPanel;
using System;
using System.Collections.Generic;
using System.Windows.Input;
using WPFCommonViewModel.Command;
using IPropertiesPanel = WPFCommonFiles.Interfaces.IPropertiesPanel;

namespace WPFPropertiesPanel
{
    public class PropertyReverter : IPropertyReverter
    {
        /// <summary>
        /// Backing fields for the command properties: each is null until its getter first runs,
        /// then reused, so every binding sees one instance.
        /// </summary>
        private ICommand _revertPropertiesCommand;
        private ICommand _revertPropertyCommand;
        private ICommand _revertEaseInCommand;
        private ICommand _revertEaseOutCommand;

        private readonly IPropertiesPanel _propertiesPanel;
        private readonly IGetPropertySetterProvider _getPropertySetterProvider;

        public PropertyReverter(IPropertiesPanel propertiesPanel, IGetPropertySetterProvider getPropertySetterProvider)
        {
            _propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
            _getPropertySetterProvider = getPropertySetterProvider ?? throw new ArgumentNullException(nameof(getPropertySetterProvider));
        }

        /// <summary>
        /// Each RelayCommand is generic over its parameter, so callers must pass a PropertyType
        /// sequence, a single PropertyType, or an effect name string.
        /// </summary>
        public ICommand RevertPropertiesCommand =>
            _revertPropertiesCommand ?? (_revertPropertiesCommand = new RelayCommand<IEnumerable<PropertyType>>(RevertProperties));
        public ICommand RevertPropertyCommand =>
            _revertPropertyCommand ?? (_revertPropertyCommand = new RelayCommand<PropertyType>(RevertProperty));
        public ICommand RevertEaseInCommand =>
            _revertEaseInCommand ?? (_revertEaseInCommand = new RelayCommand<string>(RevertEaseIn));
        public ICommand RevertEaseOutCommand =>
            _revertEaseOutCommand ?? (_revertEaseOutCommand = new RelayCommand<string>(RevertEaseOut));

        /// <summary>
        /// Effect names with no entry in EffectTypeToEffectProperties are ignored: nothing is
        /// reverted and no setter is requested.
        /// </summary>
        public void RevertEffect(string effectModelName)
        {
            if (PropertyComponentsProvider.EffectTypeToEffectProperties.TryGetValue(effectModelName, out var properties))
            {
                _propertiesPanel.RevertEffect(effectModelName, properties, _getPropertySetterProvider.GetRevertPropertySetter());
            }
        }

        public void RevertCalloutProperty(PropertyType propertyType, CalloutType calloutType)
        {
            _propertiesPanel.RevertCalloutSectionPropertyValue(propertyType, calloutType, _getPropertySetterProvider.GetRevertPropertySetter());
        }

        /// <summary>
        /// Private targets of the commands above; the command parameter supplies the property list,
        /// the single property or the effect name.
        /// </summary>
        private void RevertProperties(IEnumerable<PropertyType> properties)
        {
            _propertiesPanel.RevertPropertyValues(properties, _getPropertySetterProvider.GetRevertPropertySetter());
        }

        private void RevertProperty(PropertyType property)
        {
            _propertiesPanel.RevertPropertyValue(property, _getPropertySetterProvider.GetRevertPropertySetter());
        }

        private void RevertEaseIn(string effectModelName)
        {
            _propertiesPanel.RevertEffectEaseIn(effectModelName);
        }

        private void RevertEaseOut(string effectModelName)
        {
            _propertiesPanel.RevertEffectEaseOut(effectModelName);
        }
    }
}
