/*
 * Prism event whose payload is a search Filter.
 */
using System.Diagnostics.CodeAnalysis;
using Prism.Events;

namespace WPFCommonFiles.AssetService;

[ExcludeFromCodeCoverage]
public class ShowAllCategoriesWithSearchEventArgs : PubSubEvent<WPFCommonFiles.AssetService.Filter>
{
}
