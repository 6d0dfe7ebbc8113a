/*
 * Tag view for this assembly that also exposes the associated resource's name as a string.
 */
using Newtonsoft.Json;

namespace Theming.Model
{
    internal interface IThemeTagInternal<T> : IThemeTag<T>
    {
        string AssociatedResource { get; }
    }
}
