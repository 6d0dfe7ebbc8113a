/*
 * Keyframe view model for visual animations: it passes AnimationType.Visual to the base class and
 * sends the interpolation type chosen through a bound command to KeyframeModifier. It also exposes
 * one boolean per InterpolaterType for radio-style bindings. Those flags read
 * _CurrentInterpolater, and bindings see them change only when UpdateInterpolaterProperties raises
 * their notifications.
 */
using InteropDependencies.Animations;
using Prism.Commands;
using System.Windows.Input;
using WPFCommonFiles;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.ProjectEditRate;
using WPFTimeline.Interfaces;
using WPFTimeline.ViewModel.MediaViewModel;

namespace WPFTimeline.ViewModel.KeyframeViewModel
{
	public class VisualAnimationViewModel : DurationKeyframeViewModel
	{
		bool _ActiveAnimation;
		bool _EditAllAnimations;
		private ICommand _SetInterpolerCommand;
		private InterpolaterType _CurrentInterpolater;

		public VisualAnimationViewModel(IKeyframeModifier keyframeModifier,
			IKeyframeHost keyframeHost,
			IMediaProvider mediaProvider,
			IMediaTimeCalculationService mediaTimeCalculationService,
			IPixelsPerFrameProvider pixelsPerFrameProvider,
			ITimelineCommandProvider timelineCommandProvider,
			IProjectRatesProvider projectRatesProvider,
			IPropertiesPanelVisualState propertiesPanelVisualState)
			: base(AnimationType.Visual,
				  keyframeModifier,
				  keyframeHost,
			  mediaProvider,
			  mediaTimeCalculationService,
			  pixelsPerFrameProvider,
			  timelineCommandProvider,
			  projectRatesProvider, 
			  propertiesPanelVisualState)
		{
			// The fields already hold false, so SetProperty raises no notification here.
			ActiveAnimation = false;
			EditAllAnimations = false;
			// Announces all five flags once, so bindings read the starting value of
			// _CurrentInterpolater.
			UpdateInterpolaterProperties();
		}

		public bool ActiveAnimation
		{
			get => _ActiveAnimation;
			set => SetProperty(ref _ActiveAnimation, value);
		}

		public bool EditAllAnimations
		{
			get => _EditAllAnimations;
			set => SetProperty(ref _EditAllAnimations, value);
		}

		/// <summary>
		/// The property names are string literals, so renaming any IsInterpolater* property means
		/// editing them here too.
		/// </summary>
		public void UpdateInterpolaterProperties()
		{
			RaisePropertyChanged("IsInterpolaterAuto");
			RaisePropertyChanged("IsInterpolaterEaseInEaseOut");
			RaisePropertyChanged("IsInterpolaterLinear");
			RaisePropertyChanged("IsInterpolaterBounce");
			RaisePropertyChanged("IsInterpolaterSpring");
		}

		/// <summary>
		/// Only forwards the chosen type to KeyframeModifier and leaves CurrentInterpolater and the
		/// flags as they are. A null parameter trips the assert in debug builds and is skipped in
		/// release builds.
		/// </summary>
		private void SetInterpolater(InterpolaterType? type)
		{
			System.Diagnostics.Debug.Assert(type != null);
			if(type != null)
			{
				KeyframeModifier.SetInterpolater(type.Value);
			}
		}

		/// <summary>
		/// Created on first read and cached in _SetInterpolerCommand. The CanExecute delegate
		/// accepts any parameter, so a null parameter still reaches SetInterpolater.
		/// </summary>
		public ICommand SetInterpolaterCommand => _SetInterpolerCommand ??=
										new DelegateCommand<InterpolaterType?>(SetInterpolater,
										(t) =>
										{
											return true;
										});

		public bool IsInterpolaterAuto
		{
			get
			{
				return _CurrentInterpolater == InterpolaterType.Auto;
			}
		}

		public bool IsInterpolaterEaseInEaseOut
		{
			get
			{
				return _CurrentInterpolater == InterpolaterType.EaseInEaseOut;
			}
		}

		public bool IsInterpolaterLinear
		{
			get
			{
				return _CurrentInterpolater == InterpolaterType.Linear;
			}
		}

		public bool IsInterpolaterBounce
		{
			get
			{
				return _CurrentInterpolater == InterpolaterType.Bounce;
			}
		}

		public bool IsInterpolaterSpring
		{
			get
			{
				return _CurrentInterpolater == InterpolaterType.Spring;
			}
		}

		/// <summary>
		/// Storing a different value raises no notification, so bound IsInterpolater* flags change
		/// only after UpdateInterpolaterProperties runs.
		/// </summary>
		public InterpolaterType CurrentInterpolater
		{
			get => _CurrentInterpolater;
			set
			{
				if(_CurrentInterpolater == value)
				{
					return;
				}

				_CurrentInterpolater = value;
			}
		}
	}
}
