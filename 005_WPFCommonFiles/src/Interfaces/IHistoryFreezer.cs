/*
 * Brackets a control edit between start and end calls taking a FreezeType, where the end call can
 * cancel.
 */
using FreezeType = InteropDependencies.Project.FreezeType;

namespace WPFCommonFiles.Interfaces
{
    public interface IHistoryFreezer
    {
        void StartControlEdit(FreezeType freezeType);
        void EndControlEdit(FreezeType freezeType, bool cancel);
    }
}
