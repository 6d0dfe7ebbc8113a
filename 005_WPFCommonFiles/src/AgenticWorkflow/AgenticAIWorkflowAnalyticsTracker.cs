/*
 * Records agentic AI workflow actions as analytics events. Each public method makes one Track call
 * on the injected analytics gate, pairing the AgenticAIWorkflow category with one fixed event
 * type. The class keeps no state besides the gate, so the methods can be called in any order and
 * each call sends exactly one event.
 */
using CamtasiaGeneration.Analytics;
using InteropDependencies.Analytics;

namespace WPFCommonFiles.AgenticWorkflow {
	public class AgenticAIWorkflowAnalyticsTracker : IAgenticAIWorkflowAnalyticsTracker {

		#region Fields

		private readonly IAnalyticsGate _analyticsGate;

		#endregion

		#region Constructors

		public AgenticAIWorkflowAnalyticsTracker(IAnalyticsGate analyticsGate) {
			// A null gate is rejected here, so the Track calls below need no null checks.
			_analyticsGate = analyticsGate ?? throw new System.ArgumentNullException(nameof(analyticsGate));
		}

		#endregion

		#region IAgenticAIWorkflowAnalyticsTracker Members

		public void AgenticAIWorkflowTurnedOff() {
			_analyticsGate.Track(AnalyticsCategoryTypes.AgenticAIWorkflow, AnalyticsEventTypes.AgenticAIWorkflowToggledOff);
		}

		public void AgenticAIWorkflowTurnedOn() {
			_analyticsGate.Track(AnalyticsCategoryTypes.AgenticAIWorkflow, AnalyticsEventTypes.AgenticAIWorkflowToggledOn);
		}

		public void AllowingScriptExecutionThisSession() {
			_analyticsGate.Track(AnalyticsCategoryTypes.AgenticAIWorkflow, AnalyticsEventTypes.AgenticAIWorkflowManualAllowScriptExecutionToggled);
		}

		public void AlwaysAllowingScriptExecution() {
			_analyticsGate.Track(AnalyticsCategoryTypes.AgenticAIWorkflow, AnalyticsEventTypes.AgenticAIWorkflowAlwaysAllowScriptExecutionToggled);
		}

		public void CancelingScriptExecution() {
			// The event recorded is the cancellation of turning off manual script-execution
			// permission, which is narrower than the method name suggests.
			_analyticsGate.Track(AnalyticsCategoryTypes.AgenticAIWorkflow, AnalyticsEventTypes.AgenticAIWorkflowManualAllowScriptExecutionTurnOffCancellation);
		}

		public void ToggledAlwaysAllowScriptExecution() {
			// Despite the method name, the event recorded is the prompt shown when turning off
			// always-allow script execution.
			_analyticsGate.Track(AnalyticsCategoryTypes.AgenticAIWorkflow, AnalyticsEventTypes.AgenticAIWorkflowAlwaysAllowScriptExecutionTurnOffPromptDisplayed);
		}

		public void ExternalLuaCommandExecuted() {
			_analyticsGate.Track(AnalyticsCategoryTypes.AgenticAIWorkflow, AnalyticsEventTypes.AgenticAIWorkflowExternalLuaCommandInputExecuted);
		}

		#endregion
	}
}
