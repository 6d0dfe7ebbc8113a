/*
 * Delegate type for writing a text string to a given path.
 */
namespace IdentityIntegration.ViewModels
{
	public delegate void WriteAllTextFunction(string path, string contents);
}
