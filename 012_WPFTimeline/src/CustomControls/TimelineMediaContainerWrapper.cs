using System.Windows;
using System.Windows.Controls;
using WPFCommonFiles.DataTypes;
using WPFTimeline.TimelineUI;
using WPFTimeline.ViewModel.TimelineViewModel;

namespace WPFTimeline.CustomControls
{
    /// <summary>
    /// This class is used to wrap virtualing container
    ///  and spanning container based on the configuration
    ///
    /// Default container is TimelineMediaContainer
    /// If configuration contains virtualized container then TimelineMediaContainer will be replaced with
    /// TimelineVirtualizingMediaContainer
    /// </summary>
    public class TimelineMediaContainerWrapper : UserControl
    {
        public TimelineMediaContainerWrapper()
        {
            // Content is rebuilt on every DataContext change, and each change creates a new
            // container instance, so anything held by the previous container is dropped.
            DataContextChanged += DataContextChangedHandler;
        }

        /// <summary>
        /// This event gets called when datacontext has been changed
        /// so we need to check configuration to determine if user needs virtualized
        /// if virtualized then set appropriate container
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DataContextChangedHandler(object sender, DependencyPropertyChangedEventArgs e)
        {
            //binding would be changed for particular config so binding could be null
            //so set default configuration
            if (!(DataContext is TimelineViewModel viewModel))
            {
                // Any DataContext that is not a TimelineViewModel, null included, gets the
                // default spanning container, so the control always has content.
                Content = new TimelineMediaContainer();
                return;
            }
            if (viewModel is TimelineViewModel config) 
            {
                // If Config or GeneralConfig is null, the lifted comparison is false, so execution
                // falls through to the spanning container.
                if (config.Config?.GeneralConfig?.TimelineVirtualizationMode == TimelineVirtualizationMode.Virtualized)
                {
                    Content = new TimelineVirtualizingMediaContainer();
                    return;
                }
            }

            //default App.config will cause binding issue
            // 1.) change config
            // 2.) remove config, datacontext will lose its binding we need spanning container
            // so handle it here in else
            Content = new TimelineMediaContainer();
        }
    }
}
