// Stand-in for the native engine that hosts the editor: it creates the gates the editor's classes
// call, keeps what they are told in memory and renders nothing.
using System.Collections.Generic;
using InteropDependencies;

namespace Editor
{
    /// <summary>
    /// Holds the engine's gates and hands a launch's arguments on to the editor's handler.
    /// </summary>
    public class EditorEngine
    {
        public EditorEngine(string dataFolder)
        {
            ProgramInfoGate = new ProgramInfoGate(dataFolder);
        }

        public EditorState EditorState { get; } = new EditorState();

        public ProgramInfoGate ProgramInfoGate { get; }

        public UrlLauncherGate UrlLauncherGate { get; } = new UrlLauncherGate();

        public RegistrationGate RegistrationGate { get; } = new RegistrationGate();

        /// <summary>
        /// The gates the editor's composition registers for their interfaces.
        /// </summary>
        public IEnumerable<object> Gates => new object[] { EditorState, ProgramInfoGate, UrlLauncherGate, RegistrationGate };

        /// <summary>
        /// Set by the start once the editor's handler exists; the engine gives it each launch's arguments.
        /// </summary>
        public IEditorCommandLineArgHandler CommandLineArgHandler { get; set; }

        public void HandOnArgs(string[] args)
        {
            CommandLineArgHandler?.HandleArgs(args);
        }
    }
}
