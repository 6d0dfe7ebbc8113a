/*
 * Builds the list of device frames from the .mp4 files in one folder. Files are listed through the
 * injected directory abstraction, and each file's metadata is cached through the properties panel;
 * only files whose caching succeeds become entries. The display name comes from the properties
 * panel, using a metadata prefix chosen by the current UI culture. Cultures outside the three
 * mapped ones yield an empty name.
 */
using WPFCommonFiles.Interfaces;

namespace WPFCommonFiles.DeviceFrames {
	using System;
	using SystemInterface.IO;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.IO;
	using System.Linq;
	using System.Threading;
	using NeverTranslate = NeverTranslateNS.NeverTranslateClass;

	public class DeviceFramePopulator : IDeviceFramePopulator {
		private readonly IDirectory _directory;
		private readonly IPropertiesPanel _propertiesGate;

		private const string englishCulturePrefix = "en-US";
		private const string germanCulturePrefix = "de-DE";
		private const string japaneseCulturePrefix = "ja-JP";
		private const string englishMetadataPrefix = "ENU:";
		private const string germanMetadataPrefix = "DEU:";
		private const string japaneseMetadataPrefix = "JPN:";
		private const string mp4FileExtension = "*.mp4";

		/// <summary>
		/// Maps exact UI culture names to metadata prefixes; the key must match in full, so de-AT
		/// finds nothing and its names come back empty.
		/// </summary>
		private Dictionary<string, string> _culturePrefixToMetadataPrefixDictionary = new Dictionary<string, string> {
			{ englishCulturePrefix, englishMetadataPrefix },
			{ germanCulturePrefix, germanMetadataPrefix },
			{ japaneseCulturePrefix, japaneseMetadataPrefix },
		};

		public DeviceFramePopulator(IDirectory directory, IPropertiesPanel propertiesGate) { 
			_directory = directory;
			_propertiesGate = propertiesGate;

			// Either dependency being null aborts construction with ArgumentNullException.
			if (_directory == null || propertiesGate == null) {
				throw new ArgumentNullException();
			}
		}

		public ObservableCollection<DeviceFrame> Populate(string deviceFrameDirectory) {
			if (string.IsNullOrEmpty(deviceFrameDirectory)) {
				throw new ArgumentException(NeverTranslate.NeverTranslate("Folder name or folder itself should never be empty"));
			}
			var deviceFrames = new ObservableCollection<DeviceFrame>();
			// Get all .mp4's
			var mp4s = GetFilesFromExtension(deviceFrameDirectory, mp4FileExtension);
			// Caching runs before the name lookup for the same file; when it returns false, no
			// entry is created for that file.
			foreach (var mp4 in mp4s) {
				if (!_propertiesGate.CacheDeviceFrameMetaDataForFile(mp4, Path.Combine(deviceFrameDirectory, mp4))) {
					continue;
				}
				var fullPathToDeviceFrame = Path.Combine(deviceFrameDirectory, mp4);
				var name = GetDeviceFrameNameForCurrentCulture(fullPathToDeviceFrame);
				var deviceFrame = new DeviceFrame {
					Name = name,
					Source = mp4
				};
				deviceFrames.Add(deviceFrame);
			}
			return deviceFrames;
		}

		private List<String> GetFilesFromExtension(String folderName, String searchPattern) {
			// GetFiles yields paths, and Path.GetFileName trims each one to its name, so
			// Frames\Phone.mp4 becomes Phone.mp4, which Populate later recombines with the folder.
			return _directory.GetFiles(folderName, searchPattern).Select(Path.GetFileName).ToList();
		}

		/// <param name="deviceFramePathOnDisk">The full path to the device frame to be used to get its name.</param>
		private string GetDeviceFrameNameForCurrentCulture(string deviceFramePathOnDisk) {
			// Uses the UI culture name, such as en-US, not the formatting culture.
			var currentCultureKey = System.Threading.Thread.CurrentThread.CurrentUICulture.Name;
			//we are only supporting a set of devices frames localized in the following languages: en-US, de-DE, ja-JP
			string currentCultureMetaDataPrefix;
			// On a miss TryGetValue sets the prefix to null, which the next check turns into an
			// empty name; Populate still lists the frame.
			_culturePrefixToMetadataPrefixDictionary.TryGetValue(currentCultureKey, out currentCultureMetaDataPrefix);
			if (string.IsNullOrEmpty(currentCultureMetaDataPrefix)) {
				return string.Empty;
			}
			//Good candidate(deviceframe), and one that will become active, should have Name Metadata.
			var deviceframeName = _propertiesGate.GetDeviceFrameDisplayName(currentCultureMetaDataPrefix, deviceFramePathOnDisk);
			return (deviceframeName);
		}
	}
}
