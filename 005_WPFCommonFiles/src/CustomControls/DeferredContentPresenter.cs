/*
 * Delays building its content from a DataTemplate until the control first becomes visible, then
 * keeps that content. The visibility handler queues a load at DataBind priority, and the load runs
 * only once, after which the handler is detached.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Threading;

namespace WPFCommonFiles.CustomControls;

[ContentProperty(nameof(DeferredContentTemplate))]
public class DeferredContentPresenter : ContentControl
{
  public static readonly DependencyProperty DeferredContentTemplateProperty = DependencyProperty.Register(nameof(DeferredContentTemplate), typeof(DataTemplate), typeof(DeferredContentPresenter));

  private bool _isContentLoaded;

  public DataTemplate DeferredContentTemplate
  {
    get => (DataTemplate)GetValue(DeferredContentTemplateProperty);
    set => SetValue(DeferredContentTemplateProperty, value);
  }

  public DeferredContentPresenter()
  {
    IsVisibleChanged += OnIsVisibleChanged;
    IsTabStop = false;
  }

  private void OnIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
  {
    if (IsVisible)
    {
      Dispatcher.BeginInvoke((Action)(() =>
      {
        // Checks visibility again when the queued call runs, since the control may have been
        // hidden in the meantime.
        if (IsVisible)
        {
          LoadContent();
        }
      }), DispatcherPriority.DataBind);
    }
  }

  private void LoadContent()
  {
    // A null template returns before the handler is detached, so a later visibility change can
    // retry the load.
    if (_isContentLoaded || DeferredContentTemplate == null)
    {
      return;
    }

    Content = DeferredContentTemplate.LoadContent();
    _isContentLoaded = true;
    IsVisibleChanged -= OnIsVisibleChanged;
  }
}
