/*
 * Server environments to validate against; Dev, not Local, is the default value.
 */
namespace ObsaDex.KeyValidation.Validation
{
    public enum BaseServer
    {
        Local = -1,
        Dev = 0,
        Stage = 1,
        Live = 2,
    }
}
