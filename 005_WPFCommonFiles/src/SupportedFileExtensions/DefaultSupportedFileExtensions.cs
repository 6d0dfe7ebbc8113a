/*
 * Holds extension strings for file filters and checks, mostly as comma-separated wildcard lists,
 * with single dotted extensions kept separately. Being public consts, the values are compiled into
 * callers, so a change takes effect only once dependent assemblies are rebuilt.
 */
namespace WPFCommonFiles.SupportedFileExtensions {
	public static class DefaultSupportedFileExtensions {
        public const string Images = "*.bmp,*.gif,*.jpg,*.jpeg,*.png,*.pdf";
		public const string Audio = "*.wav,*.mp3,*.wma,*.m4a";
		/// <summary>
		/// Unlike VideoOnTimeline, this list also contains *.swf, which VideoWithConversion holds
		/// on its own.
		/// </summary>
		public const string Video = "*.camrec,*.trec,*.avi,*.mp4,*.mpg,*.mpeg,*.mts,*.m2ts,*.wmv,*.mov,*.swf";
		public const string Presentations = "*.ppt,*.pptx";

		/// <summary>
		/// The bare dotted form, for comparing with a file's extension; DeviceFrame is the wildcard
		/// form.
		/// </summary>
		public const string DeviceFrameExtension = ".tscdf";

		public const string DeviceFrame = "*.tscdf";

		/// <summary>
		/// Currently identical to Images.
		/// </summary>
		public const string ImagesOnTimeline = "*.bmp,*.gif,*.jpg,*.jpeg,*.png,*.pdf";

		public const string AudioOnTimeline = "*.wav,*.mp3,*.wma,*.m4a";

		public const string VideoOnTimeline =
			"*.camrec,*.trec,*.avi,*.mp4,*.mpg,*.mpeg,*.mts,*.m2ts,*.wmv,*.mov";

		private const string VideoWithConversion = "*.swf";

		public const string TscProjExtension = ".tscproj";
		public const string TscProjExtensionFilter = "*.tscproj";

		public const string CamProjExtension = ".camproj";
		public const string CamProjExtensionFilter = "*.camproj";

		public const string ProjectTemplateExtension = ".camtemplate";

		/// <summary>
		/// Joined with a comma, so the result is "*.tscproj,*.camproj".
		/// </summary>
		public const string Project = TscProjExtensionFilter + "," + CamProjExtensionFilter;

		/// <summary>
		/// TemplateExtension and ProjectTemplate both hold the wildcard form of
		/// ProjectTemplateExtension.
		/// </summary>
		public const string TemplateExtension = "*.camtemplate";

		/// <summary>
		/// A theme file extension.
		/// </summary>
		public const string TemplateFileExtension = ".tsctemplate";

		public const string ProjectTemplate = "*.camtemplate";

		public const string ZipFileExtension = ".zip";
		public const string ZipFileFilter = "*.zip";

		public const string SmiExtension = ".smi";
		public const string SmiExtensionFilter = "*.smi";

		public const string SamiExtension = ".sami";
		public const string SamiExtensionFilter = "*.sami";

        /// <summary>
        /// Joined with a semicolon, not a comma, giving "*.smi;*.sami".
        /// </summary>
        public const string AllSamiFiletypesExtensionFilter = SmiExtensionFilter + ";" + SamiExtensionFilter;

		public const string SrtExtension = ".srt";
		public const string SrtExtensionFilter = "*.srt";

		public const string PackageFileExtension = ".campackage";
		public const string PackageFileExtensionFilter = "*.campackage";
	}
}
