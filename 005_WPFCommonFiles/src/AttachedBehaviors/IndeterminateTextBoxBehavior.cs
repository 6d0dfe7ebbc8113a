/*
 * Replaces a TextBox's text with a resource string whenever the trimmed text parses as a 16-bit
 * integer equal to -1.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Microsoft.Xaml.Behaviors;

namespace WPFCommonFiles.AttachedBehaviors
{
	public class IndeterminateTextBoxBehavior : Behavior<TextBox>
	{
		protected override void OnAttached()
		{
			AssociatedObject.TextChanged += new TextChangedEventHandler(AdjustText);
		}

		private void AdjustText(object sender, EventArgs args)
		{
			short val;
			// Because the text is parsed as Int16, " -1 " matches, while "-1.0" or any number
			// beyond 32767 fails the parse and is left alone.
			if( Int16.TryParse(AssociatedObject.Text.Trim(), out val) && val == -1 )
			{
				var oldBinding = new Binding(AssociatedObject.Text);
				AssociatedObject.Text = WPFElementsRes.Properties.Resources.IDS_Project_Dimension_Original_Recording_Dimension_Value;
				oldBinding.StringFormat = AssociatedObject.Text;
			}
		}
	}
}
