using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;

namespace WPFTimeline.PathEdit;

[ExcludeFromCodeCoverage]
public partial class PathEditKeyframe : UserControl
{
    public PathEditKeyframe()
    {
        InitializeComponent();
        SizeChanged += OnKeyframeSizeChanged;
    }

    /// <summary>
    /// When the constraint is infinite, the base size is used. Otherwise the control fills the
    /// constraint it is given.
    /// </summary>
    protected override Size MeasureOverride(Size constraint)
    {
        var baseMeasureOverride = base.MeasureOverride(constraint);

        // Base measure returns infinity when given a PositiveInfinity constraint, which is not ideal for our control
        // We will instead return the passed in constraint, as this control requires specific values for width and height
        if (double.IsPositiveInfinity(constraint.Width) || double.IsPositiveInfinity(constraint.Height))
        {
            return baseMeasureOverride;
        }

        return constraint;
    }

    /// <summary>
    /// Keeps the thumb vertically centred. This runs on every size change.
    /// </summary>
    private void UpdatePointsAndThumb()
    {
        KeyframeThumb.SetValue(Canvas.TopProperty, ActualHeight / 2);
    }
    
    private void OnKeyframeSizeChanged(object sender, SizeChangedEventArgs e)
    {
        UpdatePointsAndThumb();
    }
}
