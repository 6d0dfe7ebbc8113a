using WPFCommonFiles.DataTypes;

namespace WPFCommonFiles.Interfaces {
	/// <summary>
	/// This class exists to wrap TSTracker and its dependencies in an object that can be
	/// mocked for testing pourposes as TrackerBird calls are all over Camtasia and it makes
	/// unit testing close to impossible.
	/// 
	/// Since PrefsDlgViewModel instantiates TrackerBird directly it needs to be seperated out.
	/// </summary>
	public interface ITrackerbirdGate {
		/// <summary>
		/// Sends a tracking event with no value.
		/// </summary>
		void SignalTrackerbirdEvent(TrackerbirdEventTypes tbevent);

		/// <summary>
		/// Sends a tracking event together with a numeric value, such as a count.
		/// </summary>
		void SignalTrackerbirdEventWithValue(TrackerbirdEventTypes tbevent, double value);
	}
}
