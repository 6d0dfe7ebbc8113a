/*
 * Fetches a project's duration from the editor interop on a thread-pool task and formats it as
 * clock text.
 */
using InteropDependencies;
using IEditorInterop = WPFCommonFiles.Interfaces.IEditorInterop;
using NeverTranslateNS;
using System;
using System.Threading.Tasks;

namespace WPFCommonFiles.Services
{
	public class ProjectDurationService : IProjectDurationService
	{
		private readonly IEditorInterop _editorInterop;

		public ProjectDurationService(IEditorInterop editorInterop)
		{
			_editorInterop = editorInterop ?? throw new ArgumentNullException(nameof(editorInterop));
		}
		public Task<string> GetDurationForProjectAsync(string projectFile)
		{
			return Task.Run(() =>
			{
				var timeSpanResult = _editorInterop.GetDurationForProject(projectFile);
				// The TimeSpan's ticks become a time on the first day of year 1. For example, 1h
				// 2m 3s gives 01:02:03 and 75 seconds gives 01:15. A negative duration makes the
				// DateTime constructor throw, which faults the task.
				var resultDateTime = new DateTime(timeSpanResult.Ticks);
				var format = timeSpanResult.TotalHours >= 1 ? NeverTranslateClass.NeverTranslate("HH:mm:ss") : NeverTranslateClass.NeverTranslate("mm:ss");
				return resultDateTime.ToString(format);
			});
		}
	}
}
