/*
 * Holds a single current URL that can be read and replaced.
 */
namespace WPFCamtasia.Features.ShotList
{
    public interface IURLHolder
    {
        string CurrentURL { get; set; }
    }
}
