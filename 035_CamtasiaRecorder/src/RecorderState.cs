/*
 * Bindable holder of the recording state, plus a derived in-recording flag.
 */
using Prism.Mvvm;

namespace CamtasiaRecorder
{
	public class RecorderState : BindableBase
	{
		private RecordingState _recordingState;

		public RecordingState RecordingState
		{
			get { return _recordingState; }
			set
			{
				SetProperty(ref _recordingState, value);
				// InRecording has no setter, so bindings on it only refresh through this explicit
				// notification.
				RaisePropertyChanged(nameof(InRecording));
			}
		}

		public bool InRecording => RecordingState != RecordingState.NotRecording;
	}
}
