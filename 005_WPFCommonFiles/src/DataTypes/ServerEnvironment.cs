using System;

namespace WPFCommonFiles.DataTypes
{
	/// <summary>
	/// Enum to indicate the environment/server.
	/// </summary>
	public enum ServerEnvironment
	{
		/// <summary>
		/// Dev is zero, so a default-initialized environment is Dev, not Live.
		/// </summary>
		Dev,
		Stage,
		Live
	}
}
