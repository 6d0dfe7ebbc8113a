using System;

namespace WPFCommonFiles.EnvironmentTargeting
{
    /// <summary>
    /// The default launch is passed in as a callback, so the router decides whether it runs.
    /// </summary>
    public interface IServerTargetUrlRouter
    {
        // Defines functionality for implementations to determine launching either
        // a specific URL based upon a Key or determine the user target environment
        // and use the default environment URL instead
        void LaunchUrlBasedOnTarget(Action defaultUrlLaunchFunc, string targetableKey);
    }
}
