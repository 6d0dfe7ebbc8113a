/*
 * A freezable collection type that lets LinkedTextBoxInfo items be listed in XAML.
 */
using System.Windows;

namespace WPFCommonFiles.AttachedBehaviors
{
	public class LinkedTextBoxInfoCollection : FreezableCollection<LinkedTextBoxInfo>
	{
	}
}
