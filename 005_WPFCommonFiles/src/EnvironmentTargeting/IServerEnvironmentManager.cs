/*
 * Contract for choosing the target server environment and announcing changes to it. It also writes
 * a configuration file from key-to-environment-to-URL maps and resolves a URL for a key.
 */
using System;
using System.Collections.Generic;
using InteropDependencies.DevStageLive;

namespace WPFCommonFiles.EnvironmentTargeting
{
    public interface IServerEnvironmentManager
    {
        void CreateServerConfigurationFile(Dictionary<string, Dictionary<ServerEnvironment, string>> serverTargetLinkCollections);
        string GetUrlForKey(string key);
        ServerEnvironment ServerEnvironment { get; set; }
        event EventHandler<ServerEnvironmentChangedEventArgs> ServerEnvironmentChanged;
    }
}
