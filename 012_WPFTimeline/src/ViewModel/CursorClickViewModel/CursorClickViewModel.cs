using Prism.Mvvm;
using System;
using System.Windows;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.ProjectEditRate;
using SharedManagedTypes;

namespace WPFTimeline.ViewModel.CursorClickViewModel
{
	/// <summary>
	/// Represents a cursor click event with the associated time and click type.
	/// </summary>
	public class CursorClickViewModel : BindableBase
	{
		private readonly IProjectRatesProvider _projectRatesProvider;
		private ClickType _clickType;
		private long _clickParametricTime;

		/// <summary>
		/// Initializes a new instance of the <see cref="CursorClickViewModel"/> class.
		/// Subscribes to frame rate changes.
		/// </summary>
		/// <param name="projectRatesProvider">Project rates provider.</param>
		public CursorClickViewModel(IProjectRatesProvider projectRatesProvider)
		{
			_projectRatesProvider = projectRatesProvider ?? throw new ArgumentNullException(nameof(projectRatesProvider));

			// A weak subscription lets the provider, which may outlive this view model, drop it
			// without an explicit unsubscribe. A plain += would keep every click alive as long as
			// the provider.
			WeakEventManager<IProjectRatesProvider, FrameRateChangedEventArgs>.AddHandler(_projectRatesProvider, nameof(_projectRatesProvider.FrameRateChanged), OnFrameRateChanged);
		}

		/// <summary>
		/// Handles project frame rate changes.
		/// </summary>
		private void OnFrameRateChanged(object sender, FrameRateChangedEventArgs e)
		{
			// The stored time stays fixed; only its frame number depends on the rate, so bindings
			// must re-read ClickParametricFrame.
			RaisePropertyChanged(nameof(ClickParametricFrame));
		}

		/// <summary>
		/// Gets or sets the type of click event.
		/// </summary>
		public ClickType ClickType
		{
			get => _clickType;
			set
			{
				_clickType = value;
				RaisePropertyChanged(nameof(ClickType));
			}
		}

		/// <summary>
		/// Gets or sets the absolute time of the click (in native time units).
		/// </summary>
		public long ClickParametricTime
		{
			get => _clickParametricTime;
			set
			{
				_clickParametricTime = value;
				RaisePropertyChanged(nameof(ClickParametricTime));
				// The frame is derived from the time and has no setter, so it has to be announced
				// here too or bound frame displays go stale.
				RaisePropertyChanged(nameof(ClickParametricFrame));
			}
		}

		/// <summary>
		/// Gets the parametric frame (converted from <see cref="ClickParametricTime"/>) computed on the fly.
		/// </summary>
		public long ClickParametricFrame
		{
			get
			{
				// A duration of one unit per frame means time and frame numbers coincide, so the
				// conversion is skipped.
				if(_projectRatesProvider.DurationPerFrame == 1)
				{
					return ClickParametricTime;
				}
				else
				{
					return TimeHelper.TimeUnitsToFrame(ClickParametricTime, _projectRatesProvider.DurationPerFrame);
				}
			}
		}

		/// <summary>
		/// Parameter time (in native units).
		/// </summary>
		public long ClickParameterTime { get; set; }
	}
}
