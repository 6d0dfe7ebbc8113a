/*
 * Builds ProjectInternal instances from a project file, from JSON text, or empty at a given edit
 * rate.
 */
using System.IO;
using ObsaDex.Luma;

namespace WPFCommonFiles.Production
{
    public class ProjectInternalCreator : IProjectInternalCreator
    {
        public ProjectInternal Create(string projectFilePath, bool forceOfflineSources)
        {
            try
            {
                string json = File.ReadAllText(projectFilePath);
                string projectDirectory = Path.GetDirectoryName(projectFilePath);

                return ProjectInternal.FromJSON(json, projectDirectory, forceOfflineSources);
            }
            catch
            {
                // Any read or parse failure gives null instead of an exception.
                return null;
            }
        }

        public ProjectInternal FromJson(string projectJson, bool forceOfflineSources)
        {
            // JSON without a file has no directory, so an empty one is passed.
            return ProjectInternal.FromJSON(projectJson, string.Empty, forceOfflineSources);
        }

        public ProjectInternal FromEditRate(int editRate)
        {
            return new ProjectInternal(editRate);
        }
    }
}
