/*
 * Lists the effect.json paths of filters found under the default visual effects folder and then
 * the user visual effects folder. A folder that does not exist is skipped, so if both are missing
 * the result is empty. Each immediate subfolder of an existing folder is tested by loading its
 * effect.json through the editor interop. A subfolder counts as a filter only when its model name
 * is "LutEffect", and it then contributes the path of its effect.json.
 */
using System;
using InteropDependencies;
using IEditorInterop = WPFCommonFiles.Interfaces.IEditorInterop;
using System.IO;
using InteropDependencies.ApplicationInfo;
using System.Linq;
using System.Collections.Generic;
using SystemInterface.IO;

namespace WPFCommonFiles.Bridge
{
    public class BridgeFiltersRetriever : IBridgeFiltersRetriever
    {
        private const string _effectFileName = "effect.json";
        private readonly IProgramInfoGate _programInfoGate;
        private readonly IDirectory _directory;
        private readonly IEditorInterop _editorInterop;

        public BridgeFiltersRetriever(IProgramInfoGate programInfoGate, IDirectory directory, IEditorInterop editorInterop)
        {
            _programInfoGate = programInfoGate ?? throw new ArgumentNullException(nameof(programInfoGate));
            _directory = directory ?? throw new ArgumentNullException(nameof(directory));
            _editorInterop = editorInterop ?? throw new ArgumentNullException(nameof(editorInterop));
        }

        private bool IsFilter(string filterPath)
        {
            // Each subfolder is expected to hold an effect.json; the lookup is delegated to the
            // editor interop with that combined path.
            var effectFilePath = Path.Combine(filterPath, _effectFileName);
            var effectData = _editorInterop.GetEffectDataFromEffectFilePath(effectFilePath);

            // The comparison is exact and case-sensitive, so any other model name leaves the
            // subfolder out.
            return effectData.EffectDef.ModelName == "LutEffect";
        }

        public IEnumerable<string> GetFilters()
        {
            var defaultEffectsPath = _programInfoGate.GetFolderForDefaultVisualEffects();
            var userEffectPath = _programInfoGate.GetFolderForUserVisualEffects();

            var filters = new List<string>();

            if (_directory.Exists(defaultEffectsPath))
            {
                // Where is lazy, so IsFilter runs for each subfolder only as the foreach
                // enumerates it.
                var filterPaths = _directory.GetDirectories(defaultEffectsPath).Where(dvep => IsFilter(dvep));

                foreach (var filterPath in filterPaths)
                {
                    filters.Add(Path.Combine(filterPath, _effectFileName));
                }
            }

            // User filters are appended after defaults with no duplicate check, so a filter
            // present in both folders appears twice.
            if (_directory.Exists(userEffectPath))
            {
                var filterPaths = _directory.GetDirectories(userEffectPath).Where(upvep => IsFilter(upvep));

                foreach (var filterPath in filterPaths)
                {
                    filters.Add(Path.Combine(filterPath, _effectFileName));
                }
            }
            
            return filters;
        }
    }
}
