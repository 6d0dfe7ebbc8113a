/*
 * Loads add-on JSON files from a debug folder under local app data, but only while the DebugAddOns
 * feature switch is on. Each .tsceffect file in the chosen subfolder is parsed and kept if its
 * type field equals one of the given filters. Files that cannot be read or parsed are skipped, and
 * a failure reaching the folder yields an empty result.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using FeatureSwitching;
using Newtonsoft.Json.Linq;
using WPFSharedFiles.Paths;
using NeverTranslateNS;

namespace WPFCommonFiles.FileAccessor
{
    public class DebugLocationAddOnLoader : IDebugLocationAddOnLoader
    {
        private const string AddOnDirectoryPath = @"Features\Debug\CamtasiaAddOns\";
        private const string AddOnExtension = "tsceffect";
        private readonly ICamtasiaFeatureManager _camtasiaFeatureManager;

        public DebugLocationAddOnLoader(ICamtasiaFeatureManager camtasiaFeatureManager)
        {
            _camtasiaFeatureManager = camtasiaFeatureManager ?? throw new ArgumentNullException(nameof(camtasiaFeatureManager));
        }

        public IEnumerable<JObject> LoadAddOnContentFromDebugLocation(string addOnFolder,
            params string[] typeFilters)
        {
            var addOns = new List<JObject>();

            // With the switch off, the result is an empty list and the file system is not touched.
            if (!_camtasiaFeatureManager.IsFeatureEnabled(FeatureSwitchNames.DebugAddOns))
            {
                return addOns;
            }

            try
            {
                string path = Path.Combine(CamtasiaPathProvider.LocalAppData, AddOnDirectoryPath, addOnFolder);
                foreach (string file in Directory.GetFiles(path, NeverTranslateClass.NeverTranslate($"*.{AddOnExtension}")))
                {
                    try
                    {
                        dynamic jsonObject = JObject.Parse(File.ReadAllText(file));
                        // A file is added at most once, at the first filter it matches. With no
                        // filters, nothing is added.
                        foreach (string filter in typeFilters)
                        {
                            if (jsonObject.type == filter)
                            {
                                addOns.Add(jsonObject);
                                break;
                            }
                        }
                    }
// ReSharper disable once EmptyGeneralCatchClause
                    catch
                    {
                    }
                }

                return addOns;
            }
// ReSharper disable once EmptyGeneralCatchClause
            catch
            {
                // A missing folder or a bad path lands here, so callers get an empty sequence
                // rather than an exception.
                return Enumerable.Empty<JObject>();
            }
        }
    }
}
