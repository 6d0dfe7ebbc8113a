/*
 * Builds the pieces of a properties-panel tab for quick properties from a factory taken from the
 * constructor's context. The factory creates the tab content, the section header and the tab item.
 * A QuickPropertiesViewModel gathers the content, the header and the tooltip text, and it becomes
 * the tab item's data context. Header and TabItem then hand the created header and tab item to the
 * panel.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using ObsaDex.ExtensibilityFramework;
using WPFPropertiesPanel.Extensibility;
using WPFElementsRes.Properties;

namespace WPFCamtasia.Features.QuickProperties
{
    public class QuickPropertiesTabModule : IPropertiesPanelTabModule, IFeatureModule
    {
        protected UIElement PropertiesTab { get; set; }
        protected TabItem TabControl { get; set; }
        protected Grid SectionHeaderControl { get; set; }

        public QuickPropertiesViewModel QuickPropertiesVM { get; set; }

        public object Header
        {
            get { return SectionHeaderControl; }
        }

        public object HeaderToolTip
        {
            get { return Resources.IDS_Tooltip_Quick_Properties_Editing; }
        }

        public TabItem TabItem
        {
            get { return TabControl; }
        }

        public QuickPropertiesTabModule(ICreateQuickPropertiesContext tabFactoryContext)
        {
            if (tabFactoryContext == null)
            {
                throw new ArgumentNullException("tabFactoryContext");
            }
            IQuickPropertiesTabFactory tabFactory = tabFactoryContext.GetTabFactory();

            PropertiesTab = tabFactory.CreateTabUIElement();
            SectionHeaderControl = tabFactory.CreateSectionHeaderControl();
            // HeaderToolTip is read here, so the view model holds the resource string that is
            // current when the module is built.
            QuickPropertiesVM=new QuickPropertiesViewModel
            {
                Header = SectionHeaderControl,
                TabHeaderToolTip = HeaderToolTip,
                TabContent = PropertiesTab
            };

            TabControl = tabFactory.CreateExtensionTabItem();
            // The factory may return no tab item; TabItem is then null and no data context is set.
            if (TabControl != null)
            {
                TabControl.DataContext = QuickPropertiesVM;
            }
        }
    }
}
