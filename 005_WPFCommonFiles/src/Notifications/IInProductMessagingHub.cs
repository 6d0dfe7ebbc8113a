using System;

namespace WPFCommonFiles.Notifications
{
    // IInProductMessagingHub acts as a centralized class that when subscribed to will notify any consumers
    // of in-product messages which messages have been received
    public interface IInProductMessagingHub
    {
        /// <summary>
        /// Stores the message as the last message and raises InProductMessageReceived.
        /// </summary>
        void PushMessage(IInProductMessage message);

        event EventHandler<InProductMessageReceivedEventArgs> InProductMessageReceived;

        IInProductMessage GetLastMessage();
    }
}
