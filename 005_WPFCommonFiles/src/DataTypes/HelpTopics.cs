using System;

namespace WPFCommonFiles.DataTypes
{
	/// <summary>
	/// Type of help requested.
	/// </summary>
	public enum HelpTopics
	{
		/// <summary>
		/// None is -1 so it stays clear of the topic numbers, which start at 0.
		/// </summary>
		None = -1,
		/// <summary>
		/// The Recorder Application.
		/// </summary>
		Record = 0,

		/// <summary>
		/// The Producer Application.
		/// </summary>
		Produce = 1,

		/// <summary>
		/// The Preview Window.
		/// </summary>
		Canvas = 2,

		/// <summary>
		/// The Media Bin Window.
		/// </summary>
		MediaBin = 3,

		/// <summary>
		/// The Library Window.
		/// </summary>
		Library = 4,

		/// <summary>
		/// The Annotations Window.
		/// </summary>
		Annotations = 5,

		/// <summary>
		/// The Animations Window.
		/// </summary>
		Animations = 6,

		/// <summary>
		/// The Zoom-n-Pan Window.
		/// </summary>
		ZoomNPan = 7,

		/// <summary>
		/// The Animations Tab
		/// </summary>
		AnimationsTab = 8,

		/// <summary>
		/// The Audio Effects Window.
		/// </summary>
		AudioEffects = 9,

		/// <summary>
		/// The Transitions Window.
		/// </summary>
		Transitions = 10,

		/// <summary>
		/// The Cursor Window.
		/// </summary>
		CursorEffects = 11,

		/// <summary>
		/// The Quizzing Window.
		/// </summary>
		Interactivity = 12,

		/// <summary>
		/// The Captions Window.
		/// </summary>
		Captions = 13,

		/// <summary>
		/// The Visual Effect Window
		/// </summary>
		VisualEffects = 14,

		/// <summary>
		/// Home page of Camtasia Studio help (used for File->HelpTopic menu item).
		/// </summary>
		GeneralHelp = 15,

		/// <summary>
		/// General Help from the Help Menu (keyboard shortcuts).
		/// </summary>
		HelpMenuShortcuts = 16,

		/// <summary>
		/// The Project Setting Dialog.
		/// </summary>
		ProjectSettings = 17,

		/// <summary>
		/// The Behaviors Window.
		/// </summary>
		Behaviors = 18,

		/// <summary>
		/// The Cross-Platform Projects page.
		/// </summary>
		CrossPlatformProjects = 19,

		/// <summary>
		/// The Properties Panel
		/// </summary>
		Properties = 20,

		/// <summary>
		/// Unsupported media and codecs.
		/// </summary>
		UnsupportedMediaAndCodecs = 21,

		/// <summary>
		/// Theming Help page.
		/// </summary>
		Theming = 22,

		/// <summary>
		/// Camtasia Packages page.
		/// </summary>
		Packages = 23,

		/// <summary>
		/// Camtasia Template page.
		/// </summary>
		Templates = 24,
		
		/// <summary>
		/// Track matte effect page.
		/// </summary>
		TrackMatte = 25
	}
}
