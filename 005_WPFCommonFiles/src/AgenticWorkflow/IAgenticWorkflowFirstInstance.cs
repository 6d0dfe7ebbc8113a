namespace WPFCommonFiles.AgenticWorkflow
{
    /// <summary>
    /// The first editor instance's listener for script requests from outside the editor.
    /// </summary>
    public interface IAgenticWorkflowFirstInstance
    {
        void StartListening();
    }
}
