/*
 * Keeps an in-memory index of media view models three ways at once: by media id, by the media host
 * (mixer) that holds them, and by track id. Hosts must first be registered with
 * InitializeNewMediaList, because AddMedia and the move methods look the host up by mixer id and
 * then index the host collection directly. Most calls take one shared lock. AddMedia, RemoveMedia,
 * both move methods and ResetAll raise MediaByMixerDictionaryChanged after releasing it. MediaList
 * and MediaListOnTrack return the stored collections themselves, so callers see later changes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using WPFTimeline.Interfaces;
using WPFTimeline.ViewModel.ViewModelBase;
using WPFTimeline.ViewModel.KeyframeViewModel;
using InteropDependencies;

namespace WPFTimeline.ViewModel.MediaViewModel
{
    /// <inheritdoc />
    /// <summary>
    /// This service provides media viewmodels to other classes
    /// </summary>
    public class MediaProvider : IMediaProvider
    {
        /// <summary>
        /// Guards all three dictionaries and their collections; C# lock is reentrant, so methods
        /// here can call each other (for example MediaHostWithMixerId) while already holding it.
        /// </summary>
        private object _dataLock = new object();
        /// <summary>
        /// Single shared empty collection returned by MediaListOnTrack for any track id that has no
        /// entry.
        /// </summary>
        private ObservableCollection<IMediaViewModel> _emptyMediaList = new ObservableCollection<IMediaViewModel>();

        public MediaProvider()
        {
            AllMediaDictionary = new Dictionary<ObjectId, IMediaViewModel>();
            MediaByHostDictionary = new Dictionary<IMediaHost, ObservableCollection<IMediaViewModel>>();
            MediaByTrackDictionary = new Dictionary<ObjectId, ObservableCollection<IMediaViewModel>>();
        }

        /// <summary>
        /// Every added media keyed by its MediaId; adding a duplicate id throws.
        /// </summary>
        private Dictionary<ObjectId, IMediaViewModel> AllMediaDictionary { get; set; }

        /// <summary>
        /// One collection per registered host; a host gets its entry only through
        /// InitializeNewMediaList, and MediaList returns that collection for the host's mixer id.
        /// </summary>
        private Dictionary<IMediaHost, ObservableCollection<IMediaViewModel>> MediaByHostDictionary { get; set; }

        /// <summary>
        /// Track collections are created on the first add for a track and removed as soon as they
        /// become empty, so a present key always has at least one media.
        /// </summary>
        private Dictionary<ObjectId, ObservableCollection<IMediaViewModel>> MediaByTrackDictionary { get; set; }

        /// <summary>
        /// Reset All Media Dictionary in one place
        /// </summary>
        public void ResetAll()
        {
            lock (_dataLock) {
                // Each media is disposed and collected first, then removed in a second pass,
                // because removing from an ObservableCollection while enumerating it with foreach
                // throws InvalidOperationException; removing items one by one also raises
                // CollectionChanged for anything bound to these lists before the dictionaries are
                // cleared.
                foreach (var mediaVMList in MediaByHostDictionary.Values) {
                    var disposableItems = new List<IMediaViewModel>();
                    foreach (var media in mediaVMList) {
                        media.Dispose();
                        disposableItems.Add(media);
                    }

                    foreach (var item in disposableItems) {
                        mediaVMList.Remove(item);
                    }
                }

                MediaByHostDictionary.Clear();
                MediaByTrackDictionary.Clear();
                AllMediaDictionary.Clear();
            }

            OnMediaDictionaryChanged(EventArgs.Empty);
        }

        public void AddMedia(ObjectId mixerId, IMediaViewModel mediaVM)
        {
            lock (_dataLock) {
                // The track collection is created lazily on the first media for that track id.
                ObjectId trackId = mediaVM.TrackId;
                if (!MediaByTrackDictionary.ContainsKey(trackId)) {
                    MediaByTrackDictionary.Add(trackId, new ObservableCollection<IMediaViewModel>());
                }

                MediaByTrackDictionary[trackId].Add(mediaVM);

                // The host must already be registered through InitializeNewMediaList: if no host
                // has this mixer id the lookup gives null and indexing with a null key throws, and
                // an existing MediaId makes the AllMediaDictionary Add throw.
                IMediaHost host = MediaHostWithMixerId(mixerId);
                MediaByHostDictionary[host].Add(mediaVM);
                AllMediaDictionary.Add(mediaVM.MediaId, mediaVM);
            }

            OnMediaDictionaryChanged(EventArgs.Empty);
        }

        /// <summary>
        /// Drops a host's whole collection entry; it raises no change event of its own.
        /// </summary>
        private void RemoveMediaHost(IMediaHost mediaHost)
        {
            lock (_dataLock) {
                MediaByHostDictionary.Remove(mediaHost);
            }
        }

        public void RemoveMedia(ObjectId mixerId, ObjectId trackId, ObjectId mediaId)
        {
            lock (_dataLock) {
                IMediaViewModel itemToRemove = null;
                // First throws if the host's collection has no media with this id, so the media
                // must be in its mixer's list.
                IMediaHost host = MediaHostWithMixerId(mixerId);
                if (host != null) {
                    itemToRemove = MediaByHostDictionary[host].First(x => x.MediaId == mediaId);
                    MediaByHostDictionary[host].Remove(itemToRemove);
                }

                // After the media leaves its mixer's list, the entry keyed by the media's own
                // MediaHostViewModel is dropped too, so that host no longer appears in
                // AllMediaHosts or MediaHostWithMixerId.
                IMediaHost mediaHost = itemToRemove.MediaHostViewModel;
                RemoveMediaHost(mediaHost);

                // The track step tolerates a missing track or media, and an emptied track entry is
                // removed to keep the non-empty rule.
                if (MediaByTrackDictionary.ContainsKey(trackId)) {
                    itemToRemove = MediaByTrackDictionary[trackId].FirstOrDefault(x => x.MediaId == mediaId);
                    if (itemToRemove != null) {
                        MediaByTrackDictionary[trackId].Remove(itemToRemove);

                        if (MediaByTrackDictionary[trackId].Count < 1) {
                            MediaByTrackDictionary.Remove(trackId);
                        }
                    }
                }

                // Dictionary.Remove returns false rather than throwing when the id is absent.
                AllMediaDictionary.Remove(mediaId);
            }

            OnMediaDictionaryChanged(EventArgs.Empty);
        }

        /// <summary>
        /// Only the track index changes; host membership and the AllMediaDictionary entry stay as
        /// they are. The old track entry is dropped if emptied, and the new one is created if
        /// missing.
        /// </summary>
        public void MoveMediaToNewTrack(IMediaViewModel mediaVM, ObjectId oldTrackId, ObjectId newTrackId)
        {
            lock (_dataLock) {
                if (MediaByTrackDictionary.ContainsKey(oldTrackId)) {
                    MediaByTrackDictionary[oldTrackId].Remove(mediaVM);

                    if (MediaByTrackDictionary[oldTrackId].Count < 1) {
                        MediaByTrackDictionary.Remove(oldTrackId);
                    }
                }

                if (!MediaByTrackDictionary.ContainsKey(newTrackId)) {
                    MediaByTrackDictionary.Add(newTrackId, new ObservableCollection<IMediaViewModel>());
                }

                MediaByTrackDictionary[newTrackId].Add(mediaVM);
            }

            OnMediaDictionaryChanged(EventArgs.Empty);
        }

        /// <summary>
        /// If no host is registered for the new mixer id, the method returns before changing
        /// anything and raises no event; a missing old host is skipped, so the media is still added
        /// to the new host's list.
        /// </summary>
        public void MoveMediaToNewMixer(IMediaViewModel mediaVM, ObjectId oldMixerId, ObjectId newMixerId)
        {
            lock (_dataLock) {
                IMediaHost newHost = MediaHostWithMixerId(newMixerId);
                if (newHost == null) {
                    return;
                }

                IMediaHost oldHost = MediaHostWithMixerId(oldMixerId);
                if (oldHost != null) {
                    MediaByHostDictionary[oldHost].Remove(mediaVM);
                }

                MediaByHostDictionary[newHost].Add(mediaVM);
                IMediaHost host = MediaHostWithMixerId(newMixerId);
                // The media's StartTrimOffset is taken from the new host's MediaHostStartTrim.
                mediaVM.MediaTimeDetails.StartTrimOffset = host == null ? 0 : host.MediaHostStartTrim;
            }

            OnMediaDictionaryChanged(EventArgs.Empty);
        }

        /// <summary>
        /// Dictionary.Add throws if this host is already registered; no change event is raised.
        /// </summary>
        public void InitializeNewMediaList(IMediaHost mediaHost)
        {
            lock (_dataLock) {
                MediaByHostDictionary.Add(mediaHost, new ObservableCollection<IMediaViewModel>());
            }
        }

        /// <summary>
        /// Returns the dictionary's live value view rather than a snapshot, so it reflects later
        /// adds and removes.
        /// </summary>
        public IEnumerable<IMediaViewModel> AllMedia()
        {
            lock (_dataLock) {
                return AllMediaDictionary.Values;
            }
        }

        public IEnumerable<IMediaHost> AllMediaHosts()
        {
            lock (_dataLock) {
                return MediaByHostDictionary.Keys;
            }
        }

        /// <summary>
        /// An unknown mixer id yields a new, unregistered empty collection, so items added to it
        /// are not stored here.
        /// </summary>
        public ObservableCollection<IMediaViewModel> MediaList(ObjectId mixerId)
        {
            lock (_dataLock) {
                IMediaHost mediaHost = MediaHostWithMixerId(mixerId);
                if (mediaHost == null) {
                    return new ObservableCollection<IMediaViewModel>();
                }

                return (MediaByHostDictionary[mediaHost]);
            }
        }

        /// <summary>
        /// Builds a new list under the lock: a snapshot of the media whose IsSelected was true at
        /// the time of the call.
        /// </summary>
        public List<IMediaViewModel> SelectedMedia()
        {
            List<IMediaViewModel> returnedList = new List<IMediaViewModel>();
            lock (_dataLock) {
                foreach (var tempMedia in AllMediaDictionary) {
                    if (tempMedia.Value.IsSelected) {
                        returnedList.Add(tempMedia.Value);
                    }
                }
            }

            return returnedList;
        }

        /// <summary>
        /// Same snapshot approach, keeping media with at least one entry in MediaEffects.
        /// </summary>
        public List<IMediaViewModel> MediaWithEffects()
        {
            List<IMediaViewModel> returnedList = new List<IMediaViewModel>();
            lock (_dataLock) {
                foreach (var tempMedia in AllMediaDictionary) {
                    if (tempMedia.Value.MediaEffects.Count > 0) {
                        returnedList.Add(tempMedia.Value);
                    }
                }
            }

            return returnedList;
        }

        /// <summary>
        /// Unlike MediaList, an unknown track gets the one shared empty collection instead of a
        /// fresh one.
        /// </summary>
        public ObservableCollection<IMediaViewModel> MediaListOnTrack(ObjectId trackId)
        {
            lock (_dataLock) {
                if (!MediaByTrackDictionary.ContainsKey(trackId)) {
                    return _emptyMediaList;
                }

                return (MediaByTrackDictionary[trackId]);
            }
        }

        public virtual IMediaViewModel MediaFromId(ObjectId mediaId)
        {
            lock (_dataLock) {
                IMediaViewModel foundMediaVM = null;
                if (AllMediaDictionary.ContainsKey(mediaId)) {
                    foundMediaVM = AllMediaDictionary[mediaId];
                }

                return foundMediaVM;
            }
        }

        public IMediaHost MediaHostWithMixerId(ObjectId mixerId)
        {
            lock (_dataLock) {
                // Linear scan over registered hosts. When none matches, FirstOrDefault yields a
                // default KeyValuePair whose Key is null, so callers get null. If several hosts
                // share a mixer id, the first in dictionary enumeration order wins.
                var foundValuePair = MediaByHostDictionary.FirstOrDefault(kvPair => kvPair.Key.MixerId == mixerId);
                return foundValuePair.Key;
            }
        }

        /// <summary>
        /// Reads the host's MediaOwner without taking the lock; a null host gives null.
        /// </summary>
        public IMediaViewModel MediaFromMediaHost(IMediaHost mediaHost) => mediaHost?.MediaOwner;

        public IMediaHost GetTimelineMediaHost()
        {
            lock (_dataLock) {
                // Same default-pair rule: null when no host has IsMainTimeline set.
                var foundValuePair = MediaByHostDictionary.FirstOrDefault(kvPair => kvPair.Key.IsMainTimeline);
                return foundValuePair.Key;
            }
        }

        /// <summary>
        /// Collects the selected entries of every media's VisualAnimationList into a new
        /// collection, which does not follow later selection changes.
        /// </summary>
        public ObservableCollection<VisualAnimationViewModel> GetAllSelectedZooms()
        {
            ObservableCollection<VisualAnimationViewModel> selectedZooms = new ObservableCollection<VisualAnimationViewModel>();
            lock (_dataLock) {
                AllMediaDictionary.ToList().ForEach(mediaPair =>
                {
                    mediaPair.Value.VisualAnimationList.Where(zoom => zoom.IsSelected).ToList().ForEach(tempZoom =>
                    {
                        selectedZooms.Add(tempZoom);
                    });
                });
            }

            return selectedZooms;
        }

        /// <summary>
        /// Finds the nearest media on the track that starts at or after the given media's
        /// GlobalEndTime. For example, if the given media ends at 100 and others start at 90, 150
        /// and 120, then 90 is skipped and 120 replaces 150 as the smallest qualifying start.
        /// mediaId must identify stored media, since its time details are read directly.
        /// </summary>
        public IMediaViewModel GetNextMediaOnTrack(ObjectId mediaId, ObjectId trackId)
        {
            IMediaViewModel mediaVM = MediaFromId(mediaId);
            IMediaViewModel nextMediaVM = null;

            lock (_dataLock) {
                foreach (IMediaViewModel tempMediaVM in MediaListOnTrack(trackId)) {
                    // Equal times count, so a media starting exactly where the given one ends is a
                    // candidate; when two starts tie, the first enumerated is kept, because
                    // replacement needs a strictly earlier start.
                    if (tempMediaVM.MediaTimeDetails.GlobalStartTime >= mediaVM.MediaTimeDetails.GlobalEndTime) {
                        if (nextMediaVM == null || nextMediaVM.MediaTimeDetails.GlobalStartTime > tempMediaVM.MediaTimeDetails.GlobalStartTime) {
                            nextMediaVM = tempMediaVM;
                        }
                    }
                }
            }

            return nextMediaVM;
        }

        /// <summary>
        /// Raised after AddMedia, RemoveMedia, both move methods and ResetAll, outside the lock;
        /// MoveMediaToNewMixer skips it when it returns early.
        /// </summary>
        public event EventHandler MediaByMixerDictionaryChanged;

        protected virtual void OnMediaDictionaryChanged(EventArgs e)
        {
            MediaByMixerDictionaryChanged?.Invoke(this, e);
        }
    }
}
