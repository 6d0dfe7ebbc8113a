/*
 * Exposes the project edit rate as a view-model property kept in step with an injected gate. The
 * constructor rejects a null gate and subscribes to its change event. Each notification stores the
 * new rate through SetProperty, then raises EditRateChanged with the old and new values unless
 * they are equal or either is zero or negative.
 */
using System;
using WPFCommonViewModel.ViewModel;

namespace WPFCommonFiles.ProjectEditRate
{
	public class ProjectEditRateProvider : ViewModelBase, IProjectEditRateProvider
	{
		private readonly IProjectEditRateGate _projectEditRateGate;

		/// <summary>
		/// Creates an instance of the <see cref="ProjectEditRateProvider"/> with
		/// a supplied <see cref="IProjectEditRateGate"/> implementation.
		/// </summary>
		/// <param name="projectEditRateGate">The <see cref="IProjectEditRateGate"/> implementation.</param>
		public ProjectEditRateProvider(IProjectEditRateGate projectEditRateGate)
		{
			_projectEditRateGate = projectEditRateGate
				?? throw new ArgumentNullException(nameof(projectEditRateGate));
			_projectEditRateGate.ProjectEditRateChanged += ProjectEditRateChangedHandler;
		}

		/// <inheritdoc/>
		public event EventHandler<ProjectEditRateEventArgs> EditRateChanged;

		/// <summary>
		/// Starts at 30, so the first notification with any other positive rate raises
		/// EditRateChanged.
		/// </summary>
		private double _editRate = 30d;
		/// <inheritdoc/>
		public double EditRate
		{
			get => _editRate;
			private set => SetProperty(ref _editRate, value, nameof(EditRate));
		}

		#region Private methods

		private void ProjectEditRateChangedHandler(
			object sender,
			ProjectEditRateChangedEventArgs e
		)
		{
			var oldEditRate = EditRate;
			// Stored before the check, so the property always takes the new value even when no
			// event follows; for example, 30 to 0 updates EditRate but is not announced.
			EditRate = e.EditRate;

			if (
				(oldEditRate == EditRate)
				|| (oldEditRate <= 0d)
				|| (EditRate <= 0d)
			)
			{
				return;
			}

			EditRateChanged?.Invoke(this,
				new ProjectEditRateEventArgs(oldEditRate, EditRate));
		}
		#endregion
	}
}
