/*
 * Groups media view models by waveform id and caches the waveform data delivered for each id.
 * AddMedia registers a media item, then asks the provider to load the waveform if no data is
 * cached for its id, or to update that media if data is already cached. The provider's results
 * come back through SetWaveformData, which stores them and updates every media registered under
 * that id. A single lock guards both dictionaries, and a change of the viewport's end frame
 * updates all registered media.
 */
using System;
using System.Collections.Generic;
using InteropDependencies;
using WPFCommonViewModel.ViewModel;
using WPFTimeline.ViewModel.MediaViewModel;
using WPFTimeline.Interfaces;

namespace WPFTimeline
{
    public class WaveformManager : ViewModelBase
    {
        public IWaveformProvider WaveformProvider { get; private set; }
        /// <summary>
        /// Data enters this cache only through SetWaveformData, and only for an id that has
        /// registered media. It is dropped when the last media for that id is removed.
        /// </summary>
        private readonly Dictionary<ObjectId, IWaveformData> _waveformDictionary = new Dictionary<ObjectId, IWaveformData>();
        /// <summary>
        /// No list here stays empty, because RemoveMedia deletes the key as soon as its list
        /// reaches zero entries.
        /// </summary>
        private readonly Dictionary<ObjectId, List<MediaViewModel>> _mediaDictionary = new Dictionary<ObjectId, List<MediaViewModel>>();

        private readonly object _waveformDataLock = new object();

        public WaveformManager(IWaveformProvider waveformProvider, IViewportInfoProvider viewportInfoProvider)
        {
            WaveformProvider = waveformProvider;

            viewportInfoProvider.ViewportInfoChanged += ViewportInfoChanged;
        }

        private void ViewportInfoChanged(object sender, ViewportInfoChangedEventArgs e)
        {
            // Other viewport changes do not refresh waveforms here.
            if (e.EndFrameChanged)
            {
                UpdateAllWaveforms();
            }
        }

        public void ResetAll()
        {
            lock (_waveformDataLock)
            {
                _waveformDictionary.Clear();
                _mediaDictionary.Clear();
            }
        }

        public void AddMedia(MediaViewModel media)
        {
            ObjectId mediaWaveformId = media.WaveformId;
            // Id zero marks media without a waveform, so such media is never registered, loaded or
            // updated.
            if (mediaWaveformId == (ObjectId)0)
            {
                return;
            }

            lock (_waveformDataLock)
            {
                if (!_mediaDictionary.ContainsKey(mediaWaveformId))
                {
                    _mediaDictionary.Add(mediaWaveformId, new List<MediaViewModel>() { media });
                }
                else
                {
                    _mediaDictionary[mediaWaveformId].Add(media);
                }

                // This checks the data cache, not the media map. Two media with the same id added
                // before data arrives therefore cause two LoadWaveform calls.
                if (!_waveformDictionary.ContainsKey(mediaWaveformId))
                {
                    WaveformProvider.LoadWaveform(media.WaveformId);
                }
                else
                {
                    WaveformProvider.UpdateWaveform(media);
                }
            }
        }
        public void RemoveMedia(MediaViewModel media)
        {
            ObjectId mediaWaveformId = media.WaveformId;
            if (mediaWaveformId == (ObjectId)0)
            {
                return;
            }

            lock (_waveformDataLock)
            {
                if (_mediaDictionary.ContainsKey(mediaWaveformId))
                {
                    List<MediaViewModel> mediaList = _mediaDictionary[mediaWaveformId];
                    mediaList.Remove(media);
                    if (mediaList.Count <= 0)
                    {
                        _mediaDictionary.Remove(mediaWaveformId);
                        // Dropping the cached data with the last media means that adding media
                        // with this id later starts a fresh load.
                        _waveformDictionary.Remove(mediaWaveformId);
                    }
                }
            }
        }

        public void SetWaveformData(ObjectId waveformId, IWaveformData waveformData)
        {
            if (waveformId == (ObjectId)0)
            {
                return;
            }

            // Media are copied out under the lock and updated after it is released, which keeps
            // provider calls outside the lock.
            List<MediaViewModel> mediaViewModels = new List<MediaViewModel>();
            lock (_waveformDataLock)
            {
                ObjectId waveformIdKey = waveformId;
                // Data for an id with no registered media is discarded. For example, if the media
                // was removed before its load finished, the data is never stored.
                if (_mediaDictionary.ContainsKey(waveformIdKey))
                {
                    if (!_waveformDictionary.ContainsKey(waveformIdKey))
                    {
                        _waveformDictionary.Add(waveformIdKey, waveformData);
                    }
                    else
                    {
                        _waveformDictionary[waveformIdKey] = waveformData;
                    }
                    mediaViewModels.AddRange(_mediaDictionary[waveformIdKey]);
                }
            }

            foreach (MediaViewModel media in mediaViewModels)
            {
                WaveformProvider.UpdateWaveform(media);
            }
        }

        public IWaveformData GetWaveformData(MediaViewModel media)
        {
            lock (_waveformDataLock)
            {
                ObjectId waveformId = media.WaveformId;
                // Null covers both media without a waveform and a waveform whose data has not yet
                // arrived.
                if (waveformId == (ObjectId)0 || !_waveformDictionary.ContainsKey(waveformId))
                {
                    return null;
                }

                return _waveformDictionary[waveformId];
            }
        }

        public void UpdateAllWaveforms()
        {
            Action<MediaViewModel> act = x => WaveformProvider.UpdateWaveform(x);
            ActOnAllMedia(act);
        }

        public void LoadAllWaveforms()
        {
            Action<MediaViewModel> act = x => WaveformProvider.LoadWaveform(x.WaveformId);
            ActOnAllMedia(act);
        }

        /// <summary>
        /// Unlike SetWaveformData, this invokes the action while holding the lock. Media added
        /// twice is acted on twice, once for each list entry.
        /// </summary>
        private void ActOnAllMedia(Action<MediaViewModel> act)
        {
            lock (_waveformDataLock)
            {
                foreach(KeyValuePair<ObjectId, List<MediaViewModel>> kvp in _mediaDictionary)
                {
                    foreach (MediaViewModel media in kvp.Value)
                    {
                        act?.Invoke(media);
                    }
                }
            }
        }
    }
}
