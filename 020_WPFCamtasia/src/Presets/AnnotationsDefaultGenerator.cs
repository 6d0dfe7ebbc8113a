/*
 * Keeps a folder of default callout files in step with two source folders, one for remix callouts
 * and one for non-remix callouts, whose paths are read from the program-info gate on every
 * property access. The check methods compare bare file names between the sources and the
 * destination; GetFilePaths limits the directory listings to .json, .xml and .svg files. The
 * restore methods either rebuild the whole destination from both sources or overwrite only the
 * files listed for one callout category. All file system access goes through the injected
 * directory and file wrappers.
 */
using SystemInterface.IO;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WPFCommonFiles.Annotations;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Presets;
using InteropDependencies.ApplicationInfo;
using NeverTranslateNS;

namespace WPFCamtasia.Presets
{
	public class AnnotationsDefaultGenerator : IAnnotationsDefaultGenerator
	{
		private readonly IDirectory _directory;
		private readonly IFile _file;
		private readonly IProgramInfoGate _programInfo;

		public AnnotationsDefaultGenerator(IDirectory directory, IFile file, IProgramInfoGate programInfo)
		{
			_directory = directory ?? throw new ArgumentNullException(nameof(directory));
			_file = file ?? throw new ArgumentNullException(nameof(file));
			_programInfo = programInfo ?? throw new ArgumentNullException(nameof(programInfo));
		}

		private string DefaultRemixCalloutsSourceDirectory
		{
			get { return _programInfo.GetMediaFolderForRemixCallouts(); }
		}

		private string DefaultNonRemixCalloutsSourceDirectory
		{
			get { return _programInfo.GetMediaFolderForNonRemixCallouts(); }
		}

		private string DefaultAnnotationsDestinationDirectory
		{
			get { return _programInfo.GetFolderForDefaultCallouts(); }
		}

		/// <summary>
		/// Returns true when the destination's annotation names differ from the combined names of
		/// both sources in either direction. For example, sources {a.json, b.svg} and destination
		/// {a.json, c.xml} give missing {b.svg} and extra {c.xml}, so the result is true. Except
		/// works on distinct values with the default case-sensitive string comparison, so a name
		/// found in both sources counts once and "A.json" does not match "a.json".
		/// </summary>
		public bool ShouldRestoreAll()
		{
			var allSourceFileNames = GetFileNamesFromDirectory(DefaultRemixCalloutsSourceDirectory);
			allSourceFileNames.AddRange(GetFileNamesFromDirectory(DefaultNonRemixCalloutsSourceDirectory));
			var allDestinationFileNames = GetFileNamesFromDirectory(DefaultAnnotationsDestinationDirectory);

			var missingFileNames = allSourceFileNames.Except(allDestinationFileNames);
			var extraFileNames = allDestinationFileNames.Except(allSourceFileNames);

			return missingFileNames.Any() || extraFileNames.Any();
		}

		/// <summary>
		/// Full rebuild of the destination; throws DirectoryNotFoundException if either source
		/// folder is absent.
		/// </summary>
		public void GenerateDefault()
		{
			CopyAllDefaultAnnotations();
		}

		/// <summary>
		/// Unlike ShouldRestoreAll, only names missing from the destination count here; extra files
		/// there never make this return true. Any enum value outside the six handled cases throws
		/// ArgumentException.
		/// </summary>
		public bool ShouldRestoreCalloutCategory(CalloutCategory category)
		{
			var annotationsToCheck = new List<AnnotationData>();

			switch (category)
			{
				case CalloutCategory.ShapesWithText:
					annotationsToCheck = AnnotationCollections.ShapesWithText.ToList();
					break;
				case CalloutCategory.ArrowsAndLines:
					annotationsToCheck = AnnotationCollections.ArrowsAndLines.ToList();
					break;
				case CalloutCategory.Shapes:
					annotationsToCheck = AnnotationCollections.Shapes.ToList();
					break;
				case CalloutCategory.SketchMotionCallouts:
					annotationsToCheck = AnnotationCollections.SketchMotionCallouts.ToList();
					break;
				case CalloutCategory.BlurAndHighlight:
					annotationsToCheck = AnnotationCollections.BlurAndHighlightCallouts.ToList();
					break;
				case CalloutCategory.KeystrokeCallouts:
					annotationsToCheck = AnnotationCollections.KeystrokeCallouts.ToList();
					break;
				default:
					throw new ArgumentException(NeverTranslateClass.NeverTranslate("category is invalid"));
			}

			var fileNamesToCheck = GetFileNamesFromAnnotationData(annotationsToCheck);
			return AreFileNamesMissingFromDefaultDirectory(fileNamesToCheck);
		}

