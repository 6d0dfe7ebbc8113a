/*
 * Declares one member of the home window view model: a settable index of its selected tab.
 */
using Prism.Events;
using Prism.Mvvm;
using System;
using System.Collections.ObjectModel;
using WPFCommonControls.ExtensionMethods;
using WPFCommonFiles.Events;
using WPFCommonFiles.Project;
using System.Linq;

namespace WPFCommonFiles.CamtasiaHome
{
    public interface IHomeWindowViewModel
    {
        int SelectedTabIndex { get; set; }
    }
}
