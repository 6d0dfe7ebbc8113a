/*
 * Builds the AccessoryViewModel entries that ShareManager lists as share destinations, with one
 * method per destination kind. Each built-in entry gets a localized resource title, the _24 and
 * _16 image resources as pack URIs, and the AccessoryType that ShareManager later switches on.
 * Plugin entries instead take the plugin's own name as title and point both icons at a file under
 * the installed-plugins folder. That folder lookup is the only use of the injected program-info
 * gate. Callers must set PluginId on plugin entries themselves.
 */
using InteropDependencies.ApplicationInfo;
using NeverTranslateNS;
using System;
using System.IO;
using WPFCamtasia.DataTypes;
using WPFCamtasia.ViewModel;
using WPFElementsRes.Properties;


namespace WPFCamtasia.Share
{
	public class OutputAccessoryFactory : IOutputAccessoryFactory
	{
		private readonly IProgramInfoGate _programInfo;

		/// <summary>
		/// A null gate is rejected here instead of surfacing later as a NullReferenceException in
		/// CreatePluginAccessory, the only method that reads it.
		/// </summary>
		public OutputAccessoryFactory(IProgramInfoGate programInfoGate)
		{
			_programInfo = programInfoGate ?? throw new ArgumentNullException(nameof(programInfoGate));
		}

		/// <summary>
		/// Tagged File, which ShareManager's activation switch has no case for, so choosing this
		/// entry falls to its default branch and produces the timeline video.
		/// </summary>
		public AccessoryViewModel CreateLocalAccessory()
		{
			return new AccessoryViewModel()
			{
				Title = Resources.IDS_Menu_Legacy_Local_File,
				IconUri = new Uri("pack://application:,,,/WPFCamtasia;component/Resources/Image/LegacyFileIcon_24.png".NeverTranslate()),
				SmallIconUri = new Uri("pack://application:,,,/WPFCamtasia;component/Resources/Image/LegacyFileIcon_16.png".NeverTranslate()),
				AccessoryType = AccessoryType.File,
				AutomationId = "t-ExportOptionLocal".NeverTranslate()
			};
		}

		/// <summary>
		/// Tagged Exporter, which ShareManager routes through ExportToLocalFile to the exporter
		/// dialog; its title is the plain local-file string, while CreateLocalAccessory uses the
		/// legacy one.
		/// </summary>
		public AccessoryViewModel CreateExporterAccessory()
		{
			return new AccessoryViewModel()
			{
				Title = Resources.IDS_Menu_Local_File,
				IconUri = new Uri("pack://application:,,,/WPFCamtasia;component/Resources/Image/LocalFileIcon_24.png".NeverTranslate()),
				SmallIconUri = new Uri("pack://application:,,,/WPFCamtasia;component/Resources/Image/LocalFileIcon_16.png".NeverTranslate()),
				AccessoryType = AccessoryType.Exporter,
				AutomationId = "t-ExportOptionExporter".NeverTranslate()
			};
		}

		public AccessoryViewModel CreateScreencastAccessory()
		{
			return new AccessoryViewModel()
			{
				Title = Resources.IDS_Menu_Screencast,
				IconUri = new Uri("pack://application:,,,/WPFCamtasia;component/Resources/Image/Screencast_24.png".NeverTranslate()),
				SmallIconUri = new Uri("pack://application:,,,/WPFCamtasia;component/Resources/Image/Screencast_16.png".NeverTranslate()),
				AccessoryType = AccessoryType.Screencast
			};
		}
		public AccessoryViewModel CreateVimeoAccessory()
		{
			return new AccessoryViewModel()
			{
				Title = Resources.IDS_Menu_Vimeo,
				IconUri = new Uri("pack://application:,,,/WPFCamtasia;component/Resources/Image/Vimeo_24.png".NeverTranslate()),
				SmallIconUri = new Uri("pack://application:,,,/WPFCamtasia;component/Resources/Image/Vimeo_16.png".NeverTranslate()),
				AccessoryType = AccessoryType.Vimeo
			};
		}
		public AccessoryViewModel CreateGoogleDriveAccessory()
		{
			return new AccessoryViewModel()
			{
				Title = Resources.IDS_Menu_Google_Drive,
				IconUri = new Uri("pack://application:,,,/WPFCamtasia;component/Resources/Image/GoogleDrive_24.png".NeverTranslate()),
				SmallIconUri = new Uri("pack://application:,,,/WPFCamtasia;component/Resources/Image/GoogleDrive_16.png".NeverTranslate()),
				AccessoryType = AccessoryType.GoogleDrive
			};
		}

		/// <summary>
		/// Example: pluginName "Foo" and pluginId "abc" give Title "Foo", AutomationId "t-Foo" and
		/// both icons at the plugins path combined with abc and Icon.ico; PluginId itself is left
		/// for the caller to set.
		/// </summary>
		public AccessoryViewModel CreatePluginAccessory(string pluginName, string pluginId)
		{
			// The Uri constructor below needs an absolute path, so a relative folder from the gate
			// would make it throw UriFormatException.
			var defaultIconLocation = Path.Combine(_programInfo.GetInstalledPluginsPath(), pluginId, "Icon.ico".NeverTranslate());

			return new AccessoryViewModel()
			{
				Title = pluginName,
				IconUri = new Uri(defaultIconLocation),
				SmallIconUri = new Uri(defaultIconLocation),
				AccessoryType = AccessoryType.Plugin,
				AutomationId = $"t-{pluginName}".NeverTranslate()
			};
		}
	}
}
