/*
 * Reports whether the project is currently scrolling horizontally.
 */
namespace WPFTimeline.Interfaces;
public interface IProjectPropertiesProvider
{
	bool IsScrollingHorizontally { get; }
}
