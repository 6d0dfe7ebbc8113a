using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using InteropDependencies.Render;

namespace WPFCamtasia.ToolPanel.Controls
{
    /// <summary>
    /// Base class for preview thumbnail controls.
    /// </summary>
    public class PreviewThumbnailControlBase : UserControl
    {
        #region DependencyProperties

        /// <summary>
        /// Provides a description for the control (shown in the description of the preview control).
        /// </summary>
        public static readonly DependencyProperty ControlNameProperty =
            DependencyProperty.Register("ControlName", typeof(string), typeof(PreviewThumbnailControlBase), new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.AffectsRender, OnControlNamePropertyChanged));

        /// <summary>
        /// Provides a name for the Default video file or effect.
        /// </summary>
        public static readonly DependencyProperty DefaultVideoFileNameProperty =
            DependencyProperty.Register("DefaultVideoFileName", typeof(string), typeof(PreviewThumbnailControlBase), new PropertyMetadata(string.Empty));

        /// <summary>
        /// Provides a name for the Default thumbnail file or effect.
        /// </summary>
        public static readonly DependencyProperty DefaultThumbnailFileNameProperty =
            DependencyProperty.Register("DefaultThumbnailFileName", typeof(string), typeof(PreviewThumbnailControlBase), new PropertyMetadata(string.Empty, OnDefaultThumbnailFileNamePropertyChanged));

        /// <summary>
        /// Indicates the source of the preview video, image, theme or effect.
        /// </summary>
        public static readonly DependencyProperty PreviewSourceLocationProperty =
            DependencyProperty.Register("PreviewSourceLocation", typeof(HoverPreviewSources), typeof(PreviewThumbnailControlBase), new PropertyMetadata(HoverPreviewSources.None));

        /// <summary>
        /// Changes the color of the background behind the preview control.
        /// </summary>
        public static readonly DependencyProperty ControlColorProperty =
            DependencyProperty.Register("ControlColor", typeof(Brush), typeof(PreviewThumbnailControlBase), new PropertyMetadata(new SolidColorBrush(Colors.Black)));

        #endregion

        #region Properties

        /// <summary>
        /// Provides a name for the control that is used for the descriptions in the preview controls.
        /// </summary>
        public virtual string ControlName
        {
            // Reads the value through the dependency property, so a binding, style or animation
            // can supply it instead of the setter; an override that bypasses GetValue would lose
            // those sources.
            get { return ( string ) GetValue(ControlNameProperty); }
            // SetValue raises OnControlNamePropertyChanged only when the new value differs from
            // the old, so setting the same name twice calls the hook once.
            set { SetValue(ControlNameProperty, value); }
        }

        /// <summary>
        /// Provides a name for an video file or effect that cannot not be loaded.
        /// </summary>
        public virtual string DefaultVideoFileName
        {
            // Defaults to an empty string, never null, unless a caller explicitly sets null.
            get { return ( string ) GetValue(DefaultVideoFileNameProperty); }
            set { SetValue(DefaultVideoFileNameProperty, value); }
        }

        /// <summary>
        /// Provides a name for an thumbnail file or effect that cannot not be loaded.
        /// </summary>
        public virtual string DefaultThumbnailFileName
        {
            // Setting this raises OnDefaultThumbnailFileNamePropertyChanged, so a derived class
            // can reload its fallback thumbnail here.
            get { return ( string ) GetValue(DefaultThumbnailFileNameProperty); }
            set { SetValue(DefaultThumbnailFileNameProperty, value); }
        }

        /// <summary>
        /// Specifies the source of the preview video, image, theme or effect.
        /// </summary>
        public virtual HoverPreviewSources PreviewSourceLocation
        {
            // Defaults to HoverPreviewSources.None until a caller sets a source.
            get { return ( HoverPreviewSources ) GetValue(PreviewSourceLocationProperty); }
            set { SetValue(PreviewSourceLocationProperty, value); }
        }

        /// <summary>
        /// Gets or sets the background color of the preview thumbnail.
        /// </summary>
        public virtual Brush ControlColor
        {
            get { return (Brush)GetValue(ControlColorProperty); }
            set { SetValue(ControlColorProperty, value); }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Handler for <see cref="ControlNameProperty"/> property change notification.
        /// </summary>
        protected static void OnControlNamePropertyChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            ((PreviewThumbnailControlBase)sender).OnControlNamePropertyChanged();
        }

        /// <summary>
        /// Hook for handling <see cref="ControlNameProperty"/> property change notification.
        /// Override this method to implement custom behavior.
        /// </summary>
        protected virtual void OnControlNamePropertyChanged()
        {
        }

        /// <summary>
        /// Handler for <see cref="DefaultThumbnailFileNameProperty"/> property change notification.
        /// </summary>
        protected static void OnDefaultThumbnailFileNamePropertyChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            ((PreviewThumbnailControlBase)sender).OnDefaultThumbnailFileNamePropertyChanged();
        }

        /// <summary>
        /// Hook for handling <see cref="DefaultThumbnailFileNameProperty"/> property change notification.
        /// Override this method to implement custom behavior.
        /// </summary>
        protected virtual void OnDefaultThumbnailFileNamePropertyChanged()
        {
        }
        #endregion
    }
}
