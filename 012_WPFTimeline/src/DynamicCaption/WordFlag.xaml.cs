/*
 * Code-behind for the word flag, a ParameterFlag subclass; it only loads its XAML.
 */
using System.Windows;
using WPFCommonFiles.EditingState;
using WPFTimeline.CustomControls;
using WPFTimeline.Parameters;

namespace WPFTimeline.DynamicCaption;

public partial class WordFlag : ParameterFlag
{
    public WordFlag() : base()
    {
        InitializeComponent();
    }
}
