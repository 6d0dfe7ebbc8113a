namespace WPFCommonFiles.DataTypes
{
	/// <summary>
	/// Display type for the button of the reusable item dialog.
	/// </summary>
	public enum ReusableDialogButtonType
	{
		/// <summary>
		/// None is zero, the default for a dialog button with no display type.
		/// </summary>
		None,
		PrimaryButton,
		SecondaryButton,
		ThirdButton,
		/// <summary>
		/// Short names that some dialogs compare against; the same values as the buttons above.
		/// </summary>
		Primary = PrimaryButton,
		Secondary = SecondaryButton
	}
}
