namespace WPFCommonFiles.Updater
{
	public class DownloadingUpdateState : UpdaterStateViewModelBase
	{
		/// <summary>
		/// Backing field; SetProperty raises PropertyChanged only when the value actually changes.
		/// </summary>
		private int _progress;

		/// <summary>Gets or sets the progress.</summary>
		/// <value>The progress.</value>
		public int Progress
		{
			get
			{
				return _progress;
			}
			set
			{
				SetProperty(ref _progress, value, nameof(Progress));
			}
		}
	}
}
