/*
 * Declares no members, so implementing it adds no obligations. Code holding this type can call
 * nothing on it without a cast.
 */
using System.Windows.Input;
using InteropDependencies.AudiateIntegration;
using ISelectionGate = WPFCommonFiles.Interfaces.ISelectionGate;
using InteropDependencies.ExternalWebAccess;
using InteropDependencies.Timeline;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using WPFSharedFiles.DeploymentTool;

namespace WPFCommonFiles.Audiate
{
    public interface IAudiateViewModel
    {

    }
}
