/*
 * Common shape for message servers: start, stop, handler registration for one-way and
 * request-response messages, and a running flag that only subclasses can set.
 */
using System;
using System.Collections.Generic;

namespace Mars.Common.Messaging
{
    public abstract class ServerBase : IMessageListener
    {
        public bool IsRunning { get; protected set; }
        /// <summary>
        /// Maps a string key to a callback that takes raw message text; subclasses share it.
        /// </summary>
        protected readonly Dictionary<string, Action<string>> handlers = new Dictionary<string, Action<string>>();

        public abstract void Start();

        public abstract void Stop();

        public abstract void RegisterMessageHandler<TMessage>(Action<TMessage> handler);

        public abstract void RegisterMessageHandler<TMessage, TResponse>(Func<TMessage, TResponse> handler);
    }
}
