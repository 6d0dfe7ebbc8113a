/*
 * Describes one tool button. RaiseActivated exists because a C# event can only be raised from
 * inside its declaring type.
 */
using System;
using InteropDependencies;

namespace WPFCommonFiles.Interfaces
{
    public interface IToolViewModel
    {
        ToolMode ToolMode { get; }

        bool IsSelected { get; set; }

        string ToolName { get; }

        bool VisibleInMainPanel { get; }

        void OverflowButtonContentsChanged();

        event EventHandler Activated;

        void RaiseActivated();
    }
}
