/*
 * Keeps a URL holder pointing at the current project's shot list. On each project change it reads
 * the videoRecipeURL metadata and stores it, or stores the shot-list home URL when the metadata is
 * absent. It then tells the subscriber whether the project has its own shot list.
 */
using WPFCamtasia.Features.ShotList;
using WPFCommonFiles.Extensibility.Contexts;

namespace WPFCamtasia.Features.ShotList
{
    public class ExistingShotListMonitor : IShotListURLMonitor
    {
        public delegate void ShotListProjectStateUpdated(bool projectHasSelectedShotList);

        private readonly IURLHolder _urlHolder;
        private readonly IProjectEventMonitorContext _projectEventMonitor;
        private readonly IProjectMetaDataAppContext _projectMetaDataContext;

        public ShotListProjectStateUpdated OnShotListProjectStateUpdated;

        public ExistingShotListMonitor(IURLHolder urlHolder, IProjectEventMonitorContext projectEventMonitor,
            IProjectMetaDataAppContext projectMetaDataContext)
        {
            _urlHolder = urlHolder;
            _projectEventMonitor = projectEventMonitor;
            _projectMetaDataContext = projectMetaDataContext;
            // UpdateURL first runs when a project change fires or when a caller invokes it
            // directly; the constructor does not set the holder.
            _projectEventMonitor.OnProjectChanged += UpdateURL;
        }

        public void UpdateURL()
        {
            // If there is no metadata context, URL is null and takes the same path as an empty
            // value.
            string URL = _projectMetaDataContext?.ReadProjectMetaData("videoRecipeURL");
            _urlHolder.CurrentURL = string.IsNullOrEmpty(URL) ? ShotListFeature.ShotListHomeURL : URL;

            // True only for a non-empty URL that differs from the home URL; a stored home URL sets
            // the holder to that URL but reports false.
            var hasShotListFileForCurrentProject = !string.IsNullOrEmpty(URL) && URL != ShotListFeature.ShotListHomeURL;
            OnShotListProjectStateUpdated?.Invoke(hasShotListFileForCurrentProject);
        }
    }
}
