using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using WPFCamtasia.MediaBin.Views;
using WPFCommonViewModel.Command;

namespace WPFCamtasia.MediaBin
{
    /// <summary>
    /// This content control allows you to host one and only one control at a time
    /// it then checks that control to see if it implements the IMultiView interface.
    /// If it does it passes it the command so tells it what view of itself to render.
    /// </summary>
    [ContentProperty("ViewTypes")]
    public class CompositeContentControl : ContentControl
    {
        /// <summary>
        /// Collection of ViewType, that's used to get Type to create.
        /// </summary>
        public Collection<ViewType> ViewTypes
        {
            // ViewTypes is the ContentProperty, so view entries written as XAML children are added
            // to this collection.
            get { return (Collection<ViewType>)GetValue(ViewTypesProperty); }
            set { SetValue(ViewTypesProperty, value); }
        }

        /// <summary>
        /// DependecyProperty for ViewTypes
        /// </summary>
        public static readonly DependencyProperty ViewTypesProperty =
            DependencyProperty.Register("ViewTypes",
                typeof(Collection<ViewType>),
                typeof(CompositeContentControl));

        /// <summary>
        /// Initializes a new instance of the <see cref="CompositeContentControl"/> class.
        /// </summary>
        public CompositeContentControl()
        {
            // Each instance gets its own collection here. A default value on the dependency
            // property would be one collection shared by every control.
            ViewTypes = new Collection<ViewType>();
            ActivateViewCommand = new RelayCommand<object>(OnActivateView);
            Loaded += OnLoaded;
        }

        /// <summary>
        /// Get an instance from the map
        /// </summary>
        /// <param name="viewType">Type of the view.</param>
        /// <returns></returns>
        private object GetFromCacheOrNew(Type viewType)
        {
            // Activator.CreateInstance needs a public parameterless constructor on each view type.
            object instance;

            if (!_viewCache.TryGetValue(viewType, out instance))
            {
                instance = Activator.CreateInstance(viewType);
                _viewCache[viewType] = instance;
            }

            // ItemsSource is reassigned on every activation, so a cached view always shows the
            // current source, not the one it had when it was created.
            var itemsControl = instance as ItemsControl;

            if (itemsControl != null)
                itemsControl.ItemsSource = ItemsSource;

            return instance;
        }

        /// <summary>
        /// Called when [loaded].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        /// <remarks></remarks>
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // The content control is done loading, set it's view to the view #0
            ActivateViewCommand.Execute(0);
        }

        /// <summary>
        /// Called when [activate view].
        /// </summary>
        /// <param name="key">The key.</param>
        /// <remarks></remarks>
        private void OnActivateView(object key)
        {
            // Nothing is activated until at least one ViewType exists.
            if (ViewTypes == null || ViewTypes.Count == 0)
                return;

            // Brute-forcing as much as possible here, since this would otherwise require several nested if/else statements
            // For each parameter that we know how to parse, make an attempt to find a ViewType with the associated parameters
            Type typeToCreate;
            // Keys resolve in this order: an int index, then a numeric string index, then a name.
            // An out-of-range number falls through to the name lookup; with 3 views, key 5 is
            // searched as the name "5".
            switch (key)
            {
                case int intKey when IsWithin(intKey, 0, ViewTypes.Count):
                    typeToCreate = ViewTypes[intKey].Type;
                    break;
                case string stringKey when int.TryParse(stringKey, out var index) && IsWithin(index, 0, ViewTypes.Count):
                    typeToCreate = ViewTypes[index].Type;
                    break;
                default:
                    typeToCreate = GetTypeFromName(key);
                    break;
            }

            // An unknown key leaves the current content unchanged.
            if (typeToCreate == null)
                return;

            // Attempt to grab our new Content from the cache
            Content = GetFromCacheOrNew(typeToCreate);

            // The original key is passed on, not the resolved type, so a multi-view control can
            // pick its own sub-view from the same value.
            if (Content is IMultiView multiView)
                multiView.ChangeView(key);
        }

        private Type GetTypeFromName(object key)
        {
            // A Name may list several keys separated by commas, with surrounding spaces ignored.
            // "Grid, Thumbnails" matches either "Grid" or "Thumbnails". Matching is exact and
            // case-sensitive.
            string stringKey = key?.ToString();
            // Try to find a matching name in the collection of ViewTypes
            foreach (var viewType in ViewTypes)
            {
                if (string.IsNullOrEmpty(viewType.Name))
                    continue;

                var associatedNames = viewType.Name.Split(',').Select(s => s.Trim());
                if (associatedNames.Contains(stringKey))
                    return viewType.Type;
            }

            return null;
        }

        /// <summary>
        /// Saves view type instances. It is important that the same instance is returned for a
        /// particular type, so that each time the view is activated its state is already recorded.
        /// </summary>
        private readonly Dictionary<Type, object> _viewCache = new Dictionary<Type, object>();

        /// <summary>
        /// Slows the associated key is within view bounds.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="minimum">The minimum.</param>
        /// <param name="maximum">The maximum.</param>
        /// <returns>
        /// <c>true</c> if the specified value is within bounds; otherwise, <c>false</c>.
        /// </returns>
        /// <remarks></remarks>
        private static bool IsWithin(int value, int minimum, int maximum)
        {
            // The minimum is inclusive and the maximum exclusive, so passing Count as the maximum
            // allows indexes 0 to Count-1.
            return value >= minimum && value < maximum;
        }

        #region Public Access

        /// <summary>
        /// Gets or sets the activate view command.
        /// </summary>
        /// <value>The activate view command.</value>
        /// <remarks></remarks>
        public ICommand ActivateViewCommand
        {
            get { return (ICommand)GetValue(ActivateViewCommandProperty); }
            set { SetValue(ActivateViewCommandProperty, value); }
        }

        /// <summary>
        /// The activate view command property.
        /// </summary>
        public static readonly DependencyProperty ActivateViewCommandProperty =
            DependencyProperty.Register("ActivateViewCommand",
                typeof(ICommand),
                typeof(CompositeContentControl));

        /// <summary>
        /// Gets or sets the items source.
        /// </summary>
        /// <value>The items source.</value>
        /// <remarks></remarks>
        public IEnumerable ItemsSource
        {
            get { return (IEnumerable)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        /// <summary>
        /// ItemsSource dependency property.
        /// </summary>
        public static readonly DependencyProperty ItemsSourceProperty =
            ItemsControl.ItemsSourceProperty.AddOwner(typeof(CompositeContentControl));

        #endregion
    }
}
