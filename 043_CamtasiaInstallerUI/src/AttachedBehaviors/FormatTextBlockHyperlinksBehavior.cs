/*
 * Turns a markup string bound to Text into the inlines of a TextBlock. The string is split on
 * angle brackets: plain segments become Runs, and anchor segments become Hyperlinks. OnAttached
 * and OnTextChanged both rebuild through ConstructInlines, which clears the collection first.
 * ClickCommand is read when new links are built, and a later change is pushed onto existing links
 * that have no command yet. The parser keeps link state across segments: an href segment opens a
 * link, the next segment is its text, and a "/a" segment emits it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using Microsoft.Xaml.Behaviors;
using NeverTranslateNS;

namespace CamtasiaInstallerUI.AttachedBehaviors;

internal class FormatTextBlockHyperlinksBehavior : Behavior<TextBlock>
{
    public static readonly DependencyProperty TextProperty =
        DependencyProperty.Register(
            "Text",
            typeof(string),
            typeof(FormatTextBlockHyperlinksBehavior),
            new PropertyMetadata("", OnTextChanged)
        );

    public static readonly DependencyProperty ClickCommandProperty = DependencyProperty.Register(
        "ClickCommand",
        typeof(ICommand),
        typeof(FormatTextBlockHyperlinksBehavior),
        new PropertyMetadata(null, OnClickCommandChanged)
    );

    protected override void OnAttached()
    {
        if (AssociatedObject != null)
        {
            AssociatedObject.Text = string.Empty;
            // This first build uses whatever Text holds at attach time. The empty-string default
            // produces no inlines.
            ConstructInlines(this, AssociatedObject.Inlines, Text!);
        }
    }

    public string? Text
    {
        get => (string)GetValue(TextProperty);
        set => SetValue(TextProperty, value);
    }

    private static void OnTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        // Changes that arrive before attachment are skipped here, because OnAttached does the
        // first build from the current value.
        if (d is FormatTextBlockHyperlinksBehavior behavior && behavior.AssociatedObject is { } textBlock)
        {
            ConstructInlines(behavior, textBlock.Inlines, (string)e.NewValue);
        }
    }

    public ICommand? ClickCommand
    {
        get => (ICommand)GetValue(ClickCommandProperty);
        set => SetValue(ClickCommandProperty, value);
    }

    private static void OnClickCommandChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        // A command set before attachment still reaches new links, since ConstructInlines reads
        // ClickCommand when it builds them.
        if ((d as FormatTextBlockHyperlinksBehavior)?.AssociatedObject is not { } text)
        {
            return;
        }

        UpdateHyperlinkCommands(text!.Inlines, e.NewValue as ICommand);
    }

    private static void UpdateHyperlinkCommands(IEnumerable<Inline> inlineCollection, ICommand? command)
    {
        if (inlineCollection == null)
        {
            return;
        }

        // Only hyperlinks whose Command is still null receive the new command, so a link that
        // already has one keeps it. Only direct members of the collection are visited.
        var inlines = inlineCollection.OfType<Inline>().Select(inline => inline).OfType<Hyperlink>().Where(hyperlink => hyperlink.Command == null);

        foreach (var inline in inlines)
        {
            inline.Command = command;
        }
    }

    private static void ConstructInlines(
        FormatTextBlockHyperlinksBehavior behavior,
        InlineCollection inlineCollection,
        string text
    )
    {
        inlineCollection.Clear();

        behavior.AssociatedObject.Text = string.Empty;

        if (string.IsNullOrEmpty(text))
        {
            return;
        }

        var hyperlink = string.Empty;
        string? hyperlinkText = string.Empty;

        // Example: `Go <a href="U">site</a> now` splits into "Go ", `a href="U"`, "site", "/a" and
        // " now". These give a Run, open link U, set the text "site", emit the Hyperlink, and then
        // add a Run. Adjacent brackets yield empty segments, which become empty Runs.
        foreach (var segment in text.Split('<', '>'))
        {
            if (segment.Contains(NeverTranslateClass.NeverTranslate("href=")))
            {
                hyperlink = GetHyperlink(segment);
                // The text is reset so a previous link's text cannot be attached to this URL.
                hyperlinkText = null;
            }
            else if (segment.Equals(NeverTranslateClass.NeverTranslate("/a")))
            {
                // A "/a" with no usable URL still goes through here and ends up as a plain Run of
                // the pending text.
                AddHyperlinkToCollection(hyperlink, hyperlinkText, behavior.ClickCommand, inlineCollection);
                hyperlink = null;
                hyperlinkText = null;
            }
            else if (!string.IsNullOrEmpty(hyperlink))
            {
                hyperlinkText = segment;
            }
            else
            {
                inlineCollection.Add(new Run(segment));
            }
        }
    }

    static string GetHyperlink(string segment)
    {
        // Example: `a href="U"` splits into ["a href=", "U"], and the second part is returned. Any
        // other part count, such as when extra quoted attributes are present, returns empty, so
        // the link text is shown as plain text.
        var hlink = segment.Split(['"', '\''], StringSplitOptions.RemoveEmptyEntries);
        return hlink.Length != 2 ? string.Empty : hlink[1];
    }

    static void AddHyperlinkToCollection(
        string? hlink,
        string? hlinkText,
        ICommand? command,
        ICollection<Inline> inlineCollection
    )
    {
        var run = new Run(hlinkText);

        // A missing URL or missing text yields a plain Run, so a malformed anchor still shows its
        // text.
        if (string.IsNullOrEmpty(hlink) || string.IsNullOrEmpty(hlinkText))
        {
            inlineCollection.Add(run);
            return;
        }

        // The URL doubles as CommandParameter, so the command receives the link target.
        var hyperlink = new Hyperlink(run)
        {
            NavigateUri = new Uri(hlink),
            Command = command,
            CommandParameter = hlink,
        };
        inlineCollection.Add(hyperlink);
    }
}
