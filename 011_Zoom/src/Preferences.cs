/*
 * Plugin settings with defaults applied at construction; SetDefaults turns the missing-media
 * warning back on and leaves DefaultImportType as it is.
 */
namespace Zoom {
	public class Preferences {
		public Preferences() {
			SetDefaults();
		}

		public void SetDefaults() {
			ShowMissingMediaWarning = true;
		}

		public bool ShowMissingMediaWarning { get; set; }

		public DataTypes.ImportType DefaultImportType { get; set; }
	}
}
