/*
 * Factory contract that creates a transcoding service from an output path, project, option string
 * and render mode.
 */
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.ProductionInterop;
using SystemInterface.IO;
using SystemWrapper.IO;

namespace WPFCamtasia.Production
{
	public interface ITranscodingServiceFactory
	{
		ITranscodingService CreateTranscodingService(
			string outputPath,
			string tscproj,
			string options,
			RenderMode renderMode);
	}
}
