using System.Collections.Generic;

namespace WPFCommonFiles.Bridge
{
    /// <summary>
    /// The effects of the effects, screen and camera tabs.
    /// </summary>
    public interface IBridgeEffectsRetriever
    {
        IEnumerable<(string modelName, string name)> GetEffects();

        IEnumerable<(string modelName, string name)> GetScreenEffects();

        IEnumerable<(string modelName, string name)> GetCameraEffects();
    }
}
