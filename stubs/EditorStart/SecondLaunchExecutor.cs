// The engine's part in a second launch of the editor: 020's SingleInstance reads the arguments that the
// second launch passes through its pipe and hands them to an executor on the editor's thread; this one
// gives them, as they were passed, to the editor's command-line handler through the engine.
using Editor;
using WPFCamtasia;
using WPFCommonFiles.CommandLine;

namespace EditorStart
{
    public class SecondLaunchExecutor : ICommandLineExecutor
    {
        private readonly SingleInstance _singleInstance;
        private readonly EditorEngine _engine;

        public SecondLaunchExecutor(SingleInstance singleInstance, EditorEngine engine)
        {
            _singleInstance = singleInstance;
            _engine = engine;
        }

        /// <summary>
        /// The commands are SingleInstance's own reading of the arguments it received; the handler
        /// reads the arguments themselves.
        /// </summary>
        public void ExecuteCommands(ICommandLineParser commands) => _engine.HandOnArgs(_singleInstance.transferredArgs.ToArray());
    }
}
