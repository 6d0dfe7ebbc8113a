/*
 * Import content: type, extension and subfolder names, plus an async function taking a string, a
 * conflict resolver and a progress reporter.
 */
using System;
using System.Threading.Tasks;
using WPFCommonFiles.CustomControls;

namespace WPFCamtasia.Packaging
{
    public interface IPackageImportContent
	{
		string Type { get; }
		string Extension { get; }
		string SubfolderName { get; }

		Func<string,
			 IImportConflictResolver,
			 IProgress<double>,
			 Task<bool>> AsyncImportFunc { get; }
	}
}
