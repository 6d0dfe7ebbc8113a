/*
 * Binds the editing-rate conversion preference and shows the high frame rate. Both values are read
 * from the app context once, in the constructor. The preference goes straight into the field, so
 * construction writes nothing back.
 */
using System.Windows.Automation;
using System.Windows.Media.Media3D;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Extensibility.Contexts;
using WPFCommonViewModel.ViewModel;

namespace WPFCommonFiles.Features.HighFrameRate
{
    public class ProjectEditRatePreferencesControllerViewModel : ProjectEditRateModifierViewModelBase
    {
        public ProjectEditRatePreferencesControllerViewModel(IProjectEditRateAppContext projectEditRateAppContext) 
            : base(projectEditRateAppContext)
        {
            _editingRatePreference = projectEditRateAppContext.GetEditingRatePreference();
            HighFrameRateRate = projectEditRateAppContext.HighFrameRateRate;
        }

        private EditingRateConversionTypes _editingRatePreference;
        public EditingRateConversionTypes EditingRatePreference
        {
            get { return _editingRatePreference; }
            set
            {
                // Writes to the app context only when SetProperty returns true.
                if (SetProperty(ref _editingRatePreference, value))
                {
                    ProjectEditRateAppContext.SetEditingRatePreference(value);
                }
            }
        }

        /// <summary>
        /// Snapshot taken at construction; later changes in the context do not update it.
        /// </summary>
        public int HighFrameRateRate { get; private set; }
    }
}
