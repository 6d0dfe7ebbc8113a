/*
 * Reports incompatible project features through two events, one on exporting and one on opening;
 * CheckProjectIncompatibilityOnExporting runs the export check and returns a bool.
 */
using System;
using IncompatibleFeaturesFoundEventArgs = InteropDependencies.Project.IncompatibleFeaturesFoundEventArgs;

namespace WPFCommonFiles.Interfaces
{
    public interface IProjectCompatibilityGate
    {
        event EventHandler<IncompatibleFeaturesFoundEventArgs> IncompatibleFeaturesFoundOnExporting;
        event EventHandler<IncompatibleFeaturesFoundEventArgs> IncompatibleFeaturesFoundOnOpening;
        bool CheckProjectIncompatibilityOnExporting();
    }
}
