using System.Windows;
using System.Windows.Documents;
using Microsoft.Xaml.Behaviors;

namespace WPFCommonFiles.Onboarding;

/// <summary>
/// Because of threading issues, can't bind to DataContext, so instead bind to ShowAdorner properties in Behavior.
/// This allows two states for the onboarding tour: Showing the onboarding dots and not showing the onboarding dots
/// These are shared with the buttons to have the onboarding button show and hide the onboarding dots
/// </summary>
public class OnboardingAdornerBehavior : Behavior<FrameworkElement>
{
	private OnboardingAdorner? _adorner;

	/// <summary>
	/// Defaults to true, so dots show unless a binding turns them off.
	/// </summary>
	public static readonly DependencyProperty ShowAdornerProperty = DependencyProperty.Register("ShowAdorner", typeof(bool), typeof(OnboardingAdornerBehavior), new PropertyMetadata(true, OnShowAdornerChanged));

	public bool ShowAdorner
	{
		get => (bool)GetValue(ShowAdornerProperty);
		set => SetValue(ShowAdornerProperty, value);
	}

	/// <summary>
	/// Changes before the adorner exists are kept on the property and applied in OnLoaded.
	/// </summary>
	private static void OnShowAdornerChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
	{
		((OnboardingAdornerBehavior)d)._adorner?.ShowAdorner((bool)e.NewValue);
	}
	
	public static readonly DependencyProperty HorizontalOffsetProperty = DependencyProperty.Register("HorizontalOffset", typeof(double), typeof(OnboardingAdornerBehavior), new PropertyMetadata(0.0, OnHorizontalOffsetChanged));

	public double HorizontalOffset
	{
		get => (double)GetValue(HorizontalOffsetProperty);
		set => SetValue(HorizontalOffsetProperty, value);
	}

	private static void OnHorizontalOffsetChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
	{
		((OnboardingAdornerBehavior)d)._adorner?.SetHorizontalOffset((double)e.NewValue);
	}
	
	public static readonly DependencyProperty VerticalOffsetProperty = DependencyProperty.Register("VerticalOffset", typeof(double), typeof(OnboardingAdornerBehavior), new PropertyMetadata(0.0, OnVerticalOffsetChanged));

	public double VerticalOffset
	{
		get => (double)GetValue(VerticalOffsetProperty);
		set => SetValue(VerticalOffsetProperty, value);
	}

	private static void OnVerticalOffsetChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
	{
		((OnboardingAdornerBehavior)d)._adorner?.SetVerticalOffset((double)e.NewValue);
	}
	
	protected override void OnAttached()
	{
		// The adorner is created once per attach but only added to a layer on Loaded, as no
		// adorner layer exists before that.
		_adorner = new OnboardingAdorner(AssociatedObject);
		AssociatedObject.Loaded += OnLoaded;
		AssociatedObject.Unloaded += OnUnloaded;
		AssociatedObject.IsVisibleChanged += OnIsVisibleChanged;
	}

	/// <summary>
	/// OnRender skips hidden elements, but hiding does not rerender by itself, so a redraw is
	/// forced.
	/// </summary>
	private void OnIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
	{
		// if the element the adorner is added to is hidden then make sure to invalidate the visual to make sure it is no longer painted
		_adorner?.InvalidateVisual();
	}

	private void OnLoaded(object sender, RoutedEventArgs e)
	{
		var adornerLayer = AdornerLayer.GetAdornerLayer(AssociatedObject);
		if (adornerLayer == null)
		{
			return;
		}
		
		// Current property values are pushed after adding, since changes made before loading had
		// no adorner to reach.
		adornerLayer.Add(_adorner);
		
		_adorner!.ShowAdorner(ShowAdorner);
		_adorner!.SetHorizontalOffset(HorizontalOffset);
		_adorner!.SetVerticalOffset(VerticalOffset);
	}

	private void OnUnloaded(object sender, RoutedEventArgs e)
	{
		// If no layer is found here the adorner stays in the old one.
		var adornerLayer = AdornerLayer.GetAdornerLayer(AssociatedObject);
		if (adornerLayer == null)
		{
			return;
		}
		
		adornerLayer.Remove(_adorner);
	}
}
