/*
 * Declares the plugin to the host: a fixed GUID id, the name "Zoom", and an icon loaded from an
 * embedded resource. It also provides two feature modules, output and import, both built with the
 * same context provider and module id.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using ObsaDex.ExtensibilityFramework;
using ObsaDex.ExtensibilityFramework.Plugins;
using Zoom.Import;
using Zoom.Properties;

namespace Zoom {
	public sealed class ZoomPlugin : ObsaDexPlugin {
		public override string Id => "{6E6C4775-267C-4656-A71C-01F7AD07F1FC}";

		public override string Name => "Zoom";

		public override Icon PluginIcon {
			get {
				// A new Icon is read from the embedded resource stream each time the property is
				// accessed.
				const string resourceName = "Zoom.Zoom.ico";
				using (var iconStream = Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName))
					return new Icon(iconStream);
			}
		}

		protected override
			IEnumerable<IFeatureModule>
			CreateModules(string moduleId) {
			return new IFeatureModule[] {
				new ZoomOutput(this, ContextProvider, moduleId),
				new ZoomImport(this, ContextProvider, moduleId)
			};
		}
	}
}
