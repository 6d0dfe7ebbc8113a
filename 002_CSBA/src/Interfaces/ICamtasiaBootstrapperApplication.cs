using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;

namespace CSBA.Interfaces
{
    /// <summary>
    /// Interface defining the contract for the camtasiainstall view-model to work with WPF UI.
    /// </summary>
    /// <remarks>
    /// Use this interface when constructing view-models that need a reference to the
    /// bootstrapper view-model.
    /// </remarks>
    public interface ICamtasiaBootstrapperApplication
    {
        /// <summary>
        /// Acquires the value of a bootstrapper string variable.
        /// </summary>
        /// <param name="tscFeaturePowerPointAddIn"></param>
        string GetString(string tscFeaturePowerPointAddIn);

        /// <summary>
        /// Sets the value of a bootstrapper string variable.
        /// </summary>
        /// <param name="tscBootstrapperInternalState"></param>
        /// <param name="state"></param>
        void SetString(string tscBootstrapperInternalState, string state);

        /// <summary>
        /// Sets the bootstrapper to repair mode
        /// </summary>
        void Repair();

        /// <summary>
        /// Sets the bootstrapper to uninstall mode
        /// </summary>
        void Uninstall();

        /// <summary>
        /// Sets the bootstrapper to modify mode
        /// </summary>
        void Modify();

        /// <summary>
        /// Sets the bootstrapper to install mode
        /// </summary>
        void Install();

        /// <summary>
        /// When 'exit' is pressed within the bootstrapper window, tell we have closed the bootstrapper.
        /// </summary>
        bool Cancel();

        /// <summary>
        /// Checks if camtasia is running before Modify(), Repair(), or Uninstall()
        /// from the options screen.
        /// </summary>
        /// <returns></returns>
        bool CheckCamtasiaRunning();

        /// <summary>
        /// Exits the bootstrapper with the given exit code.
        /// </summary>
        /// <param name="i">The exit code to return from Main</param>
        void Exit(int i);

        /// <summary>
        /// Gets the desired location based on 32/64bit for installation
        /// </summary>
        /// <returns>Program Files Location</returns>
        string DesiredProgramFilesPath();

        /// <summary>
        /// Get an approximate estimate the free space that is needed
        /// </summary>
        /// <param name="lRequiredFreeSpace">The space on the hard drive we guess we would need</param>
        void GetInstallationSize(ref long lRequiredFreeSpace);

        #region Bootstrapper Variables
        /// <summary>
        /// Gets the state of whether or not hte powerpoint feature is enabled.
        /// </summary>
        /// <returns></returns>
        bool IsPowerPointFeatureEnabled();

        /// <summary>
        /// Sets the state of the powerpoint feature.
        /// </summary>
        /// <param name="enabled"></param>
        void SetPowerPointFeatureEnabled(bool enabled);

        /// <summary>
        /// Gets the current install location to be used in installation.
        /// </summary>
        /// <returns></returns>
        string GetInstallDir();

        /// <summary>
        /// Sets the current install location to be used in installation.
        /// </summary>
        /// <param name="installLocation"></param>
        void SetInstallDir(string installLocation);

        /// <summary>
        /// Gets whether or not to create a desktop shortcut.
        /// </summary>
        /// <returns></returns>
        bool GetCreateDesktopShortcut();

        /// <summary>
        /// Sets whether or not to create a desktop shortcut.
        /// </summary>
        /// <param name="createDesktopShortcut"></param>
        void SetCreateDesktopShortcut(bool createDesktopShortcut);

        /// <summary>
        /// Gets whether or not to start camtasia after installation.
        /// </summary>
        /// <returns></returns>
        bool GetStartCamtasia();

        /// <summary>
        /// Sets whether or not to start camtasia after installation.
        /// </summary>
        /// <param name="startCamtasia"></param>
        void SetStartCamtasia(bool startCamtasia);

        /// <summary>
        /// Gets whether or not to install the desired package.
        /// </summary>
        /// <returns></returns>
        bool GetInstallLibrary();

        /// <summary>
        /// Sets whether or nto to install the desired package.
        /// </summary>
        /// <param name="installLibrary"></param>
        void SetInstallLibrary(bool installLibrary);

        /// <summary>
        /// Gets whether or not to keep user data (legacy) or delete it.
        /// </summary>
        /// <returns></returns>
        bool GetKeepUserData();

        /// <summary>
        /// Sets whether or not to keep user data (legacy) or delete it.
        /// </summary>
        /// <param name="keepUserData"></param>
        void SetKeepUserData(bool keepUserData);

        /// <summary>
        /// Gets the current internal state of the application.
        /// </summary>
        /// <returns></returns>
        string GetBootstrapperInternalState();

        /// <summary>
        /// Sets the current internal state of the application.
        /// </summary>
        /// <param name="state"></param>
        void SetBootstrapperInternalState(string state);
        #endregion

        /// <summary>
        /// Determines if a system restart should be done by burn.
        /// </summary>
        /// <returns></returns>
        bool RequiresRestart();

        /// <summary>
        /// Sets whether or not to restart on exit.
        /// </summary>
        /// <param name="shouldRestart"></param>
        void SetShouldRestartOnExit(bool shouldRestart);

        /// <summary>
        /// Gets the .NET display name for error messages.
        /// </summary>
        /// <returns>String containing display name</returns>
        string GetDotNetDisplayName();
    }
}
