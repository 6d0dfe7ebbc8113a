/*
 * Pairs the text shown in a font style combo box with its TextFontStyle value.
 */
namespace WPFCommonFiles.CustomControls
{
	using System.Windows;
	using System.Windows.Controls;
	using Interfaces;
	using DataTypes;

    public class FontStyleComboxItem
    {
        public string DisplayString { get; set; }
        public TextFontStyle textFontStyle{ get; set;}
    }
    
}
