/*
 * Hosts the main recorder window. It takes its view models and helpers through the constructor,
 * binds the four option panels, and then mostly reacts to events published through the Prism event
 * aggregator. Those events show, hide, restore or close this window, and show or hide the region
 * selection window. A region custom selection minimizes this window and hides the selector, and
 * ending it reverses both. The selector is made an owned window once this window has loaded.
 */
using System;
using System.Windows;
using CamtasiaRecorder.Camera;
using CamtasiaRecorder.Events;
using CamtasiaRecorder.Microphone;
using CamtasiaRecorder.Screen;
using CamtasiaRecorder.SystemAudio;
using Prism.Events;

namespace CamtasiaRecorder
{
	public partial class RecorderWindow : Window
	{
		private readonly RecorderWindowLogic _logic;
		private readonly Window _regionSelectionWindow;
		private readonly IEventAggregator _eventAggregator;

		public RecorderWindow(
			RecorderWindowViewModel vm,
			RecorderWindowLogic logic,
			RegionSelectionWindow regionSelectionWindow,
			IEventAggregator eventAggregator,
			ScreenViewModel screenViewModel,
			CameraViewModel cameraViewModel,
			MicrophoneViewModel microphoneViewModel,
			SystemAudioViewModel systemAudioViewModel
		)
		{
			_regionSelectionWindow = regionSelectionWindow ?? throw new ArgumentNullException(nameof(regionSelectionWindow));
			_logic = logic ?? throw new ArgumentNullException(nameof(logic));
			_eventAggregator = eventAggregator ?? throw new ArgumentNullException(nameof(eventAggregator));
			DataContext = vm ?? throw new ArgumentNullException(nameof(vm));

			Loaded += OnLoaded;

			InitializeComponent();

			// The option panels show the view models the start initializes.
			ScreenOptions.DataContext = screenViewModel;
			CameraOptions.DataContext = cameraViewModel;
			MicrophoneOptions.DataContext = microphoneViewModel;
			SystemAudioOptions.DataContext = systemAudioViewModel;

			_eventAggregator.GetEvent<RegionCustomSelectionToggleEvent>().Subscribe(OnRegionCustomSelectionToggle);
			_eventAggregator.GetEvent<ShowRecorderWindowEvent>().Subscribe(ShowRecorderWindow);
			_eventAggregator.GetEvent<CloseRecorderEvent>().Subscribe(OnCloseRecorder);
			_eventAggregator.GetEvent<ShowRecorderFromCommandLineEvent>().Subscribe(OnShowRecorderFromCommandLine);
			_eventAggregator.GetEvent<HideRecorderWindowEvent>().Subscribe(HideRecorderWindow);
			_eventAggregator.GetEvent<HideRegionSelectorEvent>().Subscribe(_regionSelectionWindow.Hide);
			_eventAggregator.GetEvent<ShowRegionSelectorEvent>().Subscribe(_regionSelectionWindow.Show);
		}

		private void OnCloseRecorder()
		{
			Close();
		}

		private void OnShowRecorderFromCommandLine()
		{
			// DataContext was set to the injected view model in the constructor.
			var viewModel = DataContext as RecorderWindowViewModel;

			// Restores only a minimized window, and only when nothing is recording; for example, a
			// window minimized during a recording stays minimized.
			if (_logic.ShouldRestoreWindow(WindowState, viewModel.RecorderState.InRecording))
			{
				WindowState = WindowState.Normal;
			}
		}

		private void ShowRecorderWindow()
		{
			Visibility = Visibility.Visible;
		}

		private void HideRecorderWindow()
		{
			Visibility = Visibility.Collapsed;
		}

		private void OnRegionCustomSelectionToggle(bool isInRegionCustomSelection)
		{
			if (isInRegionCustomSelection)
			{
				// Animation is disabled before the minimize and re-enabled only after the restore
				// below, so both state changes run with it off.
				WindowExtensions.SetIsAnimationEnabled(this, false);
				WindowState = WindowState.Minimized;
				_regionSelectionWindow.Hide();
			}
			else
			{
				WindowState = WindowState.Normal;
				WindowExtensions.SetIsAnimationEnabled(this, true);
				_regionSelectionWindow.Show();
			}
		}

		private void OnLoaded(object sender, RoutedEventArgs e)
		{
			// Owner is set here because WPF rejects an owner window that has not been shown yet.
			// An owned window stays above its owner and closes with it.
			_regionSelectionWindow.Owner = this;
		}
	}
}
