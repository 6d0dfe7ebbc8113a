/*
 * Holds one cursor-image keyframe for the timeline: identifiers, two positions kept in time units,
 * the cursor image path pair and bitmap, and display flags. All of these raise change
 * notifications for bindings. Each frame property is computed on read from its time value and the
 * provider's DurationPerFrame. Its notification is raised again when its time setter stores a new
 * value and when the provider reports a frame-rate change.
 */
using Prism.Mvvm;
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Media.Imaging;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.ProjectEditRate;
using InteropDependencies;
using InteropDependencies.CursorImage;
using SharedManagedTypes;

namespace WPFTimeline.ViewModel.ViewModelBase
{
	[DebuggerDisplay("ParameterTime: {KeyframeParameterTime}")]
	public class CursorImageViewModel : BindableBase, ICursorImageViewModel, IVirtualizingKeyframe
	{
		private readonly IProjectRatesProvider _projectRatesProvider;

		public CursorImageViewModel(IProjectRatesProvider projectRatesProvider)
		{
			_projectRatesProvider = projectRatesProvider ?? throw new ArgumentNullException(nameof(projectRatesProvider));

			// A weak subscription keeps the rates provider from holding this view model alive; the
			// event is named by a string built with nameof.
			WeakEventManager<IProjectRatesProvider, FrameRateChangedEventArgs>.AddHandler(_projectRatesProvider, nameof(IProjectRatesProvider.FrameRateChanged), OnFrameRateChanged);
		}

		/// <summary>
		/// A rate change leaves the stored times alone and shifts only the frames computed from
		/// them, so only the two frame properties are re-announced.
		/// </summary>
		private void OnFrameRateChanged(object sender, FrameRateChangedEventArgs e)
		{
			RaisePropertyChanged(nameof(KeyframeParameterFrame));
			RaisePropertyChanged(nameof(KeyframeParametricFrame));
		}

		private ObjectId _mediaId;
		public ObjectId MediaId
		{
			get => _mediaId;
			set => SetProperty(ref _mediaId, value);
		}

		private ObjectId _keyframeId;
		public ObjectId KeyframeId
		{
			get => _keyframeId;
			set => SetProperty(ref _keyframeId, value);
		}

		private long _keyframeParameterTime;
		public long KeyframeParameterTime
		{
			get => _keyframeParameterTime;
			set
			{
				// A same-value write returns early, so neither the time nor its frame is
				// re-announced.
				if(value == _keyframeParameterTime)
				{
					return;
				}
				_keyframeParameterTime = value;
				RaisePropertyChanged(nameof(KeyframeParameterTime));
				RaisePropertyChanged(nameof(KeyframeParameterFrame));
			}
		}

		/// <summary>
		/// Computed on each read rather than stored, so it uses whatever DurationPerFrame the
		/// provider holds at that moment.
		/// </summary>
		public long KeyframeParameterFrame => TimeHelper.TimeUnitsToFrame(KeyframeParameterTime, _projectRatesProvider.DurationPerFrame);

		private long _keyframeParametricTime;
		public long KeyframeParametricTime
		{
			get => _keyframeParametricTime;
			set
			{
				if (value == _keyframeParametricTime)
				{
					return;
				}

				_keyframeParametricTime = value;
				RaisePropertyChanged(nameof(KeyframeParametricTime));
				RaisePropertyChanged(nameof(KeyframeParametricFrame));
			}
		}

		public long KeyframeParametricFrame => TimeHelper.TimeUnitsToFrame(KeyframeParametricTime, _projectRatesProvider.DurationPerFrame);

		private (string, string) _cursorFilenameImagePath;
		/// <summary>
		/// Unnamed tuple; SetProperty compares it element by element, so assigning an equal pair
		/// raises nothing.
		/// </summary>
		public (string,string) CursorFilenameImagePath
		{
			get => _cursorFilenameImagePath;
			set => SetProperty(ref _cursorFilenameImagePath, value);
		}

		private BitmapSource? _cursorImageBitmap;
		public BitmapSource? CursorImageBitmap
		{
			get => _cursorImageBitmap;
			set => SetProperty(ref _cursorImageBitmap, value);
		}

		/// <summary>
		/// New instances start with the ExpandDiamond indicator.
		/// </summary>
		private CursorIndicatorDiamondType _cursorIndicatorDiamond = CursorIndicatorDiamondType.ExpandDiamond;
		public CursorIndicatorDiamondType CursorIndicatorDiamond
		{
			get => _cursorIndicatorDiamond;
			set => SetProperty(ref _cursorIndicatorDiamond, value);
		}

		private bool _isBlankCursor = false;
		public bool IsBlankCursor
		{
			get => _isBlankCursor;
			set => SetProperty(ref _isBlankCursor, value);
		}
	}
}
