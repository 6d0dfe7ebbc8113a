/*
 * Write-only access to the audio editing flag; no getter is exposed.
 */
namespace WPFTimeline.ViewModel
{
    public interface IEditingStateModifier
    {
        bool IsAudioEditing { set; }
    }
}
