/*
 * Contract that yields the folder paths an identity cache uses.
 */
using System.Collections.Generic;

namespace IdentityIntegration
{
	public interface IIdentityCache
	{
		IEnumerable<string> GetCacheFolders();
	}
}
