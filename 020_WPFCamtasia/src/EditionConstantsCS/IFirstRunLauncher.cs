namespace EditionConstantsCS
{
  /// <summary>
  /// Delegate for first run launcher, needed to avoid pinvoke in unshared part of WPFCamtasia
  /// </summary>
  public delegate void FirstRunLauncherDelegate();
}
