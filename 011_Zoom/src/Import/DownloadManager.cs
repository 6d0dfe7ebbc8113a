using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Zoom.DataTypes;
using Zoom.Factories;
using Zoom.ViewModel;

namespace Zoom.Import
{
    /// <summary>
    /// Tracks the downloads reported by the downloader; an entry is added on start, updated on
    /// progress, and every entry with the same URL is removed on finish or cancel.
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

        private void OnDownloadingStarted(object sender, DownloadInfomation downloadingInfomation)
        {
            DownloadViewModel newDownloadingInfomation = _downloadsFactory.CreateDownloadViewModel(downloadingInfomation);

            DownloadsInProgress.Add(newDownloadingInfomation);
        }
        private void DownloadingFinished(object sender, DownloadInfomation downloadingInfomation)
        {
            // Entries are matched by download URL, and a URL may have been added more than once,
            // so removal repeats until no entry with that URL remains.
            var item=DownloadsInProgress.FirstOrDefault(dl => dl.GetDownloadURL() == downloadingInfomation.DownloadURL);
            while (item !=null)
            {
                DownloadsInProgress.Remove(item);
                item = DownloadsInProgress.FirstOrDefault(dl => dl.GetDownloadURL() == downloadingInfomation.DownloadURL);
            }
        }
        private void DownloadingProgress(object sender, (DownloadInfomation, int) e)
        {
            // Only the first entry with the URL gets the new percentage; a progress event for a
            // URL that is not listed is ignored.
            var item = DownloadsInProgress.FirstOrDefault(dl => dl.GetDownloadURL() == e.Item1.DownloadURL);
            if (item == null) return;
            item.Progress = e.Item2;
        }
        private void DownloadingCancelled(object sender, DownloadInfomation downloadingInfomation)
        {
            var item = DownloadsInProgress.FirstOrDefault(dl => dl.GetDownloadURL() == downloadingInfomation.DownloadURL);
            while (item != null)
            {
                DownloadsInProgress.Remove(item);
                item = DownloadsInProgress.FirstOrDefault(dl => dl.GetDownloadURL() == downloadingInfomation.DownloadURL);
            }
        }

    }
}
