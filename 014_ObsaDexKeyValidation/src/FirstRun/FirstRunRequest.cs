/*
 * Immutable fields posted on first run; FirstRunNotifier requires all three to be non-blank before
 * sending.
 */
namespace ObsaDex.KeyValidation.FirstRun {
	public class FirstRunRequest {
		public string UniqueIdentifier { get; private set; }

		public string ProductName { get; private set; }

		public string ProductVersion { get; private set; }

		public FirstRunRequest(string uniqueIdentifier, string productName, string productVersion) {
			this.UniqueIdentifier = uniqueIdentifier;
			this.ProductName = productName;
			this.ProductVersion = productVersion;
		}
	}
}
