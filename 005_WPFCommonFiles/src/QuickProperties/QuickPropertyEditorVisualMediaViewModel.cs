/*
 * View model for a visual media quick property that shows a small thumbnail of its source file as
 * Logo. The constructor subscribes to the panel's thumbnail event and then requests a thumbnail
 * tagged with a per-instance GUID. The handler ignores results carrying any other tag, so
 * thumbnails meant for other editors sharing the panel never set this Logo. Theme mappings expose
 * the single key/value pair from the logo resources.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Media;
using InteropDependencies.PropertiesPanel;
using InteropDependencies.QuickProperties;
using InteropDependencies.Thumbnail;
using WPFCommonFiles.Theming;
using IPropertiesPanel = WPFCommonFiles.Interfaces.IPropertiesPanel;

namespace WPFCommonFiles.QuickProperties
{
	public class QuickPropertyEditorVisualMediaViewModel : QuickPropertyEditorBaseViewModel
	{
		public QuickPropertyEditorVisualMediaViewModel(IPropertiesPanel propertiesPanel, string name,
			ObservableCollection<QuickPropertyLinkedObject> linkedObjects, QuickPropertyType type, string sourceFilePath,
			QuickPropertyEditorThemeResourcesViewModel logoMappingResources) :
			base(name, linkedObjects, type)
		{
			_propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
			// Subscribing before the request means a thumbnail raised during LoadThumbnailForFile
			// is still received.
			_propertiesPanel.ThumbnailLoaded += _propertiesPanel_ThumbnailLoaded;
			// Null throws, but an empty path is allowed: no thumbnail is requested and Logo stays
			// null.
			SourceFilePath = sourceFilePath ?? throw new ArgumentNullException(nameof(sourceFilePath));
			if (!string.IsNullOrEmpty(SourceFilePath))
			{
				_propertiesPanel.LoadThumbnailForFile(SourceFilePath, _visualPropertyThumbnailRequestSource,
					_thumbnailLength, _thumbnailLength);
			}
			LogoThemeMappingResources = logoMappingResources ?? throw new ArgumentNullException(nameof(logoMappingResources));
		}

		private void _propertiesPanel_ThumbnailLoaded(object sender, ThumbnailLoadedEventArgs e)
		{
			if (e.RequestSource == _visualPropertyThumbnailRequestSource)
			{
				Logo = e.Thumbnail;
			}
		}

		public ImageSource Logo
		{
			get => _logo;
			// SetProperty stores the image and raises change notification, so the bound logo
			// refreshes when the thumbnail arrives.
			set => SetProperty(ref _logo, value);
		}

		public QuickPropertyEditorThemeResourcesViewModel LogoThemeMappingResources { get; }
		/// <summary>
		/// Returns a one-entry dictionary built from the logo resources' current mapping.
		/// </summary>
		public override IReadOnlyDictionary<string, string> GetThemeMappings()
		{
			var mapping = LogoThemeMappingResources.GetThemeMapping();
			return new Dictionary<string, string>() {
				{ mapping.Key, mapping.Value }
			};
		}

		public string SourceFilePath { get; }
		/// <summary>
		/// Used for both width and height, so the request is 22 by 22.
		/// </summary>
		private const int _thumbnailLength = 22;
		private ImageSource _logo;
		private readonly IPropertiesPanel _propertiesPanel;
		/// <summary>
		/// Field initializers run before the constructor body, so the GUID exists before the
		/// thumbnail request uses it.
		/// </summary>
		private readonly string _visualPropertyThumbnailRequestSource = Guid.NewGuid().ToString();
	}
}
