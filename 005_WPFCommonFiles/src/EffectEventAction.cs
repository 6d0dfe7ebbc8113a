/*
 * Effect event kinds; Add, Remove and Change alias the values of the full names.
 */
namespace WPFCommonFiles
{
    public enum EffectEventAction
    {
        Invalid,
        EffectAdded,
        EffectRemoved,
        EffectChanged,
        Add = EffectAdded,
        Remove = EffectRemoved,
        Change = EffectChanged
    }
}
