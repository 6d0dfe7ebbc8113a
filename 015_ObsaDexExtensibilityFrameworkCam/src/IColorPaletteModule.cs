using System.ComponentModel.Composition;
using System.Windows;

namespace ObsaDex.ExtensibilityFramework.Camtasia
{
	/// <summary>
	///     <para>This is used to extend the Annotations palettes (Shapes, 
	///     Highlight, Objects, Textstyle, or Annotation) in the Timeline.
	///     Classes that implement this interface may be used to change the 
	///     current palette. See the "Camtasia_Annotation_Toolbox" example project in the SDK
	///     for more information about creating palettes.</para>
	/// </summary>
	public interface IColorPaletteModule : IFeatureModule
	{
		/// <summary>
		///     Creates the palettes that show up in the main window of the application
		/// </summary>
		/// <returns>
		///		User controls that are used for creating the palettes	
		/// </returns>
		/// <remarks>
        ///		<example>
        /// 		<code title="IColorPaletteModule_GetPalette_Example" lang="CS">
        /// 			public FrameworkElement GetPalette() 
        /// 			{
        /// 				_palette = new MyCustomColorPalette();
        /// 				return _palette;
        /// 			}
        /// 		</code>
        ///		</example>
        /// </remarks>
		FrameworkElement GetPalette();
	}
}
