/*
 * Chooses the data template for each list item: ShowAllAssetsViewModel items get
 * ShowAllDataTemplate, and every other item, including null, gets AssetDataTemplate.
 */
using System.Windows;
using System.Windows.Controls;

namespace WPFCommonFiles.AssetService
{
    public class AssetItemTemplateSelector : DataTemplateSelector
    {
        public DataTemplate AssetDataTemplate { get; set; }
        public DataTemplate ShowAllDataTemplate { get; set; }
        
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            switch (item)
            {
                case ShowAllAssetsViewModel _: return ShowAllDataTemplate;
                default: return AssetDataTemplate;
            }
        }
    }
}
