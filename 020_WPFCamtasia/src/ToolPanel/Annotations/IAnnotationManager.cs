/*
 * Manages the annotations tool panel. It exposes six observable callout collections that match the
 * six AnnotationTab values by name, the current tab, the current callout style item, remix styles,
 * and a command that restores all default callouts. Initialize and InitializeDefaultCallout are
 * separate setup calls.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Input;
using InteropDependencies.Annotations;
using WPFCommonFiles.DataTypes;
using CalloutStyle = InteropDependencies.Annotations.CalloutStyle;

namespace WPFCamtasia.ToolPanel.Annotations
{
    public interface IAnnotationManager
    {
        /// <summary>
        /// An int form of AnnotationTab, whose values run from 0 for Callouts to 5 for Keystrokes;
        /// ShowAnnotationTab takes the enum instead.
        /// </summary>
        int CurrentAnnotationTabIndex { get; set; }
        void Initialize();
        void InitializeDefaultCallout();
        void ShowAnnotationTab(AnnotationTab tab);
        CalloutStyleComboBoxItem CurrentCalloutStyleItem { get; }
        ObservableCollection<ICalloutViewModel> ShapeWithTextCallouts { get; }
        ObservableCollection<ICalloutViewModel> ArrowAndLineCallouts { get; }
        ObservableCollection<ICalloutViewModel> ShapeCallouts { get; }
        ObservableCollection<ICalloutViewModel> SketchMotionCallouts { get; }
        ObservableCollection<ICalloutViewModel> BlurAndHighlightCallouts { get; }
        ObservableCollection<ICalloutViewModel> KeystrokeCallouts { get; }
        List<CalloutStyleComboBoxItem> RemixCalloutStyles { get; }
        ICommand RestoreAllDefaultCalloutsCommand { get; }
        /// <summary>
        /// Takes the interop CalloutStyle; the alias in the usings picks that type over any other
        /// CalloutStyle in the imported namespaces.
        /// </summary>
        void SetCurrentSelectionToStyle(CalloutStyle style);
        /// <summary>
        /// Returns a List, not an observable collection.
        /// </summary>
        List<ICalloutViewModel> GetAllVisibleCallouts();
    }
}
