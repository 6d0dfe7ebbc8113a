using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using WPFCommonControls.ExtensionMethods;

namespace WPFSharedFiles.Dialogs
{
    /// <summary>
    /// Base class for anything shown inside a ReusableDialog; its ViewModel is the window's view
    /// model.
    /// </summary>
    public class ReusableDialogContent : UserControl
    {
        #region Properties
        public ReusableDialogViewModel ViewModel
        {
            get => DataContext as ReusableDialogViewModel;
            set => DataContext = value;
        }

        /// <summary>
        /// false when the tip dialog content has a checkbox for "Show Tip Again" and the user has
        ///       checked the checkbox.
        /// true when either no checkbox on dialog or checkbox and user has not check it
        /// Used to determine later if we should show this tip or a replacement tip (if any)
        /// </summary>
        public bool ShowTipAgain() => !ViewModel.CheckBoxChecked;

        //the reusable dialog the derived dialog content occurs in
        public Window Window => GetParent();

        /// <summary>
        /// Filled in before the dialog is constructed; the dialog merges these only once, in its
        /// constructor.
        /// </summary>
        public List<ResourceDictionary> AdditionalResourceDictionaries { get; } = new List<ResourceDictionary>();

        /// <summary>
        /// Called after the hosting dialog has closed, for cleanup in derived content.
        /// </summary>
        public virtual void OnReusableDialogClosed()
        {
        }
        #endregion
        #region Private/Protected Methods

        /// <summary>
        /// Returns null until the content is placed in a window's visual tree.
        /// </summary>
        private Window GetParent() =>  VisualTreeHelper.GetParent(this).FindVisualAncestor<Window>();
        #endregion

    }
}
