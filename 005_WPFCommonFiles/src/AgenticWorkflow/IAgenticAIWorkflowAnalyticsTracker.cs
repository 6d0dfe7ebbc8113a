namespace WPFCommonFiles.AgenticWorkflow
{
	/// <summary>
	/// Analytics events of the agentic AI workflow: turning it on or off and the choices made
	/// before an external script runs.
	/// </summary>
	public interface IAgenticAIWorkflowAnalyticsTracker
	{
		void AgenticAIWorkflowTurnedOff();
		void AgenticAIWorkflowTurnedOn();
		void AllowingScriptExecutionThisSession();
		void AlwaysAllowingScriptExecution();
		void CancelingScriptExecution();
		void ToggledAlwaysAllowScriptExecution();
		void ExternalLuaCommandExecuted();
	}
}
