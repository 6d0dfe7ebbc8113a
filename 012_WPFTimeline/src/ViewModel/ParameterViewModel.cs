/*
 * Holds the bindable state of one parameter entry on a timeline, such as its media id, time, text,
 * and selection, drag and visibility flags. Setters raise property-change notifications so bound
 * views update. The constructor stores three injected providers, which are exposed with private
 * setters so outside code can read but not replace them.
 */
using WPFCommonFiles;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.ProjectEditRate;
using WPFCommonViewModel.Annotations;
using WPFCommonViewModel.ViewModel;
using WPFTimeline.Annotations;
using WPFTimeline.Interfaces;
using IEditingStateSignaller = WPFCommonFiles.EditingState.IEditingStateSignaller;

namespace WPFTimeline.ViewModel
{
	public class ParameterViewModel : WPFCommonViewModel.ViewModel.ViewModelBase
	{
		public ParameterViewModel([Injected] IPixelsPerFrameProvider pixelsPerFrameProvider, [Injected] IEditingStateSignaller editingStateSignaller, [Injected] IProjectEditRateProvider projectEditRateProvider)
		{
			PixelsPerFrameProvider = pixelsPerFrameProvider;
			EditingStateSignaller = editingStateSignaller;
			ProjectEditRateProvider = projectEditRateProvider;
		}

		public IPixelsPerFrameProvider PixelsPerFrameProvider { get; private set; }
		public IEditingStateSignaller EditingStateSignaller { get; private set; }
		public IProjectEditRateProvider ProjectEditRateProvider { get; private set; }

		public ObjectId MediaId
		{
			get => _mediaId;
			// Raises a notification for IsTimelineParameter as well, because that value is
			// computed from MediaId and has no setter of its own to announce changes.
			set
			{
				_mediaId = value;
				OnPropertyChanged("MediaId");
				OnPropertyChanged("IsTimelineParameter");
			}
		}

		public bool IsBlocked
		{
			get => _isBlocked;
			set => SetProperty(ref _isBlocked, value);
		}

		/// <summary>
		/// An id of zero or below marks a timeline parameter: MediaId 0 gives true, and MediaId 5
		/// gives false.
		/// </summary>
		public bool IsTimelineParameter => MediaId <= (ObjectId)0;

		public bool IsInVisibleRange
		{
			get => _isInVisibleRange;
			set => SetProperty(ref _isInVisibleRange,value);
		}

		public long GlobalTime
		{
			get => _globalTime;
			set => SetProperty(ref _globalTime, value);
		}

		public string Text
		{
			get => _text;
			set => SetProperty(ref _text, value);
		}

		public bool IsSelected
		{
			get => _isSelected;
			set => SetProperty(ref _isSelected, value);
		}

		public bool IsDragging
		{
			get => _isDragging;
			set {
				_isDragging = value;
				OnPropertyChanged("IsDragging");
			}
		}

		ObjectId _mediaId;

		bool _isBlocked;

		long _globalTime;

		string _text;

		bool _isSelected;

		bool _isDragging;

		/// <summary>
		/// Starts true, so a new parameter counts as visible until something sets it otherwise.
		/// </summary>
		bool _isInVisibleRange = true;
		
	}
}
