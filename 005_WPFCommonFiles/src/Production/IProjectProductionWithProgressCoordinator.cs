/*
 * Runs MP4 or WAV production behind a progress dialog. The title and description are set before a
 * run, and FailureMessage is read after one.
 */
using System.Windows;
using WPFCommonFiles.Dialogs;
using WPFCommonFiles.DataTypes;

namespace WPFCommonFiles.Production
{
	public interface IProjectProductionWithProgressCoordinator
	{
		string FailureMessage { get; }
		ProgressDialogResult CoordinateMp4Production(string outputFilePath, string projectFilePath, Size outputDimensions,
			RenderMode renderer, string gpuName);

		ProgressDialogResult CoordinateWavProduction(string outputFilePath, IProjectInternal project);

		string ProgressDialogTitle { get; set; }

		string ProgressDialogDescription { get; set; }
	}
}
