/*
 * Drives a splash window held in a static property. Show and Hide open and close it, and ShowText
 * sets its view model's text from any thread. Calls made off the splash window's dispatcher thread
 * are marshalled onto it, through Invoke for closing and through a helper STA thread for text. The
 * SplashMessage overload maps a message to a resource string, and Show, Hide and the string
 * ShowText do nothing when no window is set.
 */
using Prism.Events;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using WPFCamtasia.ViewModel;
using WPFCommonFiles;
using WPFCommonFiles.Events;
using WPFSharedFiles.Wrappers;

namespace WPFCamtasia
{
    public static class SplashScreenHelper
    {
        /// <summary>
        /// ShowText casts its DataContext to SplashScreenViewModel, so a window with another
        /// DataContext type throws there.
        /// </summary>
        public static IWindow SplashScreen { get; set; }

        public static ISplashScreenViewModel SplashScreenVM
        {
            get
            {
                // Throws NullReferenceException when SplashScreen is null; Show avoids this
                // because && checks SplashScreen first.
                return SplashScreen.DataContext as ISplashScreenViewModel;
            }
        }

        public static void Show()
        {
            // The window is shown only when its DataContext is an ISplashScreenViewModel.
            if (SplashScreen != null && SplashScreenVM != null)
            {
                SplashScreen.Show();
            }
        }

        public static void Hide()
        {
            if (SplashScreen == null)
            {
                return;
            }

            // With no dispatcher, CheckAccess is skipped, ?? yields false, and the
            // null-conditional Invoke does nothing, so the window stays open. Otherwise a call
            // from another thread closes the window synchronously on its own thread.
            if (!(SplashScreen.Dispatcher?.CheckAccess() ?? false))
            {
                SplashScreen.Dispatcher?.Invoke(DispatcherPriority.Normal, (Action)(() =>
                {
                    SplashScreen.Close();
                }));
                return;
            }

            SplashScreen.Close();
        }

        public static void ShowText(string text)
        {
            if (SplashScreen == null)
            {
                return;
            }

            if (!SplashScreen.Dispatcher.CheckAccess())
            {
                // The calling thread does not wait. A new STA thread blocks on Invoke to set the
                // text, then on an empty ApplicationIdle Invoke, which returns only after the
                // dispatcher has handled all work queued at higher priority.
                var splashScreenThread = new Thread(new ThreadStart(() =>
                {
                    SplashScreen.Dispatcher.Invoke(DispatcherPriority.Normal, (Action)(() =>
                    {
                        ((SplashScreenViewModel)SplashScreen.DataContext).SplashScreenText = text;
                    }));

                    SplashScreen.Dispatcher.Invoke(DispatcherPriority.ApplicationIdle, (Action)(() => { return; }));
                }));
                splashScreenThread.SetApartmentState(ApartmentState.STA);
                splashScreenThread.Start();
            }
            else
            {
                ((SplashScreenViewModel)SplashScreen.DataContext).SplashScreenText = text;
            }
        }

        public static void ShowText(SplashMessage message)
        {
            // A new dictionary is built on each call. A SplashMessage not listed here makes the
            // indexer throw KeyNotFoundException before the string overload runs.
            ShowText(new Dictionary<SplashMessage, string> {
                {SplashMessage.LoadingPropertiesPanel, WPFElementsRes.Properties.Resources.IDS_Splash_Loading_PropertiesPanel},
                {SplashMessage.InitializingToolManager, WPFElementsRes.Properties.Resources.IDS_Splash_Initializing_ToolManager},
                {SplashMessage.LoadingCalloutManager, WPFElementsRes.Properties.Resources.IDS_Splash_Loading_CalloutManager},
                {SplashMessage.LoadingTransitionManager, WPFElementsRes.Properties.Resources.IDS_Splash_Loading_TransitionManager },
                {SplashMessage.LoadingBehaviorManager, WPFElementsRes.Properties.Resources.IDS_Splash_Loading_BehaviorManager },
                {SplashMessage.LoadingEffectsManager, WPFElementsRes.Properties.Resources.IDS_Splash_Loading_EffectsManager },
                {SplashMessage.LoadingAnimationsManager, WPFElementsRes.Properties.Resources.IDS_Splash_Loading_AnimationsManager },
                {SplashMessage.LoadingLibraryAssets, WPFElementsRes.Properties.Resources.IDS_Splash_Loading_Library_Assets }
            }[message]);
        }
    }
}
