/*
 * Code-behind for the EditInAudiateCard UserControl; its constructor only calls
 * InitializeComponent to load the XAML, and this part adds no other logic.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using WPFCommonControls.ExtensionMethods;

namespace WPFCommonFiles.Audiate
{
	/// <summary>
	/// Interaction logic for EditInAudiateCard.xaml
	/// </summary>
	public partial class EditInAudiateCard : UserControl
	{
		public EditInAudiateCard()
		{
			InitializeComponent();
		}
	}
}
