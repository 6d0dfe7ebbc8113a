/*
 * Holds two small extensibility modules. BehaviorModule turns an effect type and a behavior
 * category into their enum names once, at construction. NotificationSubHeaderModule builds a
 * single sub-header notification control at construction, bound to a view model over the messaging
 * hub and the analytics context, and returns that same instance on every request.
 */
using System;
using System.Windows;
using WPFCommonFiles.DataTypes;
using ObsaDex.ExtensibilityFramework;
using ObsaDex.ExtensibilityFramework.Camtasia;
using static NeverTranslateNS.NeverTranslateClass;
using EffectType = InteropDependencies.Effects.EffectType;

namespace WPFCamtasia.Extensibility
{
    /// <summary>
    /// Wraps a behavior effect and its category as strings for the extensibility framework.
    /// </summary>
    internal class BehaviorModule : IBehaviorModule
    {
        public string EffectType { get; }
        public string Category { get; }

        /// <summary>
        /// ToString gives the enum member name, or the number for a value with no named member; the
        /// strings never change afterwards.
        /// </summary>
        public BehaviorModule(EffectType effectType, BehaviorCategory category)
        {
            var effectString = effectType.ToString();
            EffectType = effectString;
            Category = category.ToString();
        }
    }

    /// <summary>
    /// Feature Module for creating a sub header
    /// </summary>
    internal class NotificationSubHeaderModule: ISubHeaderModule
    {
        private readonly WPFCamtasia.InProductMessaging.SubHeaderNotificationControl _control;
        public NotificationSubHeaderModule(InProductMessaging.IInProductMessagingHub notificationHub, ObsaDex.ExtensibilityFramework.Camtasia.AppContexts.IAnalyticsAppContext revulyticsAppContext)
        {
            // The view model and control are built only here; GetFrameworkElement never builds a
            // new one.
            _control = new InProductMessaging.SubHeaderNotificationControl
            {
                DataContext = new InProductMessaging.NotificationViewModel(notificationHub, revulyticsAppContext)
            };
        }

        #region IFeatureModule implementation

        public FrameworkElement GetFrameworkElement()
        {
            return _control;
        }

        #endregion
    }
}
