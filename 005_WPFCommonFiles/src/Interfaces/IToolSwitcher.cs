/*
 * Coordinates tool changes. CurrentTool and PreviousTool are read-only here, so outside code
 * switches tools only through the methods. ShowToolMode, EndCurrentTool and FocusSelectedCaption
 * each pair with an event for subscribers, and ActiveToolChanged reports switches.
 */
using System;
using InteropDependencies;
using WPFCommonFiles.DataTypes;
using ToolMode = InteropDependencies.ToolMode;

namespace WPFCommonFiles.Interfaces
{
    public interface IToolSwitcher
    {
        event EventHandler<ToolModeEventArgs> OnShowToolMode;

        void ShowToolMode(ToolMode toolMode, ToolModeChangeRequest toolModeChangeRequest);

        event EventHandler EndCurrentToolRequested;

        void EndCurrentTool();

        IToolViewModel CurrentTool { get; }

        IToolViewModel PreviousTool { get; }

        /// <summary>
        /// CurrentMoreButton is the only settable tool slot; CurrentTool has no setter here.
        /// </summary>
        IToolViewModel CurrentMoreButton { get; set; }

        void SetCurrentTool(IToolViewModel toolViewModel);

        bool IsToolActive(ToolMode toolMode);

        bool IsCurrentMoreButton(string toolName);

        void ToolButtonClick(IToolViewModel toolVM);

        event EventHandler<ToolChangeEventArgs> ActiveToolChanged;

        void RestorePreviousTool();

        void FocusSelectedCaption();

        event EventHandler FocusSelectedCaptionRequested;
    }
}
