/*
 * Declares the BehaviorsV9 feature, a fixed set of nine behaviors. Seven are in the Motion
 * category and two, QuestionJump and Lock, are in Interactivity. The list is built once by the
 * static initializer, shared by all instances and returned as is by GetModules. This class defines
 * no Initialize and registers no feature switch of its own; IsEnabled is always true.
 */
using System.Collections.Generic;
using ObsaDex.ExtensibilityFramework;
using ObsaDex.ExtensibilityFramework.Camtasia;
using WPFCamtasia.Extensibility;
using WPFCommonFiles.DataTypes;
using EffectType = InteropDependencies.Effects.EffectType;

namespace WPFCamtasia.Features.BehaviorsV9
{
    public class BehaviorsV9Feature : CamtasiaFeature
    {
        private const string _featureName = "BehaviorsV9";
        private static readonly IEnumerable<IFeatureModule> _modules = CreateModules();

        public override string Name => _featureName;
        private static IEnumerable<IFeatureModule> CreateModules()
        {
            // The order of this list is not the registration order, because
            // BehaviorCollectionExtenderLogic sorts modules by their effect-type text before
            // adding them.
            return new List<IFeatureModule>
            {
                new BehaviorModule(EffectType.Icon, BehaviorCategory.Motion),
                new BehaviorModule(EffectType.QuestionJump, BehaviorCategory.Interactivity),
                new BehaviorModule(EffectType.CtaBadge, BehaviorCategory.Motion),
                new BehaviorModule(EffectType.Unlock, BehaviorCategory.Motion),
                new BehaviorModule(EffectType.Submit, BehaviorCategory.Motion),
                new BehaviorModule(EffectType.ExternalUrl, BehaviorCategory.Motion),
                new BehaviorModule(EffectType.Lock, BehaviorCategory.Interactivity),
                new BehaviorModule(EffectType.Reshow, BehaviorCategory.Motion),
                new BehaviorModule(EffectType.Seek, BehaviorCategory.Motion),
            };
        }

        public override bool IsEnabled => true;

        public override IEnumerable<IFeatureModule> GetModules()
        {
            return _modules;
        }
    }
}
