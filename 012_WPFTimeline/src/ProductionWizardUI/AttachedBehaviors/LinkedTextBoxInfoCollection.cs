/*
 * Concrete FreezableCollection of LinkedTextBoxInfo items that XAML can declare by name.
 */
using System.Windows;

namespace WPFTimeline.ProductionWizardUI.AttachedBehaviors
{
    internal class LinkedTextBoxInfoCollection : FreezableCollection<LinkedTextBoxInfo>
    {
    }
}
