namespace WPFPropertiesPanel.ViewModel.Annotations
{
	using WPFCommonFiles.DataTypes;

	/// <summary>
	/// Pairs a fill style with its display text for a combo box entry.
	/// </summary>
	public class RemixCalloutStyleComboBoxItem
	{
		/// <summary>
		/// Enum value for the style.
		/// </summary>
		public RemixCalloutFillStyle Style { get; set; }
		
		/// <summary>
		/// String value for display in combo box.
		/// </summary>
		public string DisplayString { get; set; }
	}
}
