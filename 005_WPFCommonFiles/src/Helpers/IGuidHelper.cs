/*
 * Creates, validates and parses GUIDs, returning either Guid values or strings.
 */
using System;

namespace SharedManagedTypes {
	public interface IGuidHelper {
		string GetNewGUIDAsString();
		bool IsValidGuid (string guid);
		Guid GetGuidFromString (string guid);
		Guid GetNewGuid ();
	}
}
