/*
 * Opens the transcript tray: releasing the left button on the attached control switches transcript
 * editing on. It never switches editing off, because the toggle is skipped when editing is already
 * active.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Xaml.Behaviors;
using WPFCommonFiles.EditingState;

namespace WPFTimeline.DynamicCaption;

public class TranscriptionTrayOpenerBehavior : Behavior<ContentControl>
{
    /// <summary>
    /// Must be bound before the first click, because the handler reads it without a null check.
    /// </summary>
    public IEditingStateSignaller EditingStateSignaller
    {
        get => (IEditingStateSignaller)GetValue(EditingStateSignallerProperty);
        set => SetValue(EditingStateSignallerProperty, value);
    }

    public static readonly DependencyProperty EditingStateSignallerProperty =
        DependencyProperty.Register(nameof(EditingStateSignaller), typeof(IEditingStateSignaller), typeof(TranscriptionTrayOpenerBehavior)
        , new PropertyMetadata());

    protected override void OnAttached()
    {
        base.OnAttached();
        AssociatedObject.MouseLeftButtonUp += OnMouseLeftButtonUp;
    }

    private void OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
    {
        if (EditingStateSignaller.IsTranscriptEditing)
        {
            return;
        }

        EditingStateSignaller.ToggleTranscriptEditing();
    }
}
