/*
 * Builds the default generators for preset tools, giving each one new file-system wrappers. The
 * annotations generator receives the program info gate fetched from the stored editor interop,
 * while the visual effects generator receives the interop itself.
 */
using System.Collections.Generic;

using SystemWrapper.IO;

using WPFCommonFiles.Interfaces;

namespace WPFCommonFiles.Presets
{
    public class PresetableToolDefaultGeneratorsFactory : IPresetableToolDefaultGeneratorsFactory
    {
        private readonly IEditorInterop _editorInterop;

        public PresetableToolDefaultGeneratorsFactory(IEditorInterop editorInterop)
        {
            _editorInterop = editorInterop ?? throw new System.ArgumentNullException(nameof(editorInterop));
        }

        /// <summary>
        /// Returns a new list on each call, with the annotations generator first and the visual
        /// effects generator second.
        /// </summary>
        public IEnumerable<IPresetableToolDefaultGenerator> CreateAll()
        {
            return new List<IPresetableToolDefaultGenerator>()
            {
                CreateAnnotationsDefaultGenerator(),
                CreateVisualEffectsDefaultGenerator()
            };
        }

        public IAnnotationsDefaultGenerator CreateAnnotationsDefaultGenerator()
        {
            // GetProgramInfoGate is called here once for each generator created.
            return new AnnotationsDefaultGenerator(
                new DirectoryWrap(),
                new FileWrap(),
                _editorInterop.GetProgramInfoGate());
        }

        public IPresetableToolDefaultGenerator CreateVisualEffectsDefaultGenerator()
        {
            return new VisualEffectsDefaultGenerator(
                new DirectoryWrap(),
                new FileWrap(),
                _editorInterop);
        }
    }
}
