/*
 * Exposes the theme model version 0.0.1, which only this class can reassign.
 */
using System;

namespace Theming.Model
{
	public static class ThemeModelVersion
	{ 
		public static Version ModelVersion { get; private set; } = new Version(0, 0, 1);
	}
}
