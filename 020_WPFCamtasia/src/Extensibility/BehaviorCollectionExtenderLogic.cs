/*
 * Registers behavior modules sorted by the text of their EffectType. Each module's effect type and
 * category strings are converted to enums, and only pairs where both parse reach the supplied
 * callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObsaDex.ExtensibilityFramework.Camtasia;
using WPFCommonFiles.DataTypes;
using EffectType = InteropDependencies.Effects.EffectType;


namespace WPFCamtasia.Extensibility
{
    internal class BehaviorCollectionExtenderLogic
    {
        public void OnExtending(IEnumerable<IBehaviorModule> modules, Action<EffectType, BehaviorCategory> addBehavior)
        {
            IEnumerable<IBehaviorModule> orderedModules = modules.OrderBy(m => m.EffectType);

            foreach (var module in orderedModules)
            {
                // A module with an unknown effect type or category name is skipped without any
                // error.
                if (Enum.TryParse<EffectType>(module.EffectType, out var effectType) &&
                    Enum.TryParse<BehaviorCategory>(module.Category, out var category))
                {
                    addBehavior(effectType, category);
                }
            }
        }
    }
}
