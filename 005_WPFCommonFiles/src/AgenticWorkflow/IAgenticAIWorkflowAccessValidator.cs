using System.Threading.Tasks;

namespace WPFCommonFiles.AgenticWorkflow
{
    /// <summary>
    /// Checks that the signed-in user is entitled to the agentic AI workflow.
    /// </summary>
    public interface IAgenticAIWorkflowAccessValidator
    {
        Task<bool> CheckHasEntitlementAsync();
    }
}
