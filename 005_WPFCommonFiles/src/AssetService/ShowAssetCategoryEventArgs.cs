/*
 * Prism event whose payload is a category's view model.
 */
using System.Diagnostics.CodeAnalysis;
using Prism.Events;

namespace WPFCommonFiles.AssetService;

[ExcludeFromCodeCoverage]
public class ShowAssetCategoryEventArgs : PubSubEvent<AssetCategoryViewModel>
{
}
