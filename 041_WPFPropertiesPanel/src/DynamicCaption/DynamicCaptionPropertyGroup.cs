/*
 * Keeps a named group of dynamic caption properties as view models for the panel. UpdateProperties
 * first copies incoming values and revert flags onto view models already in the group.
 * AddMissingProperties then creates view models for names that the group mapping lists but the
 * group lacks, taking their data from the same incoming set. Each created view model is wired so
 * that a value change or a revert goes to the caption gate with the very DynamicProperty instance
 * it wraps.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using InteropDependencies.DynamicCaption;
using WPFCommonFiles.Interfaces;
using InteropDependencies.Model;
using InteropDependencies.Project;
using Theming.Colors;
using WPFPropertiesPanel.DynamicProperties;

namespace WPFPropertiesPanel.DynamicCaption
{
    public class DynamicCaptionPropertyGroup
    {
        private readonly IDynamicCaptionGate _dynamicCaptionGate;
        private readonly IControlCommandCombiner _controlCommandCombiner;
        private readonly IThemeColorPaletteFactory _themeColorPaletteFactory;

        public string Name { get; set; }

        public string DisplayName
        {
            get
            {
                // Groups in the mapping's unlabeled set show an empty heading but keep their Name,
                // which AddMissingProperties still uses to look up the group's property names.
                return DynamicCaptionPropertyMapping.UnlabeledGroups.Contains(Name) ? string.Empty : Name;
            }
        }

        public ObservableCollection<DynamicPropertyViewModel> DynamicProperties { get; } = new ObservableCollection<DynamicPropertyViewModel>();

        public bool ShowSeparator { get; set; }

        public DynamicCaptionPropertyGroup(IDynamicCaptionGate dynamicCaptionGate, IControlCommandCombiner controlCommandCombiner, IThemeColorPaletteFactory themeColorPaletteFactory)
        {
            _dynamicCaptionGate = dynamicCaptionGate ?? throw new System.ArgumentNullException(nameof(dynamicCaptionGate));
            _controlCommandCombiner = controlCommandCombiner ?? throw new System.ArgumentNullException(nameof(controlCommandCombiner));
            _themeColorPaletteFactory = themeColorPaletteFactory ?? throw new System.ArgumentNullException(nameof(themeColorPaletteFactory));
        }

        /// <summary>
        /// Incoming names are matched ignoring case, and the first match wins; incoming properties
        /// with no matching view model are left for AddMissingProperties. Writing Value goes
        /// through the view model's setter, so a differing value also runs that view model's change
        /// action back to the gate.
        /// </summary>
        public void UpdateProperties(IEnumerable<DynamicProperty> dynamicProperties)
        {
            foreach (DynamicPropertyViewModel dpvm in DynamicProperties)
            {
                IEnumerable<DynamicProperty> matchingValues = dynamicProperties.Where(ndp => ndp.Name.Equals(dpvm.Name,System.StringComparison.OrdinalIgnoreCase));

                if (matchingValues.Any())
                {
                    dpvm.Value = matchingValues.First().Value;
                    dpvm.IsRevertible = matchingValues.First().IsRevertible;
                }
            }

            AddMissingProperties(dynamicProperties);
        }

        private void AddMissingProperties(IEnumerable<DynamicProperty> dynamicProperties)
        {
            // Only names the mapping lists for this group can be added, in the mapping's order;
            // anything else in the incoming set is ignored here.
            IEnumerable<string> dynamicPropertyNames = DynamicCaptionPropertyMapping.GetPropertiesForGroup(Name);

            foreach (string propertyName in dynamicPropertyNames)
            {
                // Both name checks in this method compare case-sensitively, and the existing-name
                // check stops repeated updates from adding a second view model for the same name.
                if (!DynamicProperties.Any(gp => gp.Name.Equals(propertyName)))
                {
                    DynamicProperty? propertyToAdd = dynamicProperties.FirstOrDefault(p => p.Name.Equals(propertyName));

                    if (propertyToAdd != null)
                    {
                        // The closures capture propertyToAdd, the same object the view model
                        // writes new values into, so the gate receives the definition with the new
                        // value already set.
                        DynamicProperties.Add(new DynamicPropertyViewModel(propertyToAdd,
                                                                           () =>
                                                                           {
                                                                               //changePropertyAction
                                                                               _dynamicCaptionGate.ChangeProperty(propertyToAdd);
                                                                           },
                                                                           () =>
                                                                           {
                                                                               //revertPropertyAction
                                                                               _dynamicCaptionGate.RevertProperty(propertyToAdd);
                                                                           },
                                                                           _controlCommandCombiner,
                                                                           _themeColorPaletteFactory)
                                                    { IsRevertible = propertyToAdd.IsRevertible });
                    }
                }
            }
        }
    }
}
