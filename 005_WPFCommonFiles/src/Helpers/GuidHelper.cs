/*
 * Wraps Guid creation and parsing behind IGuidHelper. Parsing uses TryParse, so bad input gives
 * Guid.Empty instead of an exception, and IsValidGuid treats that result as invalid.
 */
using System;
using System.Windows;
using SharedManagedTypes;

namespace WPFCommonFiles.Helpers
{
	public class GuidHelper : IGuidHelper
	{
		public string GetNewGUIDAsString()
		{
			return GetNewGuid().ToString();
		}

		public bool IsValidGuid(string guid)
		{
			Guid parsedGuid;
			Guid.TryParse(guid, out parsedGuid);
			return parsedGuid != Guid.Empty;
		}

		public Guid GetNewGuid()
		{
			return Guid.NewGuid();
		}

		public Guid GetGuidFromString(string guid)
		{
			Guid parsedGuid;
			Guid.TryParse(guid, out parsedGuid);
			return parsedGuid;
		}
	}
}
