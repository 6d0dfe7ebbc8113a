/*
 * A base user control that holds a preview thumbnail's settings as dependency properties, so
 * derived controls and XAML bindings can set and read them. Changes to ControlName and
 * DefaultThumbnailFileName go through static callbacks. Each callback casts the sender back to
 * this type and calls a protected virtual hook, which is empty here, so a subclass reacts by
 * overriding that hook. The other properties only store values and raise no hook.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using InteropDependencies.Render;

namespace WPFCommonFiles.ToolPanel
{
  public class PreviewThumbnailControlBase : UserControl
  {
    /// <summary>
    /// Registered with AffectsRender, so a new name also invalidates rendering of the control. The
    /// default is an empty string.
    /// </summary>
    public static readonly DependencyProperty ControlNameProperty = DependencyProperty.Register("ControlName", typeof(string), typeof(PreviewThumbnailControlBase), new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.AffectsRender, OnControlNamePropertyChanged));

    /// <summary>
    /// XAML and bindings set the value through SetValue directly and skip this CLR wrapper.
    /// Overriding the wrapper therefore does not see those changes; override the hook instead.
    /// </summary>
    public virtual string ControlName
    {
      get { return (string) GetValue(ControlNameProperty); }
      set { SetValue(ControlNameProperty, value); }
    }

    /// <summary>
    /// The cast expects the property to change on an instance of this control or a subclass, which
    /// holds because the property is registered with this type as owner.
    /// </summary>
    protected static void OnControlNamePropertyChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
      ((PreviewThumbnailControlBase) sender).OnControlNamePropertyChanged();
    }

    /// <summary>
    /// WPF calls the hook after the new value is stored, so GetValue inside an override already
    /// returns the new name.
    /// </summary>
    protected virtual void OnControlNamePropertyChanged()
    {
    }


    /// <summary>
    /// This property has no change callback, so setting it runs no hook; code that needs it reads
    /// it when used.
    /// </summary>
    public static readonly DependencyProperty DefaultVideoFileNameProperty = DependencyProperty.Register("DefaultVideoFileName", typeof(string), typeof(PreviewThumbnailControlBase), new PropertyMetadata(string.Empty));

    public virtual string DefaultVideoFileName
    {
      get { return (string) GetValue(DefaultVideoFileNameProperty); }
      set { SetValue(DefaultVideoFileNameProperty, value); }
    }


    public static readonly DependencyProperty DefaultThumbnailFileNameProperty = DependencyProperty.Register("DefaultThumbnailFileName", typeof(string), typeof(PreviewThumbnailControlBase), new PropertyMetadata(string.Empty, OnDefaultThumbnailFileNamePropertyChanged));

    public virtual string DefaultThumbnailFileName
    {
      get { return (string) GetValue(DefaultThumbnailFileNameProperty); }
      set { SetValue(DefaultThumbnailFileNameProperty, value); }
    }

    protected static void OnDefaultThumbnailFileNamePropertyChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
      ((PreviewThumbnailControlBase) sender).OnDefaultThumbnailFileNamePropertyChanged();
    }

    protected virtual void OnDefaultThumbnailFileNamePropertyChanged()
    {
    }


    /// <summary>
    /// The default is Unknown until a source is set.
    /// </summary>
    public static readonly DependencyProperty PreviewSourceLocationProperty = DependencyProperty.Register("PreviewSourceLocation", typeof(HoverPreviewSources), typeof(PreviewThumbnailControlBase), new PropertyMetadata(HoverPreviewSources.Unknown));

    public virtual HoverPreviewSources PreviewSourceLocation
    {
      get { return (HoverPreviewSources) GetValue(PreviewSourceLocationProperty); }
      set { SetValue(PreviewSourceLocationProperty, value); }
    }

    /// <summary>
    /// Registered as Brush, matching the CLR wrapper, so any Brush subclass can be set.
    /// </summary>
    public static readonly DependencyProperty ControlColorProperty = DependencyProperty.Register("ControlColor", typeof(Brush), typeof(PreviewThumbnailControlBase), new PropertyMetadata(new SolidColorBrush(Colors.Black)));

    public virtual Brush ControlColor
    {
      get { return (Brush) GetValue(ControlColorProperty); }
      set { SetValue(ControlColorProperty, value); }
    }
  }
}
