using CSBA.DataTypes;

namespace CSBA.Interfaces
{
    /// <summary>
    /// Sets the current install state of the bootstrapper.
    /// </summary>
    public interface IInstallStateSwitcher
    {
        /// <summary>
        /// Sets the installation state.
        /// </summary>
        /// <param name="state"></param>
        void SetInstallState(CSBA.DataTypes.InstallState state);
    }
}
