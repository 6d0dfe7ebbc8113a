namespace IdentityIntegration.UI
{
	/// <summary>
	/// The product names that the sign-in and licence texts are formatted with.
	/// </summary>
	public static class Constants
	{
		public const string Product_Name_Base = EditionConstantsCS.ProductNames.InternalProductName;
		public const string Product_Name = Product_Name_Base;
		public const string Company_Name = EditionConstantsCS.VersionConstants.CompanyName;
	}
}
