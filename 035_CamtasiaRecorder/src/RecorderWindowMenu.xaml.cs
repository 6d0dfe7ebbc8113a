/*
 * Recorder menu whose one handler forces a full garbage collection on demand.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace CamtasiaRecorder
{
	/// <summary>
	/// Recorder Window menu.
	/// </summary>
	public partial class RecorderWindowMenu : Menu
	{
		public RecorderWindowMenu()
		{
			InitializeComponent();
		}

		private void ForceGarbageCollection_Click(object sender, RoutedEventArgs e)
		{
			GC.Collect();
			// Waiting lets pending finalizers run, so the second Collect can reclaim what they
			// released.
			GC.WaitForPendingFinalizers();
			GC.Collect();
		}
	}
}
