/*
 * Contract exposing a preferences object of type T, with operations to write and reset it.
 */
namespace PluginCommon.Utils
{
    public interface IPreferencesManager<out T> where T : class, new()
    {
        T Preferences { get; }

        bool Write();

        void ResetPreferences();
    }
}
