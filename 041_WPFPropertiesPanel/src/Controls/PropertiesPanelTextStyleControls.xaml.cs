/*
 * Code-behind for a text style control that adds two dependency properties. SliderColor defaults
 * to a color read from the application resources when the type initialises. FreezeTypeCategory
 * defaults to FreezeType.None.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using NeverTranslateNS;
using WPFCommonFiles.AttachedProperties;
using WPFCommonFiles.ViewModel;
using FreezeType = InteropDependencies.Project.FreezeType;

namespace WPFPropertiesPanel.Controls
{
	public partial class PropertiesPanelTextStyleControls
	{
		// ReSharper disable once UnusedMember.Global
		public PropertiesPanelTextStyleControls()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The default is read only once, when the type initialises, so Application.Current must
		/// exist and the resource must already be present. A missing or non-Color entry makes the
		/// cast throw, and type initialisation fails.
		/// </summary>
		public static readonly DependencyProperty SliderColorProperty =
			DependencyProperty.Register("SliderColor", typeof(Color), typeof(PropertiesPanelTextStyleControls), new PropertyMetadata((Color)Application.Current.Resources[NeverTranslateClass.NeverTranslate("InputPrimaryColor")]));

		public Color SliderColor
		{
			get
			{
				return (Color)GetValue(SliderColorProperty);
			}
			set
			{
				SetValue(SliderColorProperty, value);
			}
		}

		public static readonly DependencyProperty FreezeTypeCategoryProperty;
		/// <summary>
		/// FreezeTypeCategoryProperty is registered here, not in a field initializer, but it is
		/// still registered once per type before any instance uses it.
		/// </summary>
		static PropertiesPanelTextStyleControls()
		{
			FreezeTypeCategoryProperty = DependencyProperty.Register("FreezeTypeCategory", typeof(FreezeType), typeof(PropertiesPanelTextStyleControls), new PropertyMetadata(FreezeType.None));
		}

		public FreezeType FreezeTypeCategory
		{
			get
			{
				return (FreezeType)GetValue(FreezeTypeCategoryProperty);
			}
			set
			{
				SetValue(FreezeTypeCategoryProperty, value);
			}
		}
	}
}
