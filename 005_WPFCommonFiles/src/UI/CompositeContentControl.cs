/*
 * Hosts one of several declared view types as its content and switches between them through a
 * command. View types come from XAML children in ViewTypes, and when the control loads with no
 * content it activates index 0. OnActivateView turns a key into a type by index or by name.
 * GetFromCacheOrNew builds or reuses one instance per type and passes ItemsSource down to
 * ItemsControl views, and a view that implements IMultiView also receives the key.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using WPFCommonViewModel.Command;

namespace WPFCommonFiles.UI
{
    /// <summary>
    /// XAML child elements of this control are added to ViewTypes rather than becoming Content.
    /// </summary>
    [ContentProperty(nameof(ViewTypes))]
    public class CompositeContentControl : ContentControl
    {
        public static readonly DependencyProperty ViewTypesProperty
            = DependencyProperty.Register(nameof(ViewTypes), typeof(Collection<ViewType>), typeof(CompositeContentControl));
        public Collection<ViewType> ViewTypes
        {
            get => (Collection<ViewType>)GetValue(ViewTypesProperty);
            set => SetValue(ViewTypesProperty, value);
        }

        public static readonly DependencyProperty ActivateViewCommandProperty
            = DependencyProperty.Register(nameof(ActivateViewCommand), typeof(ICommand), typeof(CompositeContentControl));
        public ICommand ActivateViewCommand
        {
            get => (ICommand)GetValue(ActivateViewCommandProperty);
            set => SetValue(ActivateViewCommandProperty, value);
        }

        public static readonly DependencyProperty ItemsSourceProperty
            = ItemsControl.ItemsSourceProperty.AddOwner(typeof(CompositeContentControl));
        public IEnumerable ItemsSource
        {
            get => (IEnumerable)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public CompositeContentControl()
        {
            // Each instance gets its own collection, since the registration sets no default and
            // XAML children need a list to be added to.
            ViewTypes = new Collection<ViewType>();

            ActivateViewCommand = new RelayCommand<object>(OnActivateView);

            Loaded += OnLoaded;
        }

        /// <summary>
        /// Holds one instance per view type, so switching back to a view reuses it and keeps its
        /// state.
        /// </summary>
        private readonly Dictionary<Type, object> _viewCache = new Dictionary<Type, object>();
        private object GetFromCacheOrNew(Type viewType)
        {
            if(!_viewCache.TryGetValue(viewType, out var view))
            {
                // Needs a public parameterless constructor on the view type, or Activator throws.
                view = Activator.CreateInstance(viewType);
                _viewCache[viewType] = view;
            }
            
            // Assigned on every activation, not just on creation, so a cached view gets the
            // control's current ItemsSource.
            if(view is ItemsControl itemsControl)
            {
                itemsControl.ItemsSource = ItemsSource;
            }

            return view;
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            if (Content is null)
            {
                // Only select the first view if we haven't already set the content (not in XAML, as
                // there's no way to theme it that way, but hypothetically in code)
                ActivateViewCommand.Execute(0);
            }
        }

        private void OnActivateView(object key)
        {
            // Leaves the content unchanged when there is nothing to resolve, which also covers the
            // Execute(0) from OnLoaded when no view types were declared.
            if (ViewTypes is null || ViewTypes.Count == 0 || key is null)
            {
                return;
            }

            Type viewType;

            switch (key)
            {
                // An int index out of range, such as 5 with three view types, fails this guard and
                // falls through to the name lookup with "5".
                case int index when IsWithin(index, 0, ViewTypes.Count):
                    viewType = ViewTypes[index].Type;
                    break;
                // A numeric string like "1" counts as an index, so string command parameters from
                // XAML can select by position.
                case string keyString when int.TryParse(keyString, out var index) && IsWithin(index, 0, ViewTypes.Count):
                    viewType = ViewTypes[index].Type;
                    break;
                default:
                    viewType = GetTypeFromName(key);
                    break;
            }

            if (viewType is null)
            {
                return;
            }

            Content = GetFromCacheOrNew(viewType);

            // If the Content is an IMultiView, then call ChangeView with the same key that was passed in
            if(Content is IMultiView multiView)
            {
                // Passes the original key, so a multi view can pick its own sub-view from the same
                // value.
                multiView.ChangeView(key);
            }

            // Local Functions

            bool IsWithin(int value, int minimum, int maximum)
            {
                return value >= minimum && value < maximum;
            }
        }

        private Type GetTypeFromName(object key)
        {
            var reqNameAsString = key.ToString();
            foreach(var viewType in ViewTypes)
            {
                if (string.IsNullOrEmpty(viewType.Name)) { continue; }
                // Name may list several comma-separated aliases, so with "List, Grid" a key of
                // "Grid" matches after trimming. The comparison is exact and case-sensitive, and
                // the first matching entry in collection order wins.
                var typeNames = viewType.Name.Split(',').Select(s => s.Trim());
                if (typeNames.Contains(reqNameAsString))
                {
                    return viewType.Type;
                }
            }
            return null;
        }
    }
}
