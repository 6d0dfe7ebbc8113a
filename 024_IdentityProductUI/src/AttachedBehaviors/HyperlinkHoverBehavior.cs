/*
 * Gives a Hyperlink resting, hover and disabled colours and shows an underline while the mouse is
 * over it. The brushes come from a hyperlink style resource dictionary, loaded lazily and cached
 * per instance. LinkColorOverride takes precedence over the resting and hover colours but not the
 * disabled one. OnAttached applies the focus style and the starting colour, then wires
 * IsEnabledChanged, MouseEnter and MouseLeave. Changing LinkColorOverride repaints the link at
 * once.
 */
using System;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using Microsoft.Xaml.Behaviors;
using NeverTranslateNS;

namespace Identity.Product.UI.AttachedBehaviors
{
    /// <summary>
    /// This behavior provides HyperLink underlining hover transition capability
    /// </summary>
    class HyperlinkHoverBehavior : Behavior<Hyperlink>
    {
        #region LinkColorOverride Property
        /// <summary>
        /// Null means the resource colours are used.
        /// </summary>
        public static readonly DependencyProperty LinkColorOverrideProperty =
            DependencyProperty.Register("LinkColorOverride", typeof(Brush), typeof(HyperlinkHoverBehavior),
            new PropertyMetadata(null, OnLinkColorOverrideChanged));

        public Brush LinkColorOverride
        {
            get { return (Brush)GetValue(LinkColorOverrideProperty); }
            set { SetValue(LinkColorOverrideProperty, value); }
        }

        private static void OnLinkColorOverrideChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var hyperlinkBehavior = d as HyperlinkHoverBehavior;
            if (hyperlinkBehavior?.AssociatedObject != null)
            {
                // Repaints with the brush for the current enabled state, so a new override shows
                // without waiting for a mouse event. A disabled link stays on DisabledBrush.
                hyperlinkBehavior.AssociatedObject.Foreground = hyperlinkBehavior.AssociatedObject.IsEnabled
                    ? hyperlinkBehavior.ForegroundBrush
                    : hyperlinkBehavior.DisabledBrush;
            }
        }

        #endregion

        /// <summary>
        /// LinkColorOverride is checked on every read. Otherwise the dictionary is parsed on first
        /// use and the entry, which must be a SolidColorBrush for the cast to succeed, is cached in
        /// _foregroundBrush.
        /// </summary>
        private Brush ForegroundBrush => 
            LinkColorOverride ?? (_foregroundBrush ??
                                    (_foregroundBrush =
                                    (SolidColorBrush) new ResourceDictionary
                                    {
                                        Source = new Uri(
                                            NeverTranslateClass.NeverTranslate("/Identity-UI-Win;component/ResourceDictionaries/HyperlinkStyles.xaml"),
                                            UriKind.RelativeOrAbsolute)
                                    }[NeverTranslateClass.NeverTranslate("Identity.Hyperlink.Foreground")]));

        private Brush _foregroundBrush;

        /// <summary>
        /// Uses the same lazy pattern as ForegroundBrush, with its own dictionary load and cache
        /// field.
        /// </summary>
        private Brush HoverBrush =>
            LinkColorOverride ?? (_hoverBrush ??
             (_hoverBrush =
                 (SolidColorBrush)new ResourceDictionary
                 {
                     Source = new Uri(
                         NeverTranslateClass.NeverTranslate("/Identity-UI-Win;component/ResourceDictionaries/HyperlinkStyles.xaml"),
                         UriKind.RelativeOrAbsolute)
                 }[NeverTranslateClass.NeverTranslate("Identity.Hyperlink.HoverColor")]));


        private Brush _hoverBrush;

        /// <summary>
        /// The disabled colour ignores LinkColorOverride.
        /// </summary>
        private Brush DisabledBrush => 
            _disabledBrush ??
            (_disabledBrush =
                (SolidColorBrush)new ResourceDictionary
                    {
                        Source = new Uri(
                            NeverTranslateClass.NeverTranslate("/Identity-UI-Win;component/ResourceDictionaries/HyperlinkStyles.xaml"),
                            UriKind.RelativeOrAbsolute)
                    }[NeverTranslateClass.NeverTranslate("Identity.Hyperlink.DisabledColor")]);

        private Brush _disabledBrush;


        #region PermanentUnderline Property

        /// <summary>
        /// When true, MouseLeave keeps the underline. This behavior never sets an underline on
        /// attach, so the creator supplies the initial one.
        /// </summary>
        public static readonly DependencyProperty PermanentUnderlineProperty =
            DependencyProperty.Register("PermanentUnderline", typeof(bool), typeof(HyperlinkHoverBehavior), new PropertyMetadata(false));

        public bool PermanentUnderline
        {
            get { return (bool)GetValue(PermanentUnderlineProperty); }
            set { SetValue(PermanentUnderlineProperty, value); }
        }

        #endregion

        protected override void OnAttached()
        {
            base.OnAttached();

            if (AssociatedObject == null)
            { return; }

            AssociatedObject.FocusVisualStyle = IdentityFocusVisualStyle;

            // Replaces any Foreground the hyperlink already had.
            AssociatedObject.Foreground = AssociatedObject.IsEnabled ? ForegroundBrush : DisabledBrush;
            AssociatedObject.IsEnabledChanged += (_, e) =>
            {
                // While the pointer is over the link the colour is left alone. MouseLeave later
                // applies the brush for the enabled state.
                if (!AssociatedObject.IsMouseOver)
                {
                    AssociatedObject.Foreground = (bool)e.NewValue ? ForegroundBrush : DisabledBrush;
                }

            };
            AssociatedObject.MouseEnter += (_, _) =>
            {
                // Disabled links get no hover underline or colour.
                if (AssociatedObject.IsEnabled)
                {
                    AssociatedObject.TextDecorations = TextDecorations.Underline;
                    AssociatedObject.Foreground = HoverBrush;
                }
            };

            AssociatedObject.MouseLeave += (_, _) =>
            {
                if (AssociatedObject.IsEnabled)
                {
                    // Without PermanentUnderline the hover underline is removed. A disabled link
                    // only has its colour reset.
                    if (!PermanentUnderline) { AssociatedObject.TextDecorations = null; }
                    AssociatedObject.Foreground = ForegroundBrush;
                }
                else
                {
                    AssociatedObject.Foreground = DisabledBrush;
                }
            };
        }

        private Style _identityFocusVisualStyle;

        /// <summary>
        /// The focus style is loaded once per instance from a pack URI into a shared control
        /// library's dictionary, then cast to Style and cached.
        /// </summary>
        private Style IdentityFocusVisualStyle => 
            _identityFocusVisualStyle ??
            (_identityFocusVisualStyle =
                (Style)new ResourceDictionary
                {
                    Source = new Uri(
                        NeverTranslateClass.NeverTranslate("pack://application:,,,/WPFCommonControls;component/control%20styles/FocusStyleDictionary.xaml"),
                        UriKind.RelativeOrAbsolute)
                }[NeverTranslateClass.NeverTranslate("DashedOutlineFocusVisualStyle")]);
    }
}
