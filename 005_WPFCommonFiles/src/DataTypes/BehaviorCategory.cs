namespace WPFCommonFiles.DataTypes {
	/// <summary>
	/// Behaviors may be categorized, in part, to make finding a specific behavior easier.
	/// </summary>
	public enum BehaviorCategory {
		/// <summary>
		/// Filter value for finding all categories in searches.
		/// </summary>
		All, 
		/// <summary>
		/// Represents the Zone V Text Callout category.
		/// </summary>
		Text,
		/// <summary>
		/// Represents the generic behavior category.
		/// </summary>
		Generic,
		/// <summary>
		/// Represents the user created behaviors category.
		/// </summary>
		User,
		/// <summary>
		/// Represents a category where there are no assignments.
		/// When the category property on a preset behavior is set to this value,
		/// the behavior is ignored when creating the preset menu hierarchy.
		/// </summary>
		None,
		/// <summary>
		/// The behaviors that move or change the media.
		/// </summary>
		Motion,
		/// <summary>
		/// The behaviors that act on the viewer's interaction with the video.
		/// </summary>
		Interactivity
	}
}
