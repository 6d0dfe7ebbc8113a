/*
 * Edit start and end callbacks, each tagged with a freeze type, implemented by a view model.
 */
using FreezeType = InteropDependencies.Project.FreezeType;

namespace WPFCommonFiles.Interfaces
{
    public interface IFocusReporter
    {
        void EndControlEdit(FreezeType freezeType, bool cancel);
        void StartControlEdit(FreezeType freezeType);
    }
}
