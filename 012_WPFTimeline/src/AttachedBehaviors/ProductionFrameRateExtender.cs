/*
 * Fills a ComboBox with frame rate choices when it first loads: a fixed list, then the options
 * from the first registered IProductionFrameRateProviderModule. The feature provider is either the
 * shared FeatureProvider.Instance or one passed in, and the Loaded handler removes itself, so the
 * list is built once per attach.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Interactivity;
using System.Windows.Controls;
using ObsaDex.ExtensibilityFramework.Composition;
using WPFCommonFiles.Extensibility;
using NeverTranslateNS;

namespace WPFTimeline.AttachedBehaviors
{
    public class ProductionFrameRateExtender : Behavior<ComboBox>
    {
        private readonly IFeatureProvider _featureProvider;

        /// <summary>
        /// Display order: the localized resource string comes first, then nine numeric strings, and
        /// module options always follow these.
        /// </summary>
        private readonly string[] _defaultFrameRateOptions = { 
                  WPFElementsRes.Properties.Resources.IDS_Nuevo_Automatic, 
                  NeverTranslateClass.NeverTranslate("1"),
				  NeverTranslateClass.NeverTranslate("2"),
                  NeverTranslateClass.NeverTranslate("3"), 
                  NeverTranslateClass.NeverTranslate("5"), 
                  NeverTranslateClass.NeverTranslate("6"), 
                  NeverTranslateClass.NeverTranslate("10"), 
                  NeverTranslateClass.NeverTranslate("15"), 
                  NeverTranslateClass.NeverTranslate("30"), 
                  NeverTranslateClass.NeverTranslate("60") };

        public ProductionFrameRateExtender()
        {
            _featureProvider = FeatureProvider.Instance;
        }

        public ProductionFrameRateExtender(IFeatureProvider provider)
        {
            _featureProvider = provider ?? throw new ArgumentNullException(nameof(provider));
        }

        protected override void OnAttached()
        {
            AssociatedObject.Loaded += OnLoaded;
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // This drops any items declared in markup, and WPF throws here if the ComboBox has an
            // ItemsSource.
            AssociatedObject.Items.Clear();
            foreach (var option in _defaultFrameRateOptions)
            {
                AssociatedObject.Items.Add(option);
            }

            var frameRateOptionsModules = _featureProvider.GetModules<IProductionFrameRateProviderModule>();
            // Only the first module contributes; with no modules, the fixed list stands alone.
            if (frameRateOptionsModules.Count() > 0)
            {
                var moduleFrameRateOptions = frameRateOptionsModules.First();
                foreach (var frameRateOption in moduleFrameRateOptions.GetFrameRateOptions())
                {
                    AssociatedObject.Items.Add(frameRateOption);
                }
            }
            // Later Loaded events, such as after the ComboBox re-enters the visual tree, leave the
            // items as they were built.
            AssociatedObject.Loaded -= OnLoaded;
        }
    }
}
