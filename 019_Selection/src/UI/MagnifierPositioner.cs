using System.Windows;
using ObsaDex.Win32;

namespace Selection.UI;

/// <summary>
/// Works out where the magnifier, its underlay, the size text and the help text go around the
/// crosshairs so that the whole group fits on the monitor.
/// </summary>
public class MagnifierPositioner
{
    /// <summary>
    /// All inputs and outputs share the canvas coordinate space of crosshairsPoint and
    /// monitorBoundsRect; each out rect is assigned on every path.
    /// </summary>
    public void GetMagnifierPosition(
		Point crosshairsPoint, // this is the relative mouse position on the canvas
		Point crosshairsAnchorPoint, // this is the relative mouse position on the canvas before the latest move was made (started in the center)
		Size magnifierSize, // this is the size of the magnifier itself
		Size magnifierPadding, // this is the padding designed between the camper and the help text
		Size helpTextSize, // this is the size of the text displayed in the magnifier
		Size helpPadding, // this is the padding around the help text
		Size magnifierTextSize, // this is the size of the width and height text
		double magnifierTextContainerHeight, // this is the height of the container that holds the width and height text
		Rect monitorBoundsRect, // this is the area of the screen that contains our full display
		
		out MagnifierOrientation outOrientation, // this is the magnifier to help text orientation
		out Rect outMagnifierUnderlayRect, // this is where the magnifier underlay rect needs to be
		out Rect outMagnifierRect, // this is where the magnifier rect needs to be -- the camper portion
		out Rect outHelpTextRect, // this is where the help text needs to be -- the explainer portion
		out Rect outDimensionsTextRect) // this is where the height x width text need to be
	{
		// NoQuadrant never equals any of the quadrants tested below, so without a usable anchor
		// the first corner that fits always wins.
		PositioningQuadrant positioningQuadrant = PositioningQuadrant.NoQuadrant;

		// Positive infinity in either anchor coordinate means there is no previous point, so the
		// direction of movement is unknown.
		if (!double.IsPositiveInfinity(crosshairsAnchorPoint.X) && !double.IsPositiveInfinity(crosshairsAnchorPoint.Y))
		{
			// Zero horizontal movement counts as moving right, and zero vertical movement counts
			// as moving down.
			if (crosshairsPoint.X - crosshairsAnchorPoint.X >= 0)
				positioningQuadrant = crosshairsPoint.Y - crosshairsAnchorPoint.Y < 0 ? PositioningQuadrant.TopRight : PositioningQuadrant.BottomRight;
			else
				positioningQuadrant = crosshairsPoint.Y - crosshairsAnchorPoint.Y < 0 ? PositioningQuadrant.TopLeft : PositioningQuadrant.BottomLeft;
		}

		// Width is the larger of magnifier plus padding and help text plus padding. Height stacks
		// magnifier, padding, size-text container and help text. For example, a 100x100 magnifier
		// with 10x10 padding, 20 container height and 120x16 help text with 8x8 padding needs 120
		// wide by 154 tall.
		Size desiredSize = magnifierSize;
		desiredSize.Width += magnifierPadding.Width;
		desiredSize.Width = Math.Max(helpTextSize.Width + helpPadding.Width, desiredSize.Width);
		desiredSize.Height += magnifierPadding.Height;
		desiredSize.Height += magnifierTextContainerHeight;
		desiredSize.Height += helpTextSize.Height + helpPadding.Height;

		bool COULD_DISPLAY_BOTTOM_LEFT = false;
		bool COULD_DISPLAY_BOTTOM_RIGHT = false;
		bool COULD_DISPLAY_TOP_LEFT = false;
		bool COULD_DISPLAY_TOP_RIGHT = false;

		// Each flag tests whether the full desired box fits on that side of the crosshairs within
		// the monitor. Several flags can be true at once.
		if (monitorBoundsRect.Left + desiredSize.Width <= crosshairsPoint.X &&
			monitorBoundsRect.Bottom - desiredSize.Height >= crosshairsPoint.Y)
			COULD_DISPLAY_BOTTOM_LEFT = true;

		if (monitorBoundsRect.Right - desiredSize.Width >= crosshairsPoint.X &&
			monitorBoundsRect.Top + desiredSize.Height <= crosshairsPoint.Y)
			COULD_DISPLAY_TOP_RIGHT = true;

		if (monitorBoundsRect.Left + desiredSize.Width <= crosshairsPoint.X &&
			monitorBoundsRect.Top + desiredSize.Height <= crosshairsPoint.Y)
			COULD_DISPLAY_TOP_LEFT = true;

		if (monitorBoundsRect.Right - desiredSize.Width >= crosshairsPoint.X &&
			monitorBoundsRect.Bottom - desiredSize.Height >= crosshairsPoint.Y)
			COULD_DISPLAY_BOTTOM_RIGHT = true;

		// Corners are tried in the order bottom-left, bottom-right, top-right, top-left. A corner
		// that matches the movement quadrant is passed over while a later corner still fits, so
		// the group does not sit where the pointer is heading.
		if (COULD_DISPLAY_BOTTOM_LEFT && (
			(positioningQuadrant != PositioningQuadrant.BottomLeft) || !(COULD_DISPLAY_BOTTOM_RIGHT || COULD_DISPLAY_TOP_LEFT || COULD_DISPLAY_TOP_RIGHT)))
		{
			// For the lower corners the help text sits just below the crosshairs, and the
			// magnifier sits below the help text.
			outMagnifierRect = new(
				crosshairsPoint.X - magnifierPadding.Width - magnifierSize.Width,
				crosshairsPoint.Y + helpTextSize.Height + helpPadding.Height + magnifierPadding.Height,
				magnifierSize.Width, magnifierSize.Height );
			// The underlay starts halfway down the magnifier and extends past its bottom by the
			// size-text container height.
			outMagnifierUnderlayRect = new(
				crosshairsPoint.X - magnifierPadding.Width - magnifierSize.Width,
				crosshairsPoint.Y + helpTextSize.Height + helpPadding.Height + magnifierPadding.Height + magnifierSize.Height/2,
				magnifierSize.Width, magnifierSize.Height / 2 + magnifierTextContainerHeight);
			// The size text is centred horizontally under the magnifier and vertically within its
			// container.
			outDimensionsTextRect = new(
				crosshairsPoint.X - magnifierPadding.Width - magnifierSize.Width + (magnifierSize.Width - magnifierTextSize.Width) / 2,
				crosshairsPoint.Y + helpTextSize.Height + helpPadding.Height + magnifierPadding.Height + magnifierSize.Height + (magnifierTextContainerHeight - magnifierTextSize.Height) / 2,
				magnifierTextSize.Width, magnifierTextSize.Width);
			// TopDown means help text on top and magnifier below it.
			outOrientation = MagnifierOrientation.TopDown;

			outHelpTextRect = new(
				crosshairsPoint.X - helpTextSize.Width - helpPadding.Width,
				crosshairsPoint.Y + helpPadding.Height,
				helpTextSize.Width, helpTextSize.Height);
		}
		else if (COULD_DISPLAY_BOTTOM_RIGHT && (
			(positioningQuadrant != PositioningQuadrant.BottomRight) || !(COULD_DISPLAY_TOP_LEFT || COULD_DISPLAY_TOP_RIGHT)))
		{
			outMagnifierRect = new(
				crosshairsPoint.X + magnifierPadding.Width,
				crosshairsPoint.Y + helpTextSize.Height + helpPadding.Height + magnifierPadding.Height,
				magnifierSize.Width, magnifierSize.Height);
			outMagnifierUnderlayRect = new(
				crosshairsPoint.X + magnifierPadding.Width,
				crosshairsPoint.Y + helpTextSize.Height + helpPadding.Height + magnifierPadding.Height + magnifierSize.Height / 2, 
				magnifierSize.Width, magnifierSize.Height / 2 + magnifierTextContainerHeight);
			outDimensionsTextRect = new(
				crosshairsPoint.X + magnifierPadding.Width + (magnifierSize.Width - magnifierTextSize.Width) / 2,
				crosshairsPoint.Y + helpTextSize.Height + helpPadding.Height + magnifierPadding.Height + magnifierSize.Height + (magnifierTextContainerHeight - magnifierTextSize.Height) / 2,
				magnifierTextSize.Width, magnifierTextSize.Width);
			outOrientation = MagnifierOrientation.TopDown;

			outHelpTextRect = new(
				crosshairsPoint.X + helpPadding.Width,
				crosshairsPoint.Y + helpPadding.Height,
				helpTextSize.Width + helpPadding.Width, helpTextSize.Height);
		}
		else if (COULD_DISPLAY_TOP_RIGHT && ((positioningQuadrant != PositioningQuadrant.TopRight) || !COULD_DISPLAY_TOP_LEFT))
		{
			// For the upper corners everything is mirrored above the crosshairs: help text
			// directly above, then the magnifier, then the size-text container on top.
			outMagnifierRect = new(
				crosshairsPoint.X + magnifierPadding.Width,
				crosshairsPoint.Y - helpTextSize.Height - helpPadding.Height - magnifierPadding.Height - magnifierSize.Height,
				magnifierSize.Width, magnifierSize.Height);
			outMagnifierUnderlayRect = new(
				crosshairsPoint.X + magnifierPadding.Width,
				crosshairsPoint.Y - helpTextSize.Height - helpPadding.Height - magnifierPadding.Height - magnifierSize.Height - magnifierTextContainerHeight,
				magnifierSize.Width, magnifierSize.Height / 2 + magnifierTextContainerHeight);
			outDimensionsTextRect = new(
				crosshairsPoint.X + magnifierPadding.Width + (magnifierSize.Width - magnifierTextSize.Width) / 2,
				crosshairsPoint.Y - helpTextSize.Height - helpPadding.Height - magnifierPadding.Height - magnifierSize.Height - magnifierTextContainerHeight + (magnifierTextContainerHeight - magnifierTextSize.Height) / 2,
				magnifierTextSize.Width, magnifierTextSize.Width);
			// BottomUp means the magnifier is above and the help text below it, nearest the
			// crosshairs.
			outOrientation = MagnifierOrientation.BottomUp;

			outHelpTextRect = new(
				crosshairsPoint.X + helpPadding.Width,
				crosshairsPoint.Y - helpTextSize.Height - helpPadding.Height,
				helpTextSize.Width, helpTextSize.Height);
		}
		else
		{
			outMagnifierRect = new(
				crosshairsPoint.X - magnifierPadding.Width - magnifierSize.Width,
				crosshairsPoint.Y - helpTextSize.Height - helpPadding.Height - magnifierPadding.Height - magnifierSize.Height,
				magnifierSize.Width, magnifierSize.Height);
			outMagnifierUnderlayRect = new(
				crosshairsPoint.X - magnifierPadding.Width - magnifierSize.Width,
				crosshairsPoint.Y - helpTextSize.Height - helpPadding.Height - magnifierPadding.Height - magnifierSize.Height - magnifierTextContainerHeight,
				magnifierSize.Width, magnifierSize.Height / 2 + magnifierTextContainerHeight);
			outDimensionsTextRect = new(
				crosshairsPoint.X - magnifierPadding.Width - magnifierSize.Width + (magnifierSize.Width - magnifierTextSize.Width) / 2,
				crosshairsPoint.Y - helpTextSize.Height - helpPadding.Height - magnifierPadding.Height - magnifierSize.Height - magnifierTextContainerHeight + (magnifierTextContainerHeight - magnifierTextSize.Height) / 2,
				magnifierTextSize.Width, magnifierTextSize.Height + magnifierTextSize.Width);
			outOrientation = MagnifierOrientation.BottomUp;

			outHelpTextRect = new(
				crosshairsPoint.X - helpTextSize.Width - helpPadding.Width,
				crosshairsPoint.Y - helpTextSize.Height - helpPadding.Height,
				helpTextSize.Width, helpTextSize.Height);
		}
	}
}
