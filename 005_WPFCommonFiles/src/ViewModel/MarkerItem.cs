/*
 * View model for one marker, identified by a marker id and a media id, with an editable name, a
 * thumbnail, a uuid and a delete command. Renames and deletions go through PropertiesGate: a media
 * id above zero sends them to the marker on that media, otherwise to the marker on the timeline.
 * Until the gate is set, a rename only updates the local name and a delete does nothing. Two
 * markers are equal when their marker id, media id and name all match.
 */
using System;
using System.Windows.Input;
using System.Windows.Media;

using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Interfaces;


using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;

namespace WPFCommonFiles.ViewModel
{
    public class MarkerItem : ViewModelBase
    {
        #region Ctors
        public MarkerItem()
        {
        }

        /// <summary>
        /// Copies the ids, name and uuid but not the gate, thumbnail or focus state, so the copy
        /// forwards nothing until its own gate is set.
        /// </summary>
        public MarkerItem(MarkerItem rhsMarkerItem)
        {
            MarkerId = rhsMarkerItem.MarkerId;
            MediaId = rhsMarkerItem.MediaId;
            MarkerName = rhsMarkerItem.MarkerName;
            MarkerUuid = rhsMarkerItem.MarkerUuid;
        }

        /// <summary>
        /// The gate is still null here, so setting MarkerName only stores the name and raises
        /// PropertyChanged; nothing is sent to the gate.
        /// </summary>
        public MarkerItem(ObjectId markerId, ObjectId mediaId, string markerName, string markerUuid)
        {
            MarkerId = markerId;
            MediaId = mediaId;
            MarkerName = markerName;
            MarkerUuid = markerUuid;
        }

        #endregion Ctors

        #region Operators
        /// <summary>
        /// Two nulls are equal through the reference check, and a null against a non-null is not.
        /// Names are compared through ToString, which returns MarkerName, so two markers with the
        /// same ids but different names differ. The uuid and the thumbnail play no part.
        /// </summary>
        public static bool operator ==(MarkerItem a, MarkerItem b)
        {
            // If they are both the same object reference, then return true
            if (Object.ReferenceEquals(a, b))
            {
                return true;
            }

            // If one of them is null
            if ((object)a == null || (object)b == null)
            {
                return false;
            }

            // If the ids are the same, the media ids are the same, and the names are the same
            return a.MarkerId == b.MarkerId && a.MediaId == b.MediaId && (a.ToString() == b.ToString());
        }

        public override bool Equals(object obj)
        {
            MarkerItem markerItem = obj as MarkerItem;
            // Anything that is not a MarkerItem, null included, is unequal; otherwise the ==
            // operator decides.
            return !ReferenceEquals(markerItem, null) && this == markerItem;
        }

        public override int GetHashCode()
        {
 	         // Every instance has the same hash, which stays consistent with Equals even when a
 	         // name or id changes after the marker is put in a hashed collection.
 	         return 0; // Suppress warnings
        }

        public static bool operator !=(MarkerItem a, MarkerItem b)
        {
            return !(a == b);
        }

        /// <summary>
        /// Lets a marker be used where a string is expected, giving its name.
        /// </summary>
        public static implicit operator string(MarkerItem m)
        {
            return m.ToString();
        }

        public override string ToString()
        {
            return MarkerName;
        }
        #endregion Operators

        private IPropertiesPanel _PropertiesGate;
        /// <summary>
        ///     This is a reference to the PropertiesPanelViewModel.
        ///     the markers use the gate for changing their names.
        /// </summary>
        public IPropertiesPanel PropertiesGate
        {
            // The getter is private, so only this class reads the gate; outside code can only set
            // it.
            private get
            {
                return _PropertiesGate;
            }
            set
            {
                if (ReferenceEquals(_PropertiesGate, value))
                {
                    return;
                }

                _PropertiesGate = value;
            }
        }

        private string _MarkerName;
        public string MarkerName
        {
            get
            {
                return _MarkerName;
            }
            set
            {
                // An unchanged name returns here, so the gate is not called and PropertyChanged is
                // not raised.
                if (_MarkerName == value)
                {
                    return;
                }

                // The field is updated before the gate is called, so the new name is kept locally
                // whatever the gate does.
                _MarkerName = value;

                if (PropertiesGate != null)
                {
                    // Example: with MediaId 0 the rename goes to the timeline marker; with MediaId
                    // 5 it goes, with the marker id, to that marker on media 5.
                    if (_MediaId > 0)
                    {
                        PropertiesGate.ChangeMarkerTextOnMedia(_MediaId, _markerId, value);
                    }
                    else
                    {
                        PropertiesGate.ChangeMarkerTextOnTimeline(_markerId, value);
                    }
                }
                OnPropertyChanged("MarkerName");
            }
        }

        private ImageSource _thumbnail;
        public ImageSource Thumbnail
        {
            get
            {
                return _thumbnail;
            }
            set
            {
                // There is no equality check here, so every set raises PropertyChanged, even with
                // the same image.
                _thumbnail = value;
                OnPropertyChanged("Thumbnail");
            }
        }

        private ObjectId _MediaId;
        public ObjectId MediaId
        {
            get
            {
                return _MediaId;
            }
            set
            {
                SetProperty(ref _MediaId, value, "MediaId");
            }
        }

        private ObjectId _markerId;
        public ObjectId MarkerId
        {
            get
            {
                return _markerId;
            }
            set
            {
                // Every set raises PropertyChanged. The gate is not told, so a later rename or
                // delete uses the new id.
                _markerId = value;
                OnPropertyChanged("MarkerId");
            }
        }

        public string MarkerUuid { get; set; }

        private int _markerNameMaxLength;
        public int MarkerNameMaxLength
        {
            get
            {
                // Asks the gate for the limit only when needed and keeps it once it is positive.
                // Without a gate the stored value comes back, which is 0 at first. If the gate
                // reports 0, it is asked again on each read; once it reports, say, 60, every later
                // read returns 60 without calling it.
                if (_markerNameMaxLength > 0 || PropertiesGate == null)
                {
                    return _markerNameMaxLength;
                }

                _markerNameMaxLength = PropertiesGate.GetMaxMarkerNameLength();
                return _markerNameMaxLength;
            }
        }

        private bool _isMarkerNameFocused;
        public bool IsMarkerNameFocused
        {
            get
            {
                return _isMarkerNameFocused;
            }
            set
            {
                SetProperty(ref _isMarkerNameFocused, value, "IsMarkerNameFocused");
            }
        }

        #region DeleteMarkerCommand

        private void DeleteMarker()
        {
            if (PropertiesGate == null)
            {
                return;
            }

            // Uses the same rule as the MarkerName setter: a media id above zero deletes from that
            // media, otherwise from the timeline.
            if (MediaId > 0)
                PropertiesGate.DeleteMarker(MediaId, MarkerId);
            else
                PropertiesGate.DeleteMarker(MarkerId);
        }

        private ICommand _DeleteMarkerCommand;
        public ICommand DeleteMarkerCommand
        {
            get
            {
                // Built once, on first read. CanExecute is always true, so with no gate the
                // command still runs and does nothing.
                return _DeleteMarkerCommand ??
                    (_DeleteMarkerCommand = new RelayCommand(DeleteMarker, () => true));
            }
        }

        #endregion
    }
}
