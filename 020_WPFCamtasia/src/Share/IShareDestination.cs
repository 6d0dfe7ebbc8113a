namespace WPFCamtasia.Share
{
    // This is the base to both, integrated destinations (Youtube, etc) and non-integrated destinations (File, CD)
    // This interface provides the minimum interface so DestinationPage can poll state to be able to hook up Start Button or any
    // other mechanism.
    public interface IShareDestination
    {
        void Produce();
        /// <summary>
        /// Polled before starting Produce. Messages explain why CanProduce is false.
        /// </summary>
        ProductionStatus Producibility { get;}
    }
}
