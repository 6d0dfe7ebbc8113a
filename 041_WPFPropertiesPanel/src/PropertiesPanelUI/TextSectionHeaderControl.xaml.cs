/*
 * Code-behind for the text section header, which reuses the shared header base and only loads its
 * XAML in its constructor.
 */
namespace WPFPropertiesPanel.PropertiesPanelUI
{
    /// <summary>
    /// Interaction logic for TextSectionHeaderControl.xaml
    /// </summary>
    public partial class TextSectionHeaderControl : BaseSectionHeaderControl
    {
        public TextSectionHeaderControl()
        {
            InitializeComponent();
        }
    }
}
