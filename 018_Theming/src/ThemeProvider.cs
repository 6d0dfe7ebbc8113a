/*
 * Keeps an in-memory map from each theme to the file record holding its serialized text, and
 * mirrors adds, removals and updates into the data repository. LoadThemesFromRepository replaces
 * the whole map with what the reader finds in the path provider's directory, so other calls see no
 * themes until it runs. Each change to the map raises ThemeListUpdated. UpdateTheme and
 * UpdateAllChangedThemes also pass the ids of the changed themes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Theming.DataRepository;
using Theming.Model;
using Theming.Model.JsonConversion;

namespace Theming
{	
	public class ThemeProvider : IThemeProvider
	{
		public event EventHandler<ThemeListUpdatedEventArgs> ThemeListUpdated;
		private readonly IDataRepository _dataRepository;
		private readonly IThemeSerializer _themeSerializer;
		private readonly IThemeReader _themeReader;
		private readonly IThemePathProvider _themePathProvider;
		/// <summary>
		/// Keys use ITheme's own equality, while UpdateTheme looks themes up by Id instead.
		/// </summary>
		private Dictionary<ITheme, ThemeFileInfo> _themeToFileInfoDictionary = new Dictionary<ITheme, ThemeFileInfo>();

		public ThemeProvider(IDataRepository dataRepository, IThemeSerializer themeSerializer, IThemeReader themeReader, IThemePathProvider themePathProvider)
		{
			_dataRepository	= dataRepository	?? throw new ArgumentNullException(nameof(dataRepository));
			_themeSerializer = themeSerializer	?? throw new ArgumentNullException(nameof(themeSerializer));
			_themeReader = themeReader			?? throw new ArgumentNullException(nameof(themeReader));
			_themePathProvider = themePathProvider ?? throw new ArgumentNullException(nameof(themePathProvider));
		}

		public IEnumerable<ITheme> GetAll()
		{
			// Copied to a list, so the lazily sorted result does not enumerate the live dictionary
			// keys.
			var themes = _themeToFileInfoDictionary.Keys.ToList();
			return themes.OrderBy(t => t.Name);
		}

		public void AddTheme(ITheme theme)
		{
			if (theme == null)
				throw new ArgumentNullException(nameof(theme));

			var info = CreateFileInfoFromTheme(theme);
			// Add throws for a theme already present, before anything reaches the repository.
			_themeToFileInfoDictionary.Add(theme, info);
			_dataRepository.AddNewFile(info);
			ThemeListUpdated?.Invoke(this, new ThemeListUpdatedEventArgs());
		}

		public void RemoveTheme(ITheme theme)
		{
			if (theme == null)
				throw new ArgumentNullException(nameof(theme));

			// Read before Remove because the record is gone once the key is removed; an absent
			// theme changes nothing and raises no event.
			_themeToFileInfoDictionary.TryGetValue(theme, out var fileInfo);
			if (_themeToFileInfoDictionary.Remove(theme))
			{
				_dataRepository.RemoveFile(fileInfo);
				ThemeListUpdated?.Invoke(this, new ThemeListUpdatedEventArgs());
			}
		}

		public void UpdateTheme(ITheme theme)
		{
			if (theme == null)
				throw new ArgumentNullException(nameof(theme));

			var info = CreateFileInfoFromTheme(theme);
			// Matched by Id, then removed first so the new instance becomes the key; an unknown Id
			// is ignored.
			var oldTheme = _themeToFileInfoDictionary.Keys.FirstOrDefault(t => t.Id == theme.Id);

			if(oldTheme != null)
			{
				_themeToFileInfoDictionary.Remove(oldTheme);
				_themeToFileInfoDictionary[theme] = info;
				_dataRepository.UpdateFile(info);
				var eventArgs = new ThemeListUpdatedEventArgs(new List<Guid>(){ theme.Id });
				ThemeListUpdated?.Invoke(this, eventArgs);
			}
		}

		public void LoadThemesFromRepository()
		{
			// Replaces the map outright, dropping themes added earlier without touching their
			// files.
			_themeToFileInfoDictionary = _themeReader.GetThemesInDirectory(_themePathProvider.FilePath);
			ThemeListUpdated?.Invoke(this, new ThemeListUpdatedEventArgs());
		}

		public void UpdateAllChangedThemes()
		{
			// Holds only records whose stored text differed; their new text is already written
			// into them.
			var changedThemeInfos = UpdateThemeFileInfoJson();
			foreach (var themeInfo in changedThemeInfos)
			{
				_dataRepository.UpdateFile(themeInfo);
			}

			if (changedThemeInfos.Any())
			{
				// The changed records are the same objects held as map values, so this picks out
				// their themes.
				var updatedThemes = _themeToFileInfoDictionary.Where(ttfn => changedThemeInfos.Contains(ttfn.Value));
				var eventArgs = new ThemeListUpdatedEventArgs(updatedThemes.Select(pair => pair.Key.Id));
				ThemeListUpdated?.Invoke(this, eventArgs);
			}
		}

		/// <summary>
		/// Works on a caller-supplied map, writes only records whose text changed, and raises no
		/// event.
		/// </summary>
		public void UpdateThemes(Dictionary<ITheme, ThemeFileInfo> themeToFileInfoDictionary)
		{
			foreach (var keyValuePair in themeToFileInfoDictionary)
			{
				var updatedFileContents = _themeSerializer.SerializeTheme(keyValuePair.Key);
				if (!String.Equals(keyValuePair.Value.FileContents, updatedFileContents))
				{
					keyValuePair.Value.FileContents = updatedFileContents;
					_dataRepository.UpdateFile(keyValuePair.Value);
				}
			}
		}

		private IEnumerable<ThemeFileInfo> UpdateThemeFileInfoJson()
		{
			var changedThemeInfos = new List<ThemeFileInfo>();
			foreach (var theme in _themeToFileInfoDictionary.Keys)
			{
				_themeToFileInfoDictionary.TryGetValue(theme, out var themeInfo);
				var updatedFileContents = _themeSerializer.SerializeTheme(theme);
				// Ordinal comparison; a theme serializing to exactly its stored text is skipped
				// and never rewritten.
				if (!String.Equals(themeInfo.FileContents, updatedFileContents))
				{
					themeInfo.FileContents = updatedFileContents;
					changedThemeInfos.Add(themeInfo);
				}
				
			}
			return changedThemeInfos;
		}

		private ThemeFileInfo CreateFileInfoFromTheme(ITheme theme)
		{
			// The file name is the theme Id as a Guid string, so one theme always maps to one
			// file.
			return new ThemeFileInfo
			{
				FileContents = _themeSerializer.SerializeTheme(theme),
				FileName = theme.Id.ToString()
			};
		}
	}
}
