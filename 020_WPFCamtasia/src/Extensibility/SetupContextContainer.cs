/*
 * Builds the shared sign-in and plugin contexts from editor interop gates and registers them in
 * the application's writable context list. The plugin context is also kept in a static field so a
 * parent window handle can be pushed into it later. AddCommonContextsToContainer must run before
 * SetHwndOnContexts, because the latter dereferences that field.
 */
using FeatureSwitching;
using IdentityIntegration;
using InteropDependencies;
using IEditorInterop = WPFCommonFiles.Interfaces.IEditorInterop;
using SharedManagedTypes.IOHelpers;
using System;
using ObsaDex.ExtensibilityFramework;
using ObsaDex.ExtensibilityFramework.Composition;
using ObsaDex.ExtensibilityFramework.Plugins;
using WPFCamtasia.Extensibility.Contexts;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Extensibility;
using WPFCommonFiles.Identity;

namespace WPFCamtasia.Extensibility
{
    public static class SetupContextContainer
    {
        /// <summary>
        /// Set only by AddCommonContextsToContainer; it stays null until that call has run.
        /// </summary>
        private static OutputPluginContext _pluginContext;

        public static void AddCommonContextsToContainer(IEditorInterop editorInterop, IIdentityService identityService, ICamtasiaFeatureManager camtasiaFeatureManager)
        {
            IWritableAppContextProvider appContext = CamtasiaContextList.Instance;
            appContext.Add<ISignInContext<OAuthAuthenticationInfo>>(new SignInAppContext(editorInterop.GetCloudIdentifiersGate(), identityService, editorInterop.GetUrlLauncherGate(), camtasiaFeatureManager));
            // The same URL launcher gate is requested for both contexts, while storage is a fresh
            // HardDriveStorage.
            _pluginContext = new OutputPluginContext(new HardDriveStorage(), editorInterop.GetProgramInfoGate(), editorInterop.GetUrlLauncherGate());
            appContext.Add<IPluginContext>(_pluginContext);
        }
        public static void SetHwndOnContexts(IntPtr parentHwnd)
        {
            // Throws NullReferenceException if the contexts have not been added yet.
            _pluginContext.SetParentHwnd(parentHwnd);
        }
    }
}
