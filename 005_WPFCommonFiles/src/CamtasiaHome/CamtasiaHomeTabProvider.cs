using System;
using System.Collections.Generic;
using InteropDependencies.ExternalWebAccess;
using Prism.Events;
using WPFCommonFiles.Analytics;
using WPFCommonFiles.DataTypes;

namespace WPFCommonFiles.CamtasiaHome
{
    /// <summary>
    /// Creates the home window's tabs once, in the order of <see cref="HomeTabID"/>: Learn, Support
    /// (the resources tab) and Agents. A new provider is made for each window, as the window
    /// disposes its tabs when it clears them.
    /// </summary>
    public class CamtasiaHomeTabProvider : ICamtasiaHomeTabProvider
    {
        public CamtasiaHomeTabProvider(IUrlLauncherGate urlLauncherGate, IHomeAnalyticsEventTracker homeAnalyticsEventTracker,
            IEventAggregator eventAggregator, BadgingConfig badgingConfig)
        {
            Tabs = new ICamtasiaHomeTab[]
            {
                new LearningTabViewModel(urlLauncherGate, homeAnalyticsEventTracker, eventAggregator, badgingConfig),
                new ResourcesTabViewModel(urlLauncherGate, homeAnalyticsEventTracker),
                new AgentsTabViewModel(urlLauncherGate, badgingConfig, homeAnalyticsEventTracker)
            };
        }

        public IEnumerable<ICamtasiaHomeTab> Tabs { get; }
    }
}
