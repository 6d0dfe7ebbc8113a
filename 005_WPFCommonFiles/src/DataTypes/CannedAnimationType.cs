namespace WPFCommonFiles.DataTypes
{
	/// <summary>
	/// This enum defines the different possible canned animation types.
	/// </summary>
	public enum CannedAnimationType
	{
		/// <summary>
		/// The invalid marker is zero, so a default value reads as invalid rather than as a real
		/// animation.
		/// </summary>
		InvalidCannedAnimationType,
		FullOpacityType,
		NoOpacityType,
		TiltLeftType,
		TiltRightType,
		SmartFocusType,
		ScaleUpType,
		ScaleDownType,
		ScaleToFitType,
		RestoreType,
		CorrelationTrackingType,
		ColorTrackingType,
		ShapeTrackingType,
		FaceTrackingType,
		CustomType,
		UnknownType,
	}
}
