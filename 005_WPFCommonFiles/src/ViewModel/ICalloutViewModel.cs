using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Favorites;
using WPFCommonFiles.Presets;
using CalloutStyle = InteropDependencies.Annotations.CalloutStyle;

namespace WPFCommonFiles.ViewModel {
	/// <summary>
	/// A callout shown in the callout list that can also be marked as a favorite.
	/// </summary>
	public interface ICalloutViewModel: IFavoriteable {
		/// <summary>
		/// Whether or not we should show this callout in the UI at the current time
		/// </summary>
		bool ShouldShow {
			get;
			set;
		}
		CalloutStyle Style {
			get;
		}
		string FilePath {
			get;
		}
		string Type {
			get;
		}
		CalloutCategory Category {
			get;
		}
		/// <summary>
		/// Adds the current callout to the timeline at the playhead location.
		/// </summary>
		void AddToTimelineAtPlayhead();

		/// <summary>
		/// Given a theme, this method will generate a thumbnail preview of the callout with
		/// that theme applied to it.  This is for theme previewing and missing media placeholders.
		/// </summary>
		/// <param name="theme">The filepath to the theme to be passed</param>
		void GenerateThumbnail(string theme);

		/// <summary>
		/// Callouts which are created dynamically subscribe to events on their dynamically created
		/// containing viewmodels (clips\project\etc).  This method is meant to be called prior to removing
		/// any callouts ... a means by which we can clean up resources\memory and unsubscribe from events.
		/// </summary>
		void Unsubscribe();
		
		/// <summary>
		/// The preset view of this callout, used by a preset manager menu for deletion and
		/// scrolling.
		/// </summary>
		IPresetableItemViewModel PresetableViewModel { get; }
	}
}
