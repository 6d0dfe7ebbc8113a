/*
 * Base user control that declares the dependency properties shared by the hover preview controls:
 * a name, video and thumbnail strings, a preview source location and a color brush. Each of the
 * three string properties registers a static change callback that casts the sender and forwards to
 * an empty virtual instance hook. Subclasses react to a change by overriding the hook, and
 * HoverPreviewControlBase uses the thumbnail hook to reload its image.
 */
using System.Windows;
using System.Windows.Controls;
using WPFCommonFiles.DataTypes;
using HoverPreviewSources = InteropDependencies.Render.HoverPreviewSources;
namespace WPFCommonFiles.Controls
{
    public class PreviewThumbnailControlBase : UserControl
    {
        /// <summary>
        /// AffectsRender makes a change to the name invalidate rendering as well as calling the
        /// change hook.
        /// </summary>
        public static readonly DependencyProperty ControlNameProperty =
            DependencyProperty.Register("ControlName",
            typeof(string),
            typeof(PreviewThumbnailControlBase),
            new FrameworkPropertyMetadata(
                string.Empty,
                FrameworkPropertyMetadataOptions.AffectsRender,
                OnControlNamePropertyChanged));
        public virtual string ControlName
        {
            get { return (string)GetValue(ControlNameProperty); }
            set { SetValue(ControlNameProperty, value); }
        }
        /// <summary>
        /// Static callbacks cannot be overridden, so each forwards to the virtual hook below.
        /// </summary>
        protected static void OnControlNamePropertyChanged(object sender,
            DependencyPropertyChangedEventArgs e)
        {
            ((PreviewThumbnailControlBase)sender).OnControlNamePropertyChanged();
        }
        /// <summary>
        /// Empty by default; overrides run after the new value is already stored.
        /// </summary>
        protected virtual void OnControlNamePropertyChanged()
        {}
        public static readonly DependencyProperty ControlPreviewVideoProperty =
            DependencyProperty.Register("ControlPreviewVideo",
            typeof(string),
            typeof(PreviewThumbnailControlBase),
            new PropertyMetadata(string.Empty, OnControlPreviewVideoPropertyChanged));
        public virtual string ControlPreviewVideo
        {
            get { return (string)GetValue(ControlPreviewVideoProperty); }
            set { SetValue(ControlPreviewVideoProperty, value); }
        }
        protected static void OnControlPreviewVideoPropertyChanged(object sender,
            DependencyPropertyChangedEventArgs e)
        {
            ((PreviewThumbnailControlBase)sender).OnControlPreviewVideoPropertyChanged();
        }
        protected virtual void OnControlPreviewVideoPropertyChanged()
        {}
        /// <summary>
        /// With string.Empty as the default, the thumbnail name is never null unless null is set
        /// explicitly.
        /// </summary>
        public static readonly DependencyProperty ControlPreviewThumbnailProperty =
            DependencyProperty.Register("ControlPreviewThumbnail",
            typeof(string),
            typeof(PreviewThumbnailControlBase),
            new PropertyMetadata(string.Empty, OnControlPreviewThumbnailPropertyChanged));
        public virtual string ControlPreviewThumbnail
        {
            get { return (string)GetValue(ControlPreviewThumbnailProperty); }
            set { SetValue(ControlPreviewThumbnailProperty, value); }
        }
        protected static void OnControlPreviewThumbnailPropertyChanged(object sender,
            DependencyPropertyChangedEventArgs e)
        {
            ((PreviewThumbnailControlBase)sender).OnControlPreviewThumbnailPropertyChanged();
        }
        /// <summary>
        /// HoverPreviewControlBase overrides this to rebuild its thumbnail path and reload the
        /// image.
        /// </summary>
        protected virtual void OnControlPreviewThumbnailPropertyChanged()
        { }
        /// <summary>
        /// Has no change callback; HoverPreviewControlBase reads it only while resolving its media
        /// folder, so a later change does not move a folder that is already cached.
        /// </summary>
        public static readonly DependencyProperty PreviewSourceLocationProperty =
            DependencyProperty.Register("PreviewSourceLocation", typeof(HoverPreviewSources), typeof(PreviewThumbnailControlBase),
            new PropertyMetadata(HoverPreviewSources.Unknown));
        public virtual HoverPreviewSources PreviewSourceLocation
        {
            get { return (HoverPreviewSources)GetValue(PreviewSourceLocationProperty); }
            set { SetValue(PreviewSourceLocationProperty, value); }
        }
        /// <summary>
        /// The registered type is Brush, matching the wrapper, so any kind of Brush can be set.
        /// </summary>
        public static readonly DependencyProperty ControlColorProperty =
            DependencyProperty.Register("ControlColor", typeof(System.Windows.Media.Brush), typeof(PreviewThumbnailControlBase),
            new PropertyMetadata(new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Black)));
        /// <summary>
        /// The black default brush in the metadata is a single object shared by every instance that
        /// does not set its own.
        /// </summary>
        public virtual System.Windows.Media.Brush ControlColor
        {
            get { return (System.Windows.Media.Brush)GetValue(ControlColorProperty); }
            set { SetValue(ControlColorProperty, value); }
        }
    }
}
