namespace WPFCommonFiles.DataTypes
{
	/// <summary>
	/// This enum defines the different possible effect types.
	/// </summary>
	public enum EffectCategory
	{
		/// <summary>
		/// Visual is zero, so an unset category reads as Visual, not Unknown.
		/// </summary>
		Visual,
		Cursor,
		Audio,
		AudioKeyframe,
		HotSpot,
		ClipSpeed,
		UnsupportedVisual,
		UnsupportedAudio,
		BehaviorCat,
		Unknown
	}
}
