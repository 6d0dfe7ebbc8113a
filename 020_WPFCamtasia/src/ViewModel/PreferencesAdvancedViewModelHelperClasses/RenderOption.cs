using WPFElementsRes.Properties;

namespace WPFCamtasia.ViewModel.PreferencesAdvancedViewModelHelperClasses
{
	/// <summary>
	/// This class is the glue to connect a GPU name and whether it is the recommended renderer.
	/// </summary>
	class RenderOption
	{
		private string _GpuName;

		private bool _IsRecommended;

		public RenderOption(string gpuName, bool isRecommended)
		{
			_GpuName = gpuName;
			_IsRecommended = isRecommended;
		}

		public override string ToString()
		{
			// When not recommended, the second format argument is empty, so the label shows just
			// the GPU name.
			string recommededOn = IsRecommended
									? PreferencesAdvancedProperties.Text_GPURendererRecommended
									: string.Empty;
			return string.Format(PreferencesAdvancedProperties.Text_OpenGLRenderer, _GpuName, recommededOn);
		}

		/// <summary>
		/// Compares only GPU names, so two options for the same GPU match even if only one is
		/// recommended; rhs must not be null.
		/// </summary>
		public bool Matches(RenderOption rhs)
		{
			return GpuName == rhs.GpuName;
		}

		public string GpuName { get { return _GpuName; } }

		/// <summary>
		/// Settable after construction so the recommended flag can change without replacing the
		/// option.
		/// </summary>
		public bool IsRecommended { get { return _IsRecommended; } set { _IsRecommended = value; } }
	}

}
