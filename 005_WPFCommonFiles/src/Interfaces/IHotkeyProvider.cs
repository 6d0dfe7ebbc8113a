using System;
using WPFCommonFiles.DataTypes;

namespace WPFCommonFiles.Interfaces
{
	/// <summary>
	/// This interface is used for exposing hotkeys to be used as tooltips.
	/// Data and events for alerting when hotkeys have changed
	/// </summary>
	public interface IHotkeyProvider
	{
		/// <summary>
		/// Called when the user changes Camtasia Studio Hotkeys
		/// </summary>
		event EventHandler HotkeysChanged;

		/// <summary>
		/// Hotkey to aid in generating tooltips
		/// </summary>
		Hotkey HotkeyAddAnimation { get; }

		/// <summary>
		/// Hotkey to aid in generating tooltips
		/// </summary>
		Hotkey HotkeyAddTransition { get; }

		/// <summary>
		/// Hotkey to aid in generating tooltips
		/// </summary>
		Hotkey HotkeyAddCallout { get; }

		/// <summary>
		/// Hotkey to aid in generating tooltips
		/// </summary>
		Hotkey HotkeyAddQuiz { get; }

		/// <summary>
		/// Hotkey to aid in generating tooltips
		/// </summary>
		Hotkey HotkeyAddCaption { get; }

		/// <summary>
		/// Hotkey to aid in generating tooltips
		/// </summary>
		Hotkey HotkeyAddMarker { get; }

		/// <summary>
		/// Hotkey to aid in generating tooltips
		/// </summary>
		Hotkey HotkeySplit { get; }

		/// <summary>
		/// Hotkey to aid in generating tooltips
		/// </summary>
		Hotkey HotkeyExtendFrame { get; }

		/// <summary>
		/// Updates all the Hotkey dependency Properties held in the interface
		/// </summary>
		void UpdateHotkeys();
	}
}
