using System;
using ObsaDex.ExtensibilityFramework.Camtasia;
using ObsaDex.ExtensibilityFramework.Camtasia.AppContexts;
using WPFCommonFiles.Interfaces;

namespace WPFCommonFiles.Extensibility.Contexts
{
    /// <summary>
    ///     The theme state app context is responsible for storing and providing information related to
    ///     themes. For example, this information could be to determine whether a theme is currently applied
    ///     or which themes the user has edited since AAPS. This information can be used to create theme based
    ///     features inside the main Camtasia code.
    /// </summary>
    public class ThemeStateAppContext : IThemeStateAppContext
    {
        /// <summary>
        /// Re-raised with this context as the sender, so listeners never see the properties panel
        /// itself.
        /// </summary>
        public event EventHandler<ThemeChangedEventArgs> ThemeMediaPropertiesChanged;
        private readonly IPropertiesPanel _propertiesPanel;
        private readonly IThemeGate _themeGate;
        public event EventHandler<EventArgs> ThemesUpdated;

        public ThemeStateAppContext(IPropertiesPanel propertiesPanel, IThemeGate themeGate)
        {
            if (propertiesPanel == null)
            {
                throw new ArgumentNullException("propertiesPanel");
            }

            if (themeGate == null)
            {
                throw new ArgumentNullException("themeGate");
            }

            _propertiesPanel = propertiesPanel;
            _themeGate = themeGate;
            // Subscribed for the life of the panel; this context never unsubscribes, so the panel
            // keeps it reachable.
            _propertiesPanel.ThemeMediaPropertiesChanged += _propertiesPanel_ThemeMediaPropertiesChanged;
        }

        public bool IsThemeAppliedToSelectedMedia(string theme)
        {
            return _themeGate.IsThemeAppliedToSelectedMedia(theme);
        }

        /// <summary>
        /// Called from outside when saved themes change; this class never raises ThemesUpdated on
        /// its own.
        /// </summary>
        public void RaiseSavedThemesChangedEvent()
        {
            // The null-conditional call makes this a no-op when nobody has subscribed.
            ThemesUpdated?.Invoke(this, EventArgs.Empty);
        }

        void _propertiesPanel_ThemeMediaPropertiesChanged(object sender, ThemeChangedEventArgs e)
        {
            ThemeMediaPropertiesChanged?.Invoke(this, e);
        }

        public bool DoesSelectedMediaContainThemableQuickProperties()
        {
            return _themeGate.DoesSelectedMediaContainThemableQuickProperties();
        }
    }
}
