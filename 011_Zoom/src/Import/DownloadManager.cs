using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Zoom.DataTypes;
using Zoom.EventArgs;
using Zoom.Factories;
using Zoom.ViewModel;

namespace Zoom.Import
{
    /// <summary>
    /// Tracks the downloads reported by the downloader; an entry is added on start, updated on
    /// progress, and every entry of the same set is removed on finish; cancel removes the current one.
    /// </summary>
    public class DownloadManager
    {
        private readonly IDownloader _downloader;
        private readonly DownloadsFactory _downloadsFactory;
        private ObservableCollection<DownloadViewModel> _downloadInProgress= new ObservableCollection<DownloadViewModel>();

        public ObservableCollection<DownloadViewModel> DownloadsInProgress 
        {
            get { return _downloadInProgress; }
        }

        public DownloadManager(IDownloader downloader)
        {
            _downloader = downloader ??
                          throw new ArgumentNullException(nameof(downloader));

            // Handlers are attached before the factory is created and are never detached, so this
            // manager lives as long as the downloader raises events.
            _downloader.DownloadingStarted += OnDownloadingStarted;
            _downloader.DownloadingProgress += DownloadingProgress;
            _downloader.DownloadingFinished += DownloadingFinished;
            _downloader.DownloadingCancelled += DownloadingCancelled;

            _downloadsFactory = new DownloadsFactory(_downloader);
        }

        private void OnDownloadingStarted(object sender, DownloadInformationEventArgs e)
        {
            DownloadViewModel newDownloadingInfomation = _downloadsFactory.CreateDownloadViewModel(e.DownloadInformationSet);

            DownloadsInProgress.Add(newDownloadingInfomation);
        }
        private void DownloadingFinished(object sender, DownloadInformationEventArgs e)
        {
            // Entries are matched by download set, and a set may have been added more than once,
            // so removal repeats until no entry with that set remains.
            var item=DownloadsInProgress.FirstOrDefault(dl => dl.GetDownloadInformationSet() == e.DownloadInformationSet);
            while (item !=null)
            {
                DownloadsInProgress.Remove(item);
                item = DownloadsInProgress.FirstOrDefault(dl => dl.GetDownloadInformationSet() == e.DownloadInformationSet);
            }
        }
        private void DownloadingProgress(object sender, int e)
        {
            // Sets download one at a time, so the first entry is the current download; a progress
            // event with no entry listed is ignored.
            var item = DownloadsInProgress.FirstOrDefault();
            if (item == null) return;
            item.Progress = e;
        }
        private void DownloadingCancelled(object sender, System.EventArgs e)
        {
            var item = DownloadsInProgress.FirstOrDefault();
            if (item != null)
            {
                DownloadsInProgress.Remove(item);
            }
        }

    }
}
