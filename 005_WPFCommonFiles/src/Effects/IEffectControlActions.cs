// ReSharper disable CheckNamespace

namespace WPFCommonFiles.Effects
{
    /// <summary>
    /// Checks whether an effect model can go on the timeline, adds it with its file path, and
    /// renames an effect's display name by file path.
    /// </summary>
    public interface IEffectControlActions
    {
        bool CanAddEffectToTimeline(string effectModelName);
        void AddEffectToTimeline(string effectModelName, string filePath);
        void ChangeEffectDisplayName(string filePath, string newName);
        string MenuAddEffectResource { get; }
    }
}
