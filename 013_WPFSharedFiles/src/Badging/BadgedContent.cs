/*
 * Content control that shows its normal content plus a badge whose container, the template's
 * PART_Badge border, is shown or collapsed by IsBadgeVisible. Visibility is pushed into the border
 * from two places: the property callback once the template exists, and OnApplyTemplate, which
 * catches up with any value set earlier.
 */
using NeverTranslateNS;
using System.Windows;
using System.Windows.Controls;

namespace WPFSharedFiles.Badging;

[TemplatePart(Name = "PART_Badge", Type = typeof(Border))]
public class BadgedContent : ContentControl
{
  public static readonly DependencyProperty BadgeNameProperty
      = DependencyProperty.Register("BadgeName", typeof(string), typeof(BadgedContent));

  public static readonly DependencyProperty IsBadgeVisibleProperty
      = DependencyProperty.Register("IsBadgeVisible", typeof(bool), typeof(BadgedContent), new PropertyMetadata(true, OnIsBadgeVisibleChanged));

  public static readonly DependencyProperty BadgeContentProperty
      = DependencyProperty.Register("BadgeContent", typeof(object), typeof(BadgedContent));

  private Border _partBadge = null;

  public string BadgeName
  {
    get => (string) GetValue(BadgeNameProperty);
    set => SetValue(BadgeNameProperty, value);
  }

  /// <summary>
  /// Before the template is applied the border is null and the change is dropped here;
  /// OnApplyTemplate applies the current value later.
  /// </summary>
  private static void OnIsBadgeVisibleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
  {
    if (d is BadgedContent badgedContent && badgedContent._partBadge != null)
    {
      if (e.NewValue is bool isBadgeVisible)
      {
        badgedContent._partBadge.Visibility = isBadgeVisible ? Visibility.Visible : Visibility.Collapsed;
      }
    }
  }

  public bool IsBadgeVisible
  {
    get => (bool) GetValue(IsBadgeVisibleProperty);
    set => SetValue(IsBadgeVisibleProperty, value);
  }

  public object BadgeContent
  {
    get => GetValue(BadgeContentProperty);
    set => SetValue(BadgeContentProperty, value);
  }

  static BadgedContent()
  {
    // Makes WPF look up the theme style keyed by this type, which supplies the template.
    DefaultStyleKeyProperty.OverrideMetadata(typeof(BadgedContent), new FrameworkPropertyMetadata(typeof(BadgedContent)));
  }

  public BadgedContent()
      : base()
  {
    BadgeContent = new Controls.NewBadge();
  }

  public override void OnApplyTemplate()
  {
    base.OnApplyTemplate();

    // A template with no PART_Badge leaves the field null and visibility changes have no effect; a
    // part of another element type makes this cast throw.
    _partBadge = (Border) GetTemplateChild(NeverTranslateClass.NeverTranslate("PART_Badge"));
    if (_partBadge != null)
    {
      _partBadge.Visibility = IsBadgeVisible ? Visibility.Visible : Visibility.Collapsed;
    }
  }
}
