/*
 * Contract with two members: send registration info, and report whether it is already validated.
 */
namespace WPFCommonFiles.Interfaces
{
    public interface IKeyValidationService
    {
        void SendRegistrationInfoToKeyValidationServer();
        bool IsAlreadyValidated();
    }
}
