/*
 * Parameterless delegate returning a bool, letting callers inject the toast support check.
 */
namespace Notifications
{
	public delegate bool SupportsWindowsToastsFunction();
}
