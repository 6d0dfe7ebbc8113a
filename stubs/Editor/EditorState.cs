// Stand-in for the native engine's editor state: it answers what the start last set.
using InteropDependencies;

namespace Editor
{
    public class EditorState : IEditorState
    {
        /// <summary>
        /// False until the start reports the editor window initialized.
        /// </summary>
        public bool CanExecuteCommands { get; set; }

        public bool CanEditorExecuteCommand()
        {
            return CanExecuteCommands;
        }
    }
}
