/*
 * Declares a provider that exposes the edit rate and its change event. Also declares a gate that
 * changes the project edit rate, gets and sets the conversion preference and reports the highest
 * supported frame rate.
 */
using System;
using WPFCommonFiles.DataTypes;

namespace WPFCommonFiles.ProjectEditRate
{
    public interface IProjectEditRateProvider
    {
        double EditRate { get; }

        event EventHandler<ProjectEditRateEventArgs> EditRateChanged;
    }

    public interface IProjectEditRateGate
    {
        event EventHandler<ProjectEditRateChangedEventArgs> ProjectEditRateChanged;

        void ChangeProjectEditRate(double editRate);

        EditingRateConversionTypes GetEditingRatePreference();
        void SetEditingRatePreference(EditingRateConversionTypes editingRateConversion);

        int GetHighestSupportedFrameRate();
    }
}
