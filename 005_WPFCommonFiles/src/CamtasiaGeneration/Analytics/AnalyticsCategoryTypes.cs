/*
 * Analytics categories; members take implicit values from zero, so Project_Exports is 0.
 */
namespace CamtasiaGeneration.Analytics
{
	public enum AnalyticsCategoryTypes
	{
		Project_Exports,
		Publishing,
		SmartPlayer,
		Recording,
		Project,
		Project_Artifacts,
		Editing,
		Project_Imports,
		Media_Imports,
		Conversion,
		D3D11_Driver_Type,
		Preview_Renderer,
		Licensing
	}
}
