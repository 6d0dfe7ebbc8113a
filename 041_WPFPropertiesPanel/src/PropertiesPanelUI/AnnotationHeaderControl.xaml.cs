/*
 * Annotation section header that only loads its markup on top of the shared header base.
 */
using System.Windows;
using System.Windows.Controls;

namespace WPFPropertiesPanel.PropertiesPanelUI
{
    public partial class AnnotationHeaderControl : BaseSectionHeaderControl
    {
        public AnnotationHeaderControl()
        {
            InitializeComponent();
        }
    }
}
