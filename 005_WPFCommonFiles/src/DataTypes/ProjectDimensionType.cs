namespace WPFCommonFiles.DataTypes
{
	/// <summary>
	/// The kinds of canvas dimension a project, the canvas preferences and the editing dimensions
	/// dialog offer; the native config keeps the default one as DefaultCanvasEnum.
	/// </summary>
	public enum ProjectDimensionType
	{
		NotSet,
		Empty,
		Custom,
		CustomSize,
		Manual,
		FitToVisible,
		MediaDimensions,
		OriginalSize,
		OriginalRecording,
		OriginalRecordingSize,
		Predefined,
		Predefine_FourByThree,
		Predefine_Social,
		Hd720p,
		Hd1080p,
		Widescreen,
		LegacySlide,
		YouTube,
		Facebook,
		TwitchTV,
		AUTOMATIC,
		HORIZONTAL,
		SQUARE,
		VERTICAL,
		Project_Dimension_Automatic,
		Project_Dimension_Wide,
		Project_Dimension_SocialMedia,
		Project_Dimension_ObsaDexCapture,
		Project_Dimension_Device
	}
}
