/*
 * Extends the app context with one read-only string property, PathToPluginsKey.
 */
using ObsaDex.ExtensibilityFramework.Camtasia.AppContexts;



namespace ObsaDex.ExtensibilityFramework.Camtasia.AppContexts
{
public interface IConfigAppContext : IAppContext
  {
    string PathToPluginsKey { get; }
  }
}
