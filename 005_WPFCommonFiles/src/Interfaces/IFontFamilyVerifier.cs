namespace WPFCommonFiles.Interfaces {
	/// <summary>
	/// This interface defines a method that scans the current computer for
	/// a specific font family.
	/// </summary>
	public interface IFontFamilyVerifier {
		/// <summary>
		/// This method scans all of the locally installed font families and
		/// determines if the font name passed in is a valid font family on the
		/// user's local machine.
		/// </summary>
		/// <param name="fontName">The name of the font family to be tested.</param>
		/// <returns>True if the font family is available.</returns>
		/// <remarks>
		/// This may lead to false negatives if end-users do not have administrative
		/// priviledges on their local machines.
		/// </remarks>
		bool IsValidFontFamily(string fontName);
	}
}
