/*
 * Declares no members, so any class can implement it without adding anything. Code that receives
 * only this type must cast it to reach anything on the view model.
 */
using System;
using System.Windows;
using WPFElementsRes.Properties;
using System.Windows.Input;
using System.Windows.Shell;
using System.Windows.Threading;
using InteropDependencies.AudioSynchronizer;
using WPFCommonFiles.Interfaces;
using InteropDependencies.Timeline;
using WPFSharedFiles.Dialogs;
using WPFSharedFiles.Services;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using WPFCommonFiles.ViewModel;
using WPFSharedFiles.Analytics;

namespace WPFCommonFiles.AudioSynchronizer
{
    public interface IAudioSynchronizerViewModel
    {

    }
}
