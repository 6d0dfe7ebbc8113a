/*
 * Loads add-on JSON objects from a debug folder. The params array accepts any number of type
 * filter strings, including none.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace WPFCommonFiles.FileAccessor
{
    public interface IDebugLocationAddOnLoader
    {
        IEnumerable<JObject> LoadAddOnContentFromDebugLocation(string addOnFolder, params string[] typeFilters);
    }
}
