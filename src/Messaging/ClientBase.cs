using Mars.Common.Tools;

namespace Mars.Common.Messaging
{
    public abstract class ClientBase: IMessageSender
    {
        public abstract void Send<TMessage>(TMessage message);
        public abstract TResponse SendAndReceive<TMessage, TResponse>(TMessage message);

        /// <summary>
        /// Nothing means presence could not be determined.
        /// </summary>
        public abstract Maybe<bool> IsServerRunning();
    }
}