		/// <summary>
		/// Each category fixes both its file list and its source folder: the first three cases read
		/// from the remix folder and the last three from the non-remix folder. Each name is joined
		/// onto that folder before copying.
		/// </summary>
		public void GenerateCalloutCategory(CalloutCategory category)
		{
			var annotationsToGenerate = new List<AnnotationData>();
			var sourceDirectoryPath = string.Empty;

			switch (category)
			{
				case CalloutCategory.ShapesWithText:
					annotationsToGenerate = AnnotationCollections.ShapesWithText.ToList();
					sourceDirectoryPath = DefaultRemixCalloutsSourceDirectory;
					break;
				case CalloutCategory.ArrowsAndLines:
					annotationsToGenerate = AnnotationCollections.ArrowsAndLines.ToList();
					sourceDirectoryPath = DefaultRemixCalloutsSourceDirectory;
					break;
				case CalloutCategory.Shapes:
					annotationsToGenerate = AnnotationCollections.Shapes.ToList();
					sourceDirectoryPath = DefaultRemixCalloutsSourceDirectory;
					break;
				case CalloutCategory.SketchMotionCallouts:
					annotationsToGenerate = AnnotationCollections.SketchMotionCallouts.ToList();
					sourceDirectoryPath = DefaultNonRemixCalloutsSourceDirectory;
					break;
				case CalloutCategory.BlurAndHighlight:
					annotationsToGenerate = AnnotationCollections.BlurAndHighlightCallouts.ToList();
					sourceDirectoryPath = DefaultNonRemixCalloutsSourceDirectory;
					break;
				case CalloutCategory.KeystrokeCallouts:
					annotationsToGenerate = AnnotationCollections.KeystrokeCallouts.ToList();
					sourceDirectoryPath = DefaultNonRemixCalloutsSourceDirectory;
					break;
				default:
					throw new ArgumentException(NeverTranslateClass.NeverTranslate("category is invalid"));
			}

			var fileNamesToGenerate = GetFileNamesFromAnnotationData(annotationsToGenerate);
			CopySpecificAnnotations(fileNamesToGenerate.ConvertAll(fileName => Path.Combine(sourceDirectoryPath, fileName)));
		}

		/// <summary>
		/// Overwrite is passed as true, so an existing destination file of the same name is
		/// replaced. These names come from the annotation collections and are not filtered by
		/// extension.
		/// </summary>
		private void CopySpecificAnnotations(List<string> sourcePaths)
		{
			foreach (var sourceFilePath in sourcePaths)
			{
				var destinationFilePath = Path.Combine(DefaultAnnotationsDestinationDirectory, Path.GetFileName(sourceFilePath));
				_file.Copy(sourceFilePath, destinationFilePath, true);
			}
		}

		/// <summary>
		/// Both sources are checked before anything is deleted, so a missing source leaves the
		/// destination as it was. A destination holding any file is deleted recursively, then
		/// re-created and filled from the remix folder and then from the non-remix folder.
		/// </summary>
		private void CopyAllDefaultAnnotations()
		{
			if (!_directory.Exists(DefaultRemixCalloutsSourceDirectory))
				throw new DirectoryNotFoundException(NeverTranslateClass.NeverTranslate("DefaultRemixCalloutsSourceDirectory does not exist or could not be found"));

			if (!_directory.Exists(DefaultNonRemixCalloutsSourceDirectory))
				throw new DirectoryNotFoundException(NeverTranslateClass.NeverTranslate("DefaultNonRemixCalloutsSourceDirectory does not exist or could not be found"));

			if (IsDirectoryNotEmpty(DefaultAnnotationsDestinationDirectory))
				_directory.Delete(DefaultAnnotationsDestinationDirectory, true);

			_directory.CreateDirectory(DefaultAnnotationsDestinationDirectory);
			CopyAllFiles(DefaultRemixCalloutsSourceDirectory, DefaultAnnotationsDestinationDirectory);
			CopyAllFiles(DefaultNonRemixCalloutsSourceDirectory, DefaultAnnotationsDestinationDirectory);
		}

		/// <summary>
		/// A missing directory counts as empty, so the delete step is skipped for it.
		/// </summary>
		private bool IsDirectoryNotEmpty(string directoryPath)
		{
			return _directory.Exists(directoryPath) && _directory.GetFiles(directoryPath).Any();
		}

		/// <summary>
		/// No overwrite flag is passed, which relies on CopyAllDefaultAnnotations having cleared
		/// the destination first.
		/// </summary>
		private void CopyAllFiles(string source, string destination)
		{
			foreach (var item in GetFilePaths(source))
			{
				_file.Copy(item, Path.Combine(destination, Path.GetFileName(item)));
			}
		}

		/// <summary>
		/// The extension is upper-cased before the match, so "Arrow.Svg" gives ".SVG" and passes,
		/// while "notes.txt" (".TXT") and a file with no extension ("") are rejected.
		/// </summary>
		private bool IsAnnotationFileExtension(string file)
		{
			return (new[] { NeverTranslateClass.NeverTranslate(".JSON"), NeverTranslateClass.NeverTranslate(".XML"), NeverTranslateClass.NeverTranslate(".SVG") }).Contains(Path.GetExtension(file).ToUpper());
		}

		private List<string> GetFilePaths(string directoryPath)
		{
			return _directory.GetFiles(directoryPath).Where(file => IsAnnotationFileExtension(file)).ToList();
		}

		/// <summary>
		/// Strips the paths so listings from different folders can be compared by name alone.
		/// </summary>
		private List<string> GetFileNamesFromDirectory(string directoryPath)
		{
			return GetFilePaths(directoryPath).ConvertAll(filePath => Path.GetFileName(filePath)).ToList();
		}

		private List<string> GetFileNamesFromAnnotationData(IEnumerable<AnnotationData> data)
		{
			return data.ToList().ConvertAll(item => item.FileName);
		}

		/// <summary>
		/// Duplicates in expectedFileNames are collapsed by Except, and extra files in the
		/// directory are ignored.
		/// </summary>
		private bool AreFileNamesMissingFromDefaultDirectory(List<string> expectedFileNames)
		{
			var fileNamesFromDirectory = GetFileNamesFromDirectory(DefaultAnnotationsDestinationDirectory);
			var filesMissingFromDirectory = expectedFileNames.Except(fileNamesFromDirectory);

			return filesMissingFromDirectory.Any();
		}
	}
}
