/*
 * Delegate type that decides whether a logo file name is acceptable.
 */
namespace Theming
{
    public delegate bool LogoValidatorFunction(string fileName);
}
