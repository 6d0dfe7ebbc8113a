using System;

namespace Microsoft.CodeAnalysis
{
	/// <summary>
	/// Specifies that the attributed target is embedded into the compiled assembly
	/// rather than being referenced from another assembly.
	/// </summary>
	internal sealed class EmbeddedAttribute : Attribute
	{
	}
}
