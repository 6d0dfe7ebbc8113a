using InteropDependencies.Effects;

namespace WPFPropertiesPanel.Effects
{
    /// <summary>
    /// Builds the editor of one source effect.
    /// </summary>
    public interface IDynamicEffectViewModelFactory
    {
        SourceEffectViewModel CreateSourceEffectViewModel(SourceEffectDef sourceEffectDef);
    }
}
