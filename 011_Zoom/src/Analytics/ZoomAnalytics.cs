/*
 * Sends sign-in analytics events to the host plugin context, tagging each with the plugin id given
 * at construction. Each Track method passes one event id constant to TrackPluginEvent.
 */
using System;
using ObsaDex.ExtensibilityFramework.Plugins;

namespace Zoom.Analytics
{
    public static class ZoomAnalyticDefines
    {
        // analytic event id constants
        public const int SignInCompleted = 0;
        public const int SignInFailed = 3;
    }

    public interface IZoomAnalytics
    {
        void TrackSignInCompleted();
        void TrackSignInFailed();
    }

    public class ZoomAnalytics : IZoomAnalytics
    {
        public ZoomAnalytics(string pluginId, IPluginContext pluginContext)
        {
            // Both arguments are required and a null throws ArgumentNullException here, so the
            // Track methods can use the fields without null checks.
            _pluginId = pluginId ?? throw new ArgumentNullException(nameof(pluginId));
            _pluginContext = pluginContext ?? throw new ArgumentNullException(nameof(pluginContext));
        }

        public void TrackSignInCompleted()
        {
            _pluginContext.TrackPluginEvent(_pluginId, ZoomAnalyticDefines.SignInCompleted);
        }

        public void TrackSignInFailed()
        {
            _pluginContext.TrackPluginEvent(_pluginId, ZoomAnalyticDefines.SignInFailed);
        }

        private readonly string _pluginId;
        private readonly IPluginContext _pluginContext;
    }
}
