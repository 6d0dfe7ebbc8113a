namespace ObsaDex.Luma
{
	/// <summary>
	/// Implicit values: StretchToFit 0, Crop 1, LetterBox 2. Reordering members changes them.
	/// </summary>
	public enum ResizeOption
	{
		/// Stretchs captured video to fit requested size exactly.
		StretchToFit,

		/// <summary>
		/// Resize so video occupies the entire output frame.  Some video may be cropped to fit.  Video is centered.  Black borders may be added on top/bottom or left/right to maintin Minimum Padding setting.
		/// </summary>
		Crop,

		/// <summary>
		/// Resize so video fits into the entire output frame.  Some black space may be added to top/bottom or left/right.  Video is centered.
		/// </summary>
		LetterBox
	}
}
