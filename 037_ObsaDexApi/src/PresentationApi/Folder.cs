/*
 * Folder declares no members, so its instances carry no data.
 */
namespace ObsaDex.Api.PresentationApi
{
    public class Folder
    {
    }
}
