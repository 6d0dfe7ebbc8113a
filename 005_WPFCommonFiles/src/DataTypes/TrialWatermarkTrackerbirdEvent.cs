namespace WPFCommonFiles.DataTypes {
	///<summary>
	/// Trackerbird event IDs for trial watermark dialog
	///</summary>
	public enum TrialWatermarkTrackerbirdEvent {
		/// <summary> Trial Watermark ID - number of times dlg opened </summary>
		DlgOpenCount = 0,
		/// <summary> Trial Watermark ID - dlg opened in online mode </summary>
		DlgOpenOnline = 1,
		/// <summary> Trial Watermark ID - dlg opened in offline mode </summary>
		DlgOpenOffline = 2,
		/// <summary> Trial Watermark ID - dlg exited via Cancel button </summary>
		DlgExitCancel = 3,
		/// <summary> Trial Watermark ID - dlg exited via Upgrade button </summary>
		DlgExitWithWmark = 4,
		/// <summary> Trial Watermark ID - dlg exited via Continue </summary>
		DlgExitWithoutWmark = 5,
		/// <summary> Trial Watermark ID - count project productions </summary>
		ProduceCount = 6,
		/// <summary> Trial Watermark ID - production with watermark </summary>
		ProduceWithWatermark = 7,
		/// <summary> Trial Watermark ID - production without watermark </summary>
		ProduceWithoutWatermark = 8,
	}
}
