/*
 * Builds the default generators, one per preset tool category. All of them share the program info,
 * tools writer and add-on loader passed in here. CreateAll returns a new list of eight fresh
 * generators in a fixed order: annotations, visual, audio, cursor, left-click, right-click,
 * behavior and dynamic captions. Each Create method can also be called alone to get a single new
 * generator.
 */
using System.Collections.Generic;
using FeatureSwitching;
using InteropDependencies.ApplicationInfo;
using SharedManagedTypes.IOHelpers;
using SystemInterface.IO;
using WPFCommonFiles.Effects;
using WPFCommonFiles.Presets;
using WPFCommonFiles.Services;

namespace WPFCamtasia.Presets
{
    public class PresetableToolDefaultGeneratorsFactory : IPresetableToolDefaultGeneratorsFactory
    {
        private readonly IProgramInfoGate _programInfoGate;
        private readonly IDefaultToolsWriter _defaultToolsWriter;
        private readonly IAddOnLoader<AddOnEffect> _effectAddOnLoader;
        private readonly IDirectory _directory;
        private readonly ICamtasiaFeatureManager _featureManager;

        public PresetableToolDefaultGeneratorsFactory(IProgramInfoGate programInfoGate, IDefaultToolsWriter defaultToolsWriter, IAddOnLoader<AddOnEffect> effectAddOnLoader, IDirectory directory, ICamtasiaFeatureManager featureManager)
        {
            _programInfoGate = programInfoGate ?? throw new System.ArgumentNullException(nameof(programInfoGate));
            _defaultToolsWriter = defaultToolsWriter ?? throw new System.ArgumentNullException(nameof(defaultToolsWriter));
            _effectAddOnLoader = effectAddOnLoader ?? throw new System.ArgumentNullException(nameof(effectAddOnLoader));
            _directory = directory ?? throw new System.ArgumentNullException(nameof(directory));
            _featureManager = featureManager ?? throw new System.ArgumentNullException(nameof(featureManager));
        }

        public IEnumerable<IPresetableToolDefaultGenerator> CreateAll()
        {
            // Every call constructs new instances, so no generator is shared between two CreateAll
            // calls. The left-click generator, for one, reads its folder from program info in its
            // constructor each time.
            return new List<IPresetableToolDefaultGenerator>
            {
                CreateAnnotationsDefaultGenerator(),
                CreateVisualEffectsDefaultGenerator(),
                CreateAudioEffectsDefaultGenerator(),
                CreateCursorEffectsDefaultGenerator(),
                CreateLeftClickCursorEffectsDefaultGenerator(),
                CreateRightClickCursorEffectsDefaultGenerator(),
                CreateBehaviorEffectsDefaultGenerator(),
                CreateDynamicCaptionsDefaultGenerator()
            };
        }

        public IAnnotationsDefaultGenerator CreateAnnotationsDefaultGenerator()
        {
            // The annotations generator receives newly constructed directory and file wrappers
            // plus program info, not the tools writer or the injected _directory.
            return new AnnotationsDefaultGenerator(new SystemWrapper.IO.DirectoryWrap(), new SystemWrapper.IO.FileWrap(), _programInfoGate);
        }

        public IPresetableToolDefaultGenerator CreateVisualEffectsDefaultGenerator()
        {
            // The visual effects generator is the only one built here that also gets the injected
            // directory service.
            return new VisualEffectsDefaultGenerator(_programInfoGate, _defaultToolsWriter, _effectAddOnLoader, _directory);
        }

        public IPresetableToolDefaultGenerator CreateAudioEffectsDefaultGenerator()
        {
            // The audio, behavior and dynamic-caption generators take only program info and the
            // writer; no add-on loader is passed to them here.
            return new AudioEffectsDefaultGenerator(_programInfoGate, _defaultToolsWriter);
        }

        public IPresetableToolDefaultGenerator CreateCursorEffectsDefaultGenerator()
        {
            // The cursor, left-click and right-click generators all receive the same add-on loader
            // instance.
            return new CursorEffectsDefaultGenerator(_programInfoGate, _defaultToolsWriter, _effectAddOnLoader);
        }

        public IPresetableToolDefaultGenerator CreateLeftClickCursorEffectsDefaultGenerator()
        {
            return new LeftClickCursorEffectsDefaultGenerator(_programInfoGate, _defaultToolsWriter, _effectAddOnLoader);
        }

        public IPresetableToolDefaultGenerator CreateRightClickCursorEffectsDefaultGenerator()
        {
            return new RightClickCursorEffectsDefaultGenerator(_programInfoGate, _defaultToolsWriter, _effectAddOnLoader);
        }

        public IPresetableToolDefaultGenerator CreateBehaviorEffectsDefaultGenerator()
        {
            return new BehaviorEffectsDefaultGenerator(_programInfoGate, _defaultToolsWriter);
        }

        public IPresetableToolDefaultGenerator CreateDynamicCaptionsDefaultGenerator()
        {
            return new DynamicCaptionsDefaultGenerator(_programInfoGate, _defaultToolsWriter);
        }
    }
}
