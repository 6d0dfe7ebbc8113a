namespace WPFCommonFiles.Interfaces
{
    public interface IKillDateGate
    {
        // returns 'true' if this is a Beta build and its expiry date has passed
        bool IsBetaExpired();

        // returns 'true' if this is a Beta build
        bool IsBetaBuild();
    }
}
