namespace WPFCommonFiles.Interfaces
{
    public interface IPlayerProvider
    {
        bool CanPlayPause();
        bool IsPlaying();

        // single player controls, could be made to work for multiple renderers.
        void Play();
        void PlayIndefinitely();
        void PlayFromPreviousStartTime();
        /// <summary>
        /// restorePlayhead puts the playhead back where it was once the selection has played.
        /// </summary>
        void PlaySelection(long startTime, long endTime, bool restorePlayhead);
        /// <summary>
        /// Repeats the range from startTime to endTime until Pause or StopPlayer is called.
        /// </summary>
        void LoopSelection(long startTime, long endTime);
        void Pause();
        void StopPlayer();
    }
}
