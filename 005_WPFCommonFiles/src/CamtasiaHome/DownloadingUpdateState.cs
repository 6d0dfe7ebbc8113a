/*
 * Tracks download progress as a bindable value: Report sets Progress, and SetProperty raises a
 * property-changed notification only when the value differs.
 */
using System;
using Prism.Mvvm;

namespace WPFCommonFiles.CamtasiaHome
{
    public class DownloadingUpdateState : BindableBase, IProgress<int>
    {
        private int _progress;

        public int Progress
        {
            get => _progress;
            set => SetProperty(ref _progress, value);
        }

        public void Report(int value)
        {
            Progress = value;
        }
    }
}
