/*
 * Declares no members, so implementing it adds no contract beyond the type itself; it marks
 * account state view models.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Input;
using System.Windows.Media;
using CommonManagedRes;
using NeverTranslateNS;
using WPFCommonFiles.Identity;
using WPFCommonFiles.Services;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;

namespace WPFCommonFiles.CamtasiaHome.AccountRadiator
{
    public interface IAccountStateViewModel
    {

    }
}
