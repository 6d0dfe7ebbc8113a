namespace WPFCommonFiles.Interfaces
{
   public interface IProgramInfoInterop
   {

      /// <summary>
      /// Where Recorder is, including the .exe file name itself
      /// </summary>
      string GetRecorderPath();

      /// <summary>
      /// Where PowerPoint is, including the .exe file name itself
      /// </summary>
      string GetPowerPointPath();

      string GetMediaFolderForSoundFX();

      string GetMediaFolderForToolPreviews();

      string GetMediaFolderForImages();
      /// <summary>
      /// The returned key differs depending on forceTP.
      /// </summary>
      string GetStudioBaseKey(bool forceTP);
      string GetGettingStartedProjectPath();

      string GetProjectFolder();

      /// <summary>
      /// Unlike the recorder and PowerPoint paths, these return folders, not executable file names.
      /// </summary>
      string GetCamtasiaAppDataFolder();
   }
}
