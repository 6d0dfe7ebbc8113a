using System.Windows.Input;

namespace WPFCamtasia.Project
{
    /// <summary>
    /// ISaveTemplateViewModel defines an API to the usage of the save project
    /// as template feature. It is used in the SaveAsTemplateDlg to kick off
    /// the process of saving the template.
    /// </summary>
    public interface ISaveTemplateViewModel
    {
        /// <summary>
        /// SaveProjectAsTemplateCommand is a command interface to the
        /// SaveAsTemplateDlg.
        /// </summary>
        ICommand SaveProjectAsTemplateCommand { get; }
    }
}
