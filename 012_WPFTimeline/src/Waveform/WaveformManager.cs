/*
 * Keeps loaded waveform data keyed by waveform id and tracks which timeline media share each id,
 * so one load serves all of them. AddMedia registers media and asks the provider to load or
 * redraw. The provider hands loaded data back through SetWaveformData, which then redraws every
 * media on that id. Group media are kept in a separate list and only redrawn. All dictionary and
 * list access goes through one lock.
 */
using System;
using System.Collections.Generic;
using InteropDependencies;
using WPFCommonFiles;
using WPFCommonFiles.Interfaces;
using WPFCommonViewModel.ViewModel;
using WPFTimeline.Interfaces;
using WPFTimeline.ViewModel;
using WPFTimeline.ViewModel.ViewModelBase;
using IViewportInfoProvider = WPFCommonFiles.Interfaces.IViewportInfoProvider;

namespace WPFTimeline.Waveform
{
    public class WaveformManager : ViewModelBase, IWaveformManager
    {
        public IWaveformProvider WaveformProvider { get; private set; }

        /// <summary>
        /// Filled only by SetWaveformData, and only for ids that already have registered media.
        /// </summary>
        private readonly Dictionary<ObjectId, IWaveformData> _waveformDictionary = new Dictionary<ObjectId, IWaveformData>();
        /// <summary>
        /// A media added twice appears twice in its list, and each RemoveMedia call removes one
        /// entry.
        /// </summary>
        private readonly Dictionary<ObjectId, List<IMediaViewModel>> _mediaDictionary = new Dictionary<ObjectId, List<IMediaViewModel>>();
        private readonly object _waveformDataLock = new object();
        private readonly List<IMediaViewModel> _groupMediaList = new List<IMediaViewModel>();

        public WaveformManager(IWaveformProvider waveformProvider, IViewportInfoProvider viewportInfoProvider)
        {
            WaveformProvider = waveformProvider;
            // Viewport changes trigger a full redraw only when the end frame moved.
            viewportInfoProvider.ViewportInfoChanged += ViewportInfoChanged;
        }

        private void ViewportInfoChanged(object sender, ViewportInfoChangedEventArgs e)
        {
            if (e.EndFrameChanged)
            {
                UpdateAllWaveforms();
            }
        }

        #region IWaveformManager Members

        /// <summary>
        /// Clears under the lock.
        /// </summary>
        public void ResetAll()
        {
            lock (_waveformDataLock)
            {
                _waveformDictionary.Clear();
                _mediaDictionary.Clear();
                _groupMediaList.Clear();
            }
        }

        public void AddMedia(IMediaViewModel media)
        {
            // Groups have no waveform id of their own. They are stored once and redrawn from their
            // children.
            if (media is GroupViewModel)
            {
                lock (_waveformDataLock)
                {
                    if (!_groupMediaList.Contains(media))
                    {
                        _groupMediaList.Add(media);
                    }
                }
                WaveformProvider.UpdateWaveform(media);
                return;
            }

            // Use the media's current WaveformId
            var waveformId = media.WaveformId;
            // Media with waveform id 0 are not registered at all.
            if (waveformId == 0)
            {
                return;
            }

            lock (_waveformDataLock)
            {
                if (!_mediaDictionary.ContainsKey(waveformId))
                {
                    var mediaList = new List<IMediaViewModel> { media };
                    _mediaDictionary.Add(waveformId, mediaList);
                }
                else
                {
                    var mediaList = _mediaDictionary[waveformId];
                    mediaList.Add(media);
                }

                // If no data is cached for the id, a load is requested. Otherwise the existing
                // data is drawn right away for the new media.
                if (!_waveformDictionary.ContainsKey(waveformId))
                {
                    WaveformProvider.LoadWaveform(media.WaveformId);
                }
                else
                {
                    WaveformProvider.UpdateWaveform(media);
                }
            }
        }

        public void RemoveMedia(IMediaViewModel media)
        {
            if (media is GroupViewModel)
            {
                lock (_waveformDataLock)
                {
                    _groupMediaList.Remove(media);
                }
            }
            else
            {
                // Use the media's current WaveformId, not the stored one
                var currentWaveformId = media.WaveformId;
                // The lookup uses the id the media holds now, so its list is found only if that id
                // matches the one it was added under.
                if (currentWaveformId == 0)
                {
                    return;
                }

                lock (_waveformDataLock)
                {
                    if (!_mediaDictionary.ContainsKey(currentWaveformId))
                    {
                        return;
                    }

                    var mediaList = _mediaDictionary[currentWaveformId];
                    mediaList.Remove(media);

                    // When the last media for an id leaves, its cached data is dropped too, so a
                    // later AddMedia for that id requests a fresh load.
                    if (mediaList.Count <= 0)
                    {
                        _mediaDictionary.Remove(currentWaveformId);
                        _waveformDictionary.Remove(currentWaveformId);
                    }
                }
            }

            // Invalidate waveform on parent group if this is a nested media
            if (media.ParentMedia is GroupViewModel parentGroup)
            {
                // The parent group's combined waveform includes this media, so its layout is
                // refreshed after every removal, group or not.
                parentGroup.UpdateWaveformLayout();
            }
        }

        public void SetWaveformData(ObjectId waveformId, IWaveformData waveformData)
        {
            if (waveformId == 0)
            {
                return;
            }

            var affectedMedias = new List<IMediaViewModel>();

            lock (_waveformDataLock)
            {
                // Data for an id with no registered media is discarded.
                if (_mediaDictionary.TryGetValue(waveformId, out List<IMediaViewModel> mediaList))
                {
                    _waveformDictionary[waveformId] = waveformData;
                    affectedMedias.AddRange(mediaList);
                }
            }

            // Outside lock to avoid deadlock.
            foreach (var mediaViewModel in affectedMedias)
            {
                // The redraws run on a copy of the list taken after the lock is released.
                WaveformProvider.UpdateWaveform(mediaViewModel);
            }
        }

        public IWaveformData GetWaveformData(IMediaViewModel media)
        {
            lock (_waveformDataLock)
            {
                var waveformId = media.WaveformId;
                // Null means either the id is 0 or its data has not arrived yet.
                if (waveformId == 0 || !_waveformDictionary.ContainsKey(waveformId))
                {
                    return null;
                }

                return _waveformDictionary[waveformId];
            }
        }

        public void UpdateAllWaveforms()
        {
            // Leaf media are redrawn first under the lock, then each group through
            // UpdateWaveformSingleNode.
            ActOnAllMedia(WaveformProvider.UpdateWaveform);

            lock (_waveformDataLock)
            {
                foreach (var media in _groupMediaList)
                {
                    WaveformProvider.UpdateWaveformSingleNode(media);
                }
            }
        }

        public void LoadAllWaveforms()
        {
            // Every registered media triggers a load request, so an id shared by several media is
            // requested once per media.
            Action<IMediaViewModel> act = (x) => WaveformProvider.LoadWaveform(x.WaveformId);
            ActOnAllMedia(act);
        }

        #endregion

        private void ActOnAllMedia(Action<IMediaViewModel> act)
        {
            lock (_waveformDataLock)
            {
                foreach (var media in _mediaDictionary)
                {
                    foreach (var m in media.Value)
                    {
                        // The null check runs for every media, so a null action makes this a
                        // lock-and-walk that does nothing.
                        if (act != null)
                        {
                            act.Invoke(m);
                        }
                    }
                }
            }
        }
    }
}
