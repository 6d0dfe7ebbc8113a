/*
 * Readies the editor to load a project. It ends whatever tool is active, then asks the editor
 * interop to prepare, and returns the interop's success flag.
 */
using System;
using InteropDependencies;
using WPFCommonFiles.Interfaces;

namespace WPFCamtasia.Project
{
    using IToolSwitcher = WPFCommonFiles.Interfaces.IToolSwitcher;

    public class PrepareProjectLoad : IPrepareProjectLoad
    {
        private readonly IToolSwitcher _toolSwitcher;
        private readonly IEditorInterop _editorInterop;

        public PrepareProjectLoad(IToolSwitcher toolSwitcher, IEditorInterop editorInterop)
        {
            _toolSwitcher = toolSwitcher ?? throw new ArgumentNullException(nameof(toolSwitcher));
            _editorInterop = editorInterop ?? throw new ArgumentNullException(nameof(editorInterop));
        }

        public bool PrepareForProjectLoad()
        {
            // Runs before the interop call, so the active tool is finished before preparation
            // starts.
            _toolSwitcher.EndCurrentTool();
            return _editorInterop.PrepareForProjectLoad(string.Empty);
        }
    }
}
