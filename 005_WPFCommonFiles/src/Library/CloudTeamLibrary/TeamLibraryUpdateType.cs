/*
 * Marks a team library change as Added (the default, 0) or Removed.
 */
namespace WPFCommonFiles.Library.CloudTeamLibrary
{
	public enum TeamLibraryUpdateType
	{
		Added,
		Removed
	}
}
