/*
 * Base view model for editing canvas size, frame rate and background colour; derived classes
 * supply the model calls that send dimensions, change colour and read media bounds. This class
 * clamps width and height to a min/max range and, while aspect locking is on, keeps them near a
 * captured ratio. The shared _updatingDimension flag stops the width and height setters from
 * re-entering each other and from sending dimensions to the model during a nested update. Derived
 * classes seed starting values through the Initialize methods, which write fields without side
 * effects.
 */
using System.Collections.ObjectModel;
using System.Windows.Media;
using Theming.Colors;
using WPFCommonControls.ExtensionMethods;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.LoudnessNormalization;
using WPFCommonFiles.ProjectEditRate;
using WPFCommonViewModel.ViewModel;
using ViewModelBase = WPFCommonViewModel.ViewModel.ViewModelBase;

namespace WPFCamtasia.ProjectSettings
{
	public abstract class CanvasDimensionViewModel : ViewModelBase
	{
		private readonly int _maxDimension;
		private readonly int _minDimension;

		private readonly bool _shouldLivePreview;

		/// <summary>
		/// Set while ratio correction or ChangeDimensions writes CanvasWidth or CanvasHeight; the
		/// nested setter then skips its own ratio step, and ChangeDimensions returns without
		/// sending anything.
		/// </summary>
		private bool _updatingDimension = false;

		public CanvasDimensionOption CustomCanvasDimensionOption { get; protected set; }
		public IThemeColorPaletteFactory ThemeColorPaletteFactory { get; }

		public IAutoNormalizationModifierViewModel AutoNormalizationModifierViewModel { get; }

		protected CanvasDimensionViewModel(IThemeColorPaletteFactory themeColorPaletteFactory, IAutoNormalizationModifierViewModel autoNormalizationModifierViewModel,
			int minCanvasDimension, int maxCanvasDimension, bool shouldLivePreview, bool showColorControls)
		{
			_minDimension = minCanvasDimension;
			_maxDimension = maxCanvasDimension;

			_LivePreview = null;
			_shouldLivePreview = shouldLivePreview;

			ShowColorControls = showColorControls;

			ThemeColorPaletteFactory = themeColorPaletteFactory;
			AutoNormalizationModifierViewModel = autoNormalizationModifierViewModel;

			FrameRateCollection = new ObservableCollection<FrameRateChoice>
			{
				new FrameRateChoice(25),
				new FrameRateChoice(30),
				new FrameRateChoice(50),
				new FrameRateChoice(60)
			};
		}

		public ObservableCollection<CanvasDimensionOption> CanvasDimensionOptions { get; } = new ObservableCollection<CanvasDimensionOption>();

		private bool _ShowColorControls;
		public bool ShowColorControls
		{
			get { return _ShowColorControls; }
			set
			{
				SetProperty(ref _ShowColorControls, value);
			}
		}

		public virtual bool IsEditingPreferences
		{
			get { return false; }
		}

		private CanvasDimensionOption _canvasDimensionChoice = new CanvasDimensionOption();

		public CanvasDimensionOption CanvasDimensionChoice
		{
			get { return _canvasDimensionChoice; }
			set
			{
				// Headers and separators in the option list can never become the choice; picking
				// one leaves the current choice unchanged.
				if (_canvasDimensionChoice == value || value.IsHeader || value.IsSeparator)
					return;

				// Media dimensions are never stored as the choice: the custom option is stored
				// instead, ratio locking is turned off, and the option's size is replaced by the
				// media bounds clamped to the range. For example, bounds of 5000x300 with a range
				// of 100..4096 become 4096x300. If GetCanvasMediaBounds returns false, the option
				// keeps its previous size.
				if (value.enumVal == ProjectDimensionType.MediaDimensions)
				{
					KeepAspectRatio = false;

					_canvasDimensionChoice = CustomCanvasDimensionOption;

					int width = _minDimension;
					int height = _minDimension;

					if(GetCanvasMediaBounds(ref width, ref height))
					{
						width = width.Clamp(_minDimension, _maxDimension);
						height = height.Clamp(_minDimension, _maxDimension);
						value.Width = width;
						value.Height = height;
					}
				}
				else
				{
					_canvasDimensionChoice = value;
				}

				// A custom choice keeps the current width and height; every other choice,
				// including media dimensions, pushes its size to the model and into the fields.
				if (value.enumVal != ProjectDimensionType.Custom)
					ChangeDimensions(value.Width, value.Height);

				// IsCustomDimension is derived from the choice, so its change has to be raised by
				// hand here.
				OnPropertyChanged("IsCustomDimension");
				OnPropertyChanged("CanvasDimensionChoice");
			}
		}

		public bool IsCustomDimension
		{
			get { return CanvasDimensionChoice.enumVal == ProjectDimensionType.Custom; }
		}

		private int _canvasWidth;

		public int CanvasWidth
		{
			get { return _canvasWidth; }
			set
			{
				if (_canvasWidth == value)
					return;

				_canvasWidth = value;

				// Ratio correction runs before the model call, so live preview sends the corrected
				// pair. For example, with a ratio of 1.5, setting width 300 makes the height
				// (int)(300/1.5)=200, and the model receives 300x200.
				UpdateHeightRespectToRatio();

				if (_shouldLivePreview)
					ChangeDimensions(_canvasWidth, _canvasHeight);

				OnPropertyChanged("CanvasWidth");
			}
		}

