/*
 * Code-behind for a Grid subclass. The constructor loads its XAML, and the class adds no
 * properties or handlers, so the layout and any bindings live in the markup.
 */
#region Using Directives

using System.Windows;
using System.Windows.Controls;
using WPFCommonFiles;
using WPFTimeline.ViewModel.ViewModelBase;

#endregion // Using Directives

namespace WPFTimeline.TimelineUI
{
    /// <summary>
    /// Interaction logic for TimelineTools.xaml
    /// </summary>
    public partial class TimelineTools : Grid
    {
        #region Constructor

        public TimelineTools()
        {
            InitializeComponent();
        }

        #endregion // Constructor
    }
}
