namespace WPFCommonFiles.UserContent;

/// <summary>
/// One of the project collections the recent content shows.
/// </summary>
public class ProjectCollectionViewModel
{
}
