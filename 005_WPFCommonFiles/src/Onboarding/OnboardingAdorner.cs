using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

namespace WPFCommonFiles.Onboarding;

/// <summary>
/// Onboarding adorner will add a dot to the adorned elements in the UI
/// </summary>
public class OnboardingAdorner : Adorner
{
	private double _horizontalOffset;
	private double _verticalOffset;
	private bool _showAdorner = true;

	public OnboardingAdorner(UIElement adornedElement) : base(adornedElement)
	{
		// The dot must never catch clicks meant for the control beneath it.
		IsHitTestVisible = false;
	}

	protected override void OnRender(DrawingContext drawingContext)
	{
		// if the dot should not be shown or if the element the adorner is added to is not visible in the UI then do nothing
		if (!_showAdorner || !AdornedElement.IsVisible)
		{
			return;
		}
		
		double xLocation = _horizontalOffset;
		double yLocation = _verticalOffset;

		// The offsets are in the adorned element's coordinates; the dot is a 4-unit radius circle
		// centred there.
		var brush = new SolidColorBrush(Color.FromRgb(91, 204, 253));

		drawingContext.DrawEllipse(brush, null, new Point(xLocation, yLocation), 4, 4);
	}
	
	public void ShowAdorner(bool showAdorner)
	{
		_showAdorner = showAdorner;
		InvalidateVisual();
	}
	
	public void SetHorizontalOffset(double horizontalOffset)
	{
		_horizontalOffset = horizontalOffset;
		InvalidateVisual();
	}
	
	public void SetVerticalOffset(double verticalOffset)
	{
		_verticalOffset = verticalOffset;
		InvalidateVisual();
	}
}
