namespace WPFCommonFiles.Notifications
{
    // IInProductMessage acts as an interface that a consumer can use to access the text of an in product
    // message from the individual in product messages of TryCamtasia, PurchaseCamtasia and SupportWindow
    public interface IInProductMessage
    {
        string Contents { get; }
    }
}
