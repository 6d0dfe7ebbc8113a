/*
 * Code-behind for a user control that only loads its XAML content; it is excluded from code
 * coverage.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;

namespace WPFTimeline.CursorPath;

/// <summary>
/// Interaction logic for CursorPathPointsMediaContent.xaml
/// </summary>
[ExcludeFromCodeCoverage]
public partial class CursorPathPointsMediaContent : UserControl
{
    public CursorPathPointsMediaContent()
    {
        InitializeComponent();
    }
}
