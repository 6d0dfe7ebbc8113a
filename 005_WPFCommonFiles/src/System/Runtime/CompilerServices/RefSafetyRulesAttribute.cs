/*
 * Defines an internal attribute that stores an integer version number.
 */
using System;

namespace System.Runtime.CompilerServices
{
	/// <summary>
	/// It applies only to modules, at most once each.
	/// </summary>
	[AttributeUsage(AttributeTargets.Module, AllowMultiple = false, Inherited = false)]
	internal sealed class RefSafetyRulesAttribute : Attribute
	{
		public readonly int Version;

		public RefSafetyRulesAttribute(int version)
		{
			Version = version;
		}
	}
}
