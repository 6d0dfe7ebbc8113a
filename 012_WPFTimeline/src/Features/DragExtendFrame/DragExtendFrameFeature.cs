/*
 * Adds the drag-to-extend-frame feature to the editor. Initialize subscribes to timeline creation.
 * Each time a timeline is created, the handler builds one extend rule and adds an edge-modifier
 * factory and a cursor-changer factory that both use it. GetModules returns that list, so it is
 * empty until a timeline has been created.
 */
using System.Collections.Generic;

using ObsaDex.ExtensibilityFramework;
using ObsaDex.ExtensibilityFramework.Camtasia;
using WPFCommonFiles.Extensibility.Contexts;
using WPFTimeline.Extensibility;
using WPFTimeline.Extensibility.Contexts;
using WPFTimeline.ViewModel.ViewModelBase;

namespace WPFTimeline.Features.DragExtendFrame
{
    public class DragExtendFrameFeature:CamtasiaFeature
    {
        public const string FeatureName = "DragToExtendFrame";

        #region Data
        private const string InternalFeatureName = "DragExtendFrameFeature";

        private IAppContextProvider _appContextProvider;

        /// <summary>
        /// Gains two modules on each TimelineCreated event, and nothing here removes entries.
        /// </summary>
        private readonly List<IFeatureModule> _featureModules = new List<IFeatureModule>();
        #endregion

        #region CamtasiaFeature implementation
        /// <inheritdoc />
        public override string Name => InternalFeatureName;
        /// <inheritdoc />


        public override bool IsEnabled => true;
        /// <inheritdoc />
        public override void Initialize(IAppContextProvider appContextProvider)
        {
            _appContextProvider = appContextProvider;
            var editorLifeCycleAppContext = appContextProvider.GetContext<IEditorLifeCycleAppContext>();

            // Without an editor lifecycle context no handler is attached, and GetModules stays
            // empty.
            if (editorLifeCycleAppContext != null)
            {
                editorLifeCycleAppContext.TimelineCreated += EditorLifeCycleAppContextTimelineCreated;
            }
        }

        private void EditorLifeCycleAppContextTimelineCreated(object sender, System.EventArgs e)
        {
            var trimmerContext = _appContextProvider.GetContext<IMediaTrimmerAppContext>();
            var frameExtenderContext = _appContextProvider.GetContext<IFrameExtenderAppContext>();
            var commandHistoryAppContext = _appContextProvider.GetContext<ICommandHistoryAppContext>();
            // One in-progress context goes to both the rule and the modifier factory, so the rule
            // sees the edges the modifier marked as extended.
            var modificationInProgressContext = _appContextProvider.GetContext<ITimelineMediaBoundaryModificationInProgressContext>();

            // This constructor throws ArgumentNullException if the keyboard, in-progress or
            // frame-extender context is null.
            var whenShouldExtendingOccur = new ShouldCreateExtendFrameRule(_appContextProvider.GetContext<IKeyboardAppContext>(), modificationInProgressContext, frameExtenderContext);
            _featureModules.Add(new ExtendFrameMediaBoundaryModifierFactory(trimmerContext, frameExtenderContext, whenShouldExtendingOccur, modificationInProgressContext, commandHistoryAppContext));
            _featureModules.Add(new TimelineMediaBoundaryCursorChangerFactory(whenShouldExtendingOccur));
        }

        /// <inheritdoc />
        public override IEnumerable<IFeatureModule> GetModules()
        {
            // Returns the field itself rather than a copy.
            return _featureModules;
        }
        #endregion
    }
}
