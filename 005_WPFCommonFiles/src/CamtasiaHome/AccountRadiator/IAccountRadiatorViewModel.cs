/*
 * Declares no members, so the type serves only as a marker.
 */
namespace WPFCommonFiles.CamtasiaHome.AccountRadiator
{
    public interface IAccountRadiatorViewModel
    {

    }
}
