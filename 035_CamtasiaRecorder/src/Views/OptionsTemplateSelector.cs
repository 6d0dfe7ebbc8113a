/*
 * Picks the WPF data template for an options entry from the runtime type of its view model. The
 * caller sets the five template properties, and SelectTemplate maps each of the five view model
 * types to one of them.
 */
using System.Windows;
using System.Windows.Controls;
using CamtasiaRecorder.ViewModels;

namespace CamtasiaRecorder.Views
{
    public class OptionsTemplateSelector : DataTemplateSelector
    {
        /// <summary>
        /// A template property left unset stays null, so its view model type also gets null.
        /// </summary>
        public DataTemplate RecordingSavePreferenceTemplate { get; set; }
        public DataTemplate FolderSelectionTemplate { get; set; }
        public DataTemplate WorkflowTemplate { get; set; }
        public DataTemplate ShortcutsTemplate { get; set; }
        public DataTemplate ScreenOptionsTemplate { get; set; }

        /// <summary>
        /// The checks run in order, so a view model that derives from an earlier-listed type gets
        /// that earlier template.
        /// </summary>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            if(item is RecordingSavePreferenceViewModel)
            {
                return RecordingSavePreferenceTemplate;
            }
            else if(item is FolderSelectionViewModel)
            {
                return FolderSelectionTemplate;
            }
            else if(item is RecorderOptionWorkflowViewModel)
            {
                return WorkflowTemplate;
            }
            else if(item is RecorderOptionShortcutsViewModel)
            {
                return ShortcutsTemplate;
            }
            else if(item is RecorderOptionScreenViewModel)
            {
                return ScreenOptionsTemplate;
            }
            // Any other item gets no template, including a null item, since a null is never an
            // instance of any type.
            return null;
        }
    }
}
