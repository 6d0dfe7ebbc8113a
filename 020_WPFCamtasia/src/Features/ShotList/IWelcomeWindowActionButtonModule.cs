using System.Windows;
using ObsaDex.ExtensibilityFramework;
using WPFCommonFiles.Extensibility;

namespace WPFCamtasia.Features.ShotList
{
    /// <summary>
    /// Welcome Window Action Button Module
    /// </summary>
    public interface IWelcomeWindowActionButtonModule : IGlyphButtonModule
    {
        /// <summary>
        /// Specifies the tab index to display the button on
        /// </summary>
        int TabIndex { get; }

        /// <summary>
        /// Specifies the automation id of the button in the welcome window
        /// </summary>
        string AutomationId { get; }

        /// <summary>
        /// Specifies whether it is a primary element in the Welcome Window
        /// </summary>
        bool IsPrimaryElement { get; }
    }

}
