/*
 * Turns a string with simple anchor tags into Run and Hyperlink inlines inside a TextBlock. The
 * inlines are rebuilt on attach and whenever Text changes. ConstructInlineText splits on angle
 * brackets and turns plain segments into Runs. It passes each completed anchor to
 * AddHyperlinkToCollection, which builds a Hyperlink from the current colour, underline, tab-stop
 * and command settings and attaches a HyperlinkHoverBehavior. ClickCommand, LinkColorOverride and
 * IsTabStop have change callbacks that patch the existing hyperlinks in place. LinkColor,
 * IsUnderlined and AppendToExistingContent are read only when inlines are built.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using Identity.Product.UI.Windows;
using Microsoft.Xaml.Behaviors;
using NeverTranslateNS;

namespace Identity.Product.UI.AttachedBehaviors
{
    /// <summary>
    /// This behavior supports the rendering of strings with embedded inline hyperlinks.
    /// Links are written as &lt;a href='URL'&gt;TEXT&lt;/a&gt;.
    /// Links starting with '#' invoke <see cref="IdentityWindowCommands.InternalAnchorCommand"/>, all other links invoke the <see cref="ClickCommand"/>.
    /// </summary>
    class FormatTextBlockHyperlinksBehavior : Behavior<TextBlock>
    {
        #region Formatted Text Property

        /// <summary>
        /// Defaults to an empty string, so a behavior attached without Text produces no inlines.
        /// </summary>
        public readonly static DependencyProperty TextProperty = DependencyProperty.Register("Text",
            typeof(string), typeof(FormatTextBlockHyperlinksBehavior), new PropertyMetadata(string.Empty,
                new PropertyChangedCallback(OnTextChanged)));

        protected override void OnAttached()
        {
            // OnTextChanged skips values set before attachment because AssociatedObject is still
            // null, so the first build has to happen here.
            if ( AssociatedObject != null )
            {
                // Clearing Text drops whatever the TextBlock showed before. With
                // AppendToExistingContent the parsed inlines go after that content instead.
                if (!AppendToExistingContent)
                {
                    AssociatedObject.Text = string.Empty;
                }
                ConstructInlineText(this, AssociatedObject.Inlines, Text);
            }
        }

        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        static void OnTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Rebuilds from the new value. When appending, each change adds another parsed copy
            // after the old inlines rather than replacing them.
            var behavior = d as FormatTextBlockHyperlinksBehavior;
            var textBlock = behavior?.AssociatedObject;

            if ( textBlock != null )
            {
                ConstructInlineText(behavior, textBlock.Inlines, (string) e.NewValue);
            }
        }

        #endregion

        #region ClickCommand Property

        /// <summary>
        /// Defaults to null. Links built while it is null have no command until a later value
        /// arrives through OnClickCommandChanged.
        /// </summary>
        public readonly static DependencyProperty ClickCommandProperty =
            DependencyProperty.Register("ClickCommand", typeof(ICommand), typeof(FormatTextBlockHyperlinksBehavior),
            new PropertyMetadata(null, new PropertyChangedCallback(OnClickCommandChanged)));

        public ICommand ClickCommand
        {
            get { return (ICommand)GetValue(ClickCommandProperty); }
            set { SetValue(ClickCommandProperty, value); }
        }

        private static void OnClickCommandChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var behavior = d as FormatTextBlockHyperlinksBehavior;
            var textBlock = behavior?.AssociatedObject;
            if ( textBlock == null)
            {
                return;
            }

            // Only hyperlinks whose Command is null get the new command. So '#' anchors keep
            // InternalAnchorCommand, and links already holding an earlier ClickCommand keep that
            // one.
            UpdateHyperlinkCommands(textBlock.Inlines, (ICommand)e.NewValue);
        }

        #endregion

        #region LinkColor Property
        /// <summary>
        /// Read only when a hyperlink is created, so changing it later does not recolour existing
        /// links.
        /// </summary>
        public readonly static DependencyProperty LinkColorProperty =
            DependencyProperty.Register("LinkColor", typeof(Brush), typeof(FormatTextBlockHyperlinksBehavior),
            new PropertyMetadata(Brushes.Blue));

        public Brush LinkColor
        {
            get { return (Brush)GetValue(LinkColorProperty); }
            set { SetValue(LinkColorProperty, value); }
        }

        #endregion

        #region LinkColorOverride Property

        /// <summary>
        /// Passed to each link's HyperlinkHoverBehavior, where a non-null brush replaces both the
        /// resting and the hover colour.
        /// </summary>
        public readonly static DependencyProperty LinkColorOverrideProperty =
            DependencyProperty.Register("LinkColorOverride", typeof(Brush), typeof(FormatTextBlockHyperlinksBehavior),
            new PropertyMetadata(null, OnLinkColorOverrideChanged));

        public Brush LinkColorOverride
        {
            get { return (Brush)GetValue(LinkColorOverrideProperty); }
            set { SetValue(LinkColorOverrideProperty, value); }
        }

        private static void OnLinkColorOverrideChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var behavior = d as FormatTextBlockHyperlinksBehavior;
            var textBlock = behavior?.AssociatedObject;
            if (textBlock == null)
            {
                return;
            }

            UpdateHyperlinkLinkColorOverrides(textBlock.Inlines, (Brush)e.NewValue);
        }

        private static void UpdateHyperlinkLinkColorOverrides(InlineCollection inlineCollection, Brush newValue)
        {
            if (inlineCollection == null)
            {
                return;
            }

            // Each generated hyperlink carries the one HyperlinkHoverBehavior added in
            // AddHyperlinkToCollection. Setting the override on it fires that behavior's own
            // callback, which repaints the link.
            foreach (var hyperlink in inlineCollection.OfType<Hyperlink>().Select(inline => inline))
            {
                foreach (var hyperlinkBehavior in Interaction.GetBehaviors(hyperlink))
                {
                    (hyperlinkBehavior as HyperlinkHoverBehavior).LinkColorOverride = newValue;
                }
            }
        }

        #endregion

        #region IsUnderlined Property

        /// <summary>
        /// Read only when links are built. True gives each link a permanent underline; false leaves
        /// the underline to the hover behavior.
        /// </summary>
        public static readonly DependencyProperty IsUnderlinedProperty =
            DependencyProperty.RegisterAttached(NeverTranslateClass.NeverTranslate("IsUnderlined"),
            typeof(bool), typeof(FormatTextBlockHyperlinksBehavior),
            new PropertyMetadata(false));

        public bool IsUnderlined
        {
            get { return (bool)GetValue(IsUnderlinedProperty); }
            set { SetValue(IsUnderlinedProperty, value); }
        }

        #endregion

        #region AppendToExistingContent Property
        /// <summary>
        /// When false, each build first clears the inlines and the Text property. When true, parsed
        /// content is added after what the TextBlock already holds.
        /// </summary>
        public static readonly DependencyProperty AppendToExistingContentProperty =
            DependencyProperty.Register("AppendToExistingContent",
                typeof(bool), typeof(FormatTextBlockHyperlinksBehavior),
                new PropertyMetadata(false));

        public bool AppendToExistingContent
        {
            get { return (bool) GetValue(AppendToExistingContentProperty); }
            set { SetValue(AppendToExistingContentProperty, value); }
        }
        #endregion

        #region IsTabStop Property
        /// <summary>
        /// Defaults to true, so generated links take part in Tab navigation unless this is turned
        /// off.
        /// </summary>
        public static readonly DependencyProperty IsTabStopProperty =
            DependencyProperty.Register("IsTabStop",
                typeof(bool), typeof(FormatTextBlockHyperlinksBehavior),
                new PropertyMetadata(true, OnIsTabStopChanged));

        public bool IsTabStop
        {
            get { return (bool)GetValue(IsTabStopProperty); }
            set { SetValue(IsTabStopProperty, value); }
        }

        private static void OnIsTabStopChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var behavior = d as FormatTextBlockHyperlinksBehavior;
            var textBlock = behavior?.AssociatedObject;
            if (textBlock == null)
            {
                return;
            }

            UpdateHyperlinkIsTabStop(textBlock.Inlines, (bool)e.NewValue);
        }

        private static void UpdateHyperlinkIsTabStop(InlineCollection inlineCollection, bool isTabStop)
        {
            if (inlineCollection == null)
            {
                return;
            }

            // Only top-level Hyperlink inlines are visited, which is the only level where
            // ConstructInlineText adds them.
            foreach(var inline in inlineCollection.OfType<Hyperlink>())
            {
                KeyboardNavigation.SetIsTabStop(inline, isTabStop);
            }
        }
        #endregion

        private static void UpdateHyperlinkCommands(IEnumerable<Inline> inlineCollection, ICommand command)
        {
            if (inlineCollection == null)
            {
                return;
            }

            foreach (var hyperlink in inlineCollection.OfType<Hyperlink>()
                .Select(inline => inline)
                .Where(hyperlink => hyperlink.Command == null))
            {
                hyperlink.Command = command;
            }
        }

        /// <summary>
        /// Parses with two state variables: hyperlink holds the URL of an open anchor and
        /// hyperlinkText its latest segment. For Click &lt;a href="#help"&gt;here&lt;/a&gt; now,
        /// the split gives "Click ", a href="#help", "here", "/a" and " now". Those produce a Run,
        /// open the URL #help, record "here", emit the Hyperlink, then add a second Run.
        /// </summary>
        private static void ConstructInlineText(FormatTextBlockHyperlinksBehavior behavior, InlineCollection inlineCollection, string text)
        {
            if (!behavior.AppendToExistingContent)
            {
                inlineCollection.Clear();
                behavior.AssociatedObject.Text = string.Empty;  //it is required to set this to empty to clear any Text changes that may not yet have been emptied
            }


            // A null or empty string leaves the block empty, or unchanged when appending.
            if (string.IsNullOrEmpty(text))
            {
                return;
            }

            // Split text embedded with '<a href="URL">TEXT</a>' tags
            var textSegments = text.Split(new[] { '<', '>' });

            var hyperlink = string.Empty;
            var hyperlinkText = string.Empty;

            foreach (var segment in textSegments)
            {
                // Any segment containing href= opens a link, whatever its tag name. If
                // GetHyperlink returns an empty URL, the following segment falls through to a
                // plain Run.
                if (segment.Contains(NeverTranslateClass.NeverTranslate("href=")))
                {
                    hyperlink = GetHyperlink(segment);  //this is the url, parsed from the form <A href=""></A>
                    hyperlinkText = null;
                }
                // Check for end tag
                else if (segment.Equals(NeverTranslateClass.NeverTranslate("/a")))
                {
                    // Only an exact "/a" closes a link. "/A" or "/a " is treated as text, and
                    // becomes link text if a URL is open.
                    AddHyperlinkToCollection(hyperlink, hyperlinkText, behavior.ClickCommand, behavior.LinkColor, behavior.LinkColorOverride, behavior.IsUnderlined, behavior.IsTabStop, inlineCollection);

                    // Reset parsing variables
                    hyperlink = null;
                    hyperlinkText = null;
                }
                // Check for previous link - parsing out of link text
                else if (!string.IsNullOrEmpty(hyperlink))
                {
                    // Each segment overwrites hyperlinkText, so only the last segment before "/a"
                    // becomes the link text. Any earlier segments inside the anchor, such as those
                    // around a nested tag, are discarded.
                    hyperlinkText = segment;
                }
                // Default to non-linked run
                else
                {
                    // Outside an anchor, every segment becomes its own Run. That includes empty
                    // segments from adjacent brackets and the names of non-anchor tags such as
                    // "b".
                    inlineCollection.Add(new Run(segment));
                }
            }
        }

        /// <summary>
        /// Splitting a href='URL' on both quote characters with empty entries removed gives "a
        /// href=" and URL. So exactly two pieces are required. Extra attributes, unquoted values or
        /// a space after the closing quote change the count and give an empty result.
        /// </summary>
        private static string GetHyperlink(string segment)
        {
            // Split anchor tag - <a href="http://www.google.com"></a>
            var hyperlinkSegments = segment.Split(new[] { '"', '\'' },
                StringSplitOptions.RemoveEmptyEntries);

            return hyperlinkSegments.Length != 2
                ? string.Empty
                : hyperlinkSegments[1];
        }

        private static void AddHyperlinkToCollection(string hyperlink, string hyperlinkText, ICommand command, Brush linkColor, Brush linkColorOverride, bool underlined, bool isTabStop, ICollection<Inline> inlineCollection)
        {
            // The Run is created before the checks so that an anchor missing its URL or its text
            // still adds that text as plain content.
            var run = new Run(hyperlinkText);

            // If no anchor url or text exists
            if (string.IsNullOrEmpty(hyperlink) || string.IsNullOrEmpty(hyperlinkText))
            {
                inlineCollection.Add(run);
                return;
            }
            // A leading '#' marks an in-window anchor, which becomes a relative Uri and goes to
            // InternalAnchorCommand. Any other href goes through the Uri(string) constructor,
            // which needs an absolute URI and throws UriFormatException otherwise.
            var isRelativeUrl = hyperlink[0] == '#';
            var hyperlinkUri = isRelativeUrl
                ? new Uri(hyperlink, UriKind.Relative)
                : new Uri(hyperlink);

            // The CommandParameter set below is the raw href string, so the command receives
            // "#help" or the full URL text rather than the Uri object.
            ICommand hyperlinkCommand = isRelativeUrl ? IdentityWindowCommands.InternalAnchorCommand : command;

            // Without IsUnderlined the link starts plain, and HyperlinkHoverBehavior adds the
            // underline only while the mouse is over it.
            TextDecorationCollection? textDecorations = TextDecorations.Underline;
            if (!underlined)
            {
                textDecorations = null;
            }
            // Underlined, clickable text
            Hyperlink? link = new Hyperlink(run)
            {
                Foreground = linkColor,
                TextDecorations = textDecorations,
                NavigateUri = hyperlinkUri,
                Command = hyperlinkCommand,
                CommandParameter = hyperlink
            };

            // The tab-stop state is set per link here, and again by UpdateHyperlinkIsTabStop when
            // IsTabStop changes.
            KeyboardNavigation.SetIsTabStop(link, isTabStop);

            // Adjust text color and decorations on mouse hover
            Interaction.GetBehaviors(link).Add(new HyperlinkHoverBehavior
            {
                PermanentUnderline = underlined,
                LinkColorOverride = linkColorOverride
            });

            // Adding the hover behavior attaches it at once, and its OnAttached replaces the
            // Foreground taken from LinkColor. The visible colour therefore comes from
            // LinkColorOverride or the hyperlink style resource.
            inlineCollection.Add(link);
        }
    }
}
