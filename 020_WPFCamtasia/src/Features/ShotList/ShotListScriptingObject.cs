/*
 * Gives the shot-list page's script a callback for a chosen shot list. That call closes the
 * welcome window, stores the selection's url in project metadata, asks the URL monitor to update,
 * and queues activation of the shot-list window. The constructor registers the instance with the
 * window provider, so it is attached to a window whether that window is created before or after.
 */
using Newtonsoft.Json;
using System;
using System.Runtime.InteropServices;
using WPFCamtasia.Extensibility.Contexts;
using WPFCommonFiles.Extensibility.Contexts;

namespace WPFCamtasia.Features.ShotList
{
    /// <summary>
    /// This is the javaScript scriping Object that is injected into the ShotListWindow's JS runtime. It is intended to facilitate communication betwen the shotlist website and the app.
    /// </summary>
    [ComVisible(true)]
    public class ShotListScriptingObject
    {
        private readonly IShotListWindowProvider _shotListWindowProvider;
        private readonly IProjectMetaDataAppContext _projectMetaDataContext;
        private readonly IWelcomeWindowAppContext _welcomeWindowAppcontext;
        private readonly IShotListURLMonitor _shotListURLMonitor;

        public ShotListScriptingObject(IShotListWindowProvider shotListWindowProvider, 
            IProjectMetaDataAppContext projectMetaDataContext, 
            IWelcomeWindowAppContext welcomeWindowAppContext, 
            IShotListURLMonitor shotListURLMonitor)
        {
            _shotListWindowProvider = shotListWindowProvider;
            _shotListWindowProvider.SetScriptingObject(this);
            _projectMetaDataContext = projectMetaDataContext;
            _welcomeWindowAppcontext = welcomeWindowAppContext;
            _shotListURLMonitor = shotListURLMonitor;
        }

        public void NotifyShotListSelected(string shotListJson)
        {
            _welcomeWindowAppcontext.DoCloseAction();
            // Malformed JSON throws here. A JSON null gives a null selection, and an object
            // without url gives a null string; in both cases the metadata step is skipped.
            dynamic selection = JsonConvert.DeserializeObject(shotListJson);
            string recipeURL = selection?.url;
            if (!string.IsNullOrEmpty(recipeURL))
            {
                _projectMetaDataContext.AddProjectMetaData(ShotListFeature.METADATA_VIDEO_RECIPE_URL, recipeURL);
                _shotListURLMonitor.UpdateURL();
            }
            Action raiseWindow = () => _shotListWindowProvider.Activate();
            // Queued on the window's dispatcher so that activation runs on its UI thread. Nothing
            // happens if no window is open.
            _shotListWindowProvider.DispachAction(raiseWindow);
        } 
    }
}