		private int _canvasHeight;

		public int CanvasHeight
		{
			get { return _canvasHeight; }
			set
			{
				if (_canvasHeight == value)
					return;

				_canvasHeight = value;

				UpdateWidthRespectToRatio();

				if (_shouldLivePreview)
					ChangeDimensions(_canvasWidth, _canvasHeight);

				OnPropertyChanged("CanvasHeight");
			}
		}

		private FrameRateChoice _frameRateChoice;

		public FrameRateChoice FrameRateChoice
		{
			get { return _frameRateChoice; }
			set
			{
				SetProperty(ref _frameRateChoice, value);
			}
		}

		public ObservableCollection<FrameRateChoice> FrameRateCollection { get; private set; }

		private bool _KeepAspectRatio;
		public bool KeepAspectRatio
		{
			get { return _KeepAspectRatio; }

			set
			{
				if (_KeepAspectRatio == value)
					return;

				_KeepAspectRatio = value;

				// The ratio is captured only when locking turns on; later width or height edits do
				// not update it.
				if (_KeepAspectRatio)
					AspectRatio = (double)CanvasWidth / (double)CanvasHeight;

				OnPropertyChanged("KeepAspectRatio");
			}
		}

		private double _AspectRatio;
		public double AspectRatio
		{
			get { return _AspectRatio; }

			// No change notification is raised for AspectRatio.
			set
			{
				if (_AspectRatio == value)
					return;

				_AspectRatio = value;
			}
		}

		private Color _backgroundColor;
		public Color BackgroundColor
		{
			get { return _backgroundColor; }
			set
			{
				if (SetProperty(ref _backgroundColor, value))
				{
					ChangeColor(_backgroundColor.R, _backgroundColor.G, _backgroundColor.B);
				}
			}
		}

		private CanvasDimensionOption _LivePreview;
		public CanvasDimensionOption LivePreview
		{
			get { return _LivePreview; }
			set
			{
				if (value == null)
					return;

				if (_LivePreview == value)
					return;

				// Live preview only sends dimensions to the model and never changes CanvasWidth,
				// CanvasHeight or the choice. A custom option previews the current fields, and any
				// other option previews its own size.
				if (value.IsHeader || value.IsSeparator || !_shouldLivePreview || value.enumVal == ProjectDimensionType.MediaDimensions)
					return;

				_LivePreview = value;

				if (value.enumVal == ProjectDimensionType.Custom)
					SendDimensionsToModel(CanvasWidth, CanvasHeight);
				else
					SendDimensionsToModel(value.Width, value.Height);

				OnPropertyChanged("LivePreview");
			}
		}

		/// <summary>
		/// Height drives width here. If the clamped width lands on a bound, the height is
		/// recomputed from it to stay near the ratio. For example, with ratio 4 and max 1000,
		/// height 400 gives width 1600, clamped to 1000, and then height (int)(1000/4)=250.
		/// </summary>
		private void UpdateWidthRespectToRatio()
		{
			if (KeepAspectRatio && !_updatingDimension)
			{
				_updatingDimension = true;

				CanvasWidth = ValidateDimension((int)(CanvasHeight * AspectRatio));

				if (CanvasWidth == _maxDimension || CanvasWidth == _minDimension)
					CanvasHeight = (int)(CanvasWidth / AspectRatio);

				_updatingDimension = false;
			}
		}

		/// <summary>
		/// Width drives height; this is the mirror image of UpdateWidthRespectToRatio, with the
		/// same bound handling.
		/// </summary>
		private void UpdateHeightRespectToRatio()
		{
			if (KeepAspectRatio && !_updatingDimension)
			{
				_updatingDimension = true;

				CanvasHeight = ValidateDimension((int)(CanvasWidth / AspectRatio));

				if (CanvasHeight == _maxDimension || CanvasHeight == _minDimension)
					CanvasWidth = (int)(CanvasHeight * AspectRatio);

				_updatingDimension = false;
			}
		}

		private int ValidateDimension(int dimensionValue)
		{
			return dimensionValue.Clamp(_minDimension, _maxDimension);
		}

		/// <summary>
		/// Sends to the model first, then writes both fields under the guard, so the setters
		/// neither re-apply the ratio nor send a second time.
		/// </summary>
		private void ChangeDimensions(int width, int height)
		{
			if (_updatingDimension)
				return;

			SendDimensionsToModel(width, height);

			_updatingDimension = true;
			CanvasWidth = width;
			CanvasHeight = height;
			_updatingDimension = false;
		}

		public abstract void SendDimensionsToModel(int width, int height);
		public abstract void ChangeColor(int R, int G, int B);
		/// <summary>
		/// Returns whether media bounds were found; the width and height are used only when it
		/// returns true.
		/// </summary>
		public abstract bool GetCanvasMediaBounds(ref int width, ref int height);

		/// <summary>
		/// Seeds the colour without calling ChangeColor or raising a change notification.
		/// </summary>
		protected void InitializeBackgroundColor(in Color color)
		{
			_backgroundColor = color;
		}

		/// <summary>
		/// Writes the fields directly, so nothing is sent to the model, no ratio is applied and no
		/// change is raised.
		/// </summary>
		protected void InitializeCanvasDimensions(CanvasDimensionOption option, int width, int height)
		{
			_canvasDimensionChoice = option;
			_canvasWidth = width;
			_canvasHeight = height;
		}
	}
}
