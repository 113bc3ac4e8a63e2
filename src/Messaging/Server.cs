using System;
using System.IO.Pipes;
using System.Threading;
using System.Web.Script.Serialization;
using Mars.Common.Logging;

namespace Mars.Common.Messaging
{
    /// <summary>
    /// The named-pipe server that Client talks to: each connection carries one Message envelope,
    /// which goes to the handler registered for its Type; a request-reply handler's result goes
    /// back on the same connection.
    /// </summary>
    public class Server : ServerBase
    {
        readonly string pipeName;
        Thread thread;

        /// <summary>
        /// The connection whose message is being handled, for a request-reply handler to answer on.
        /// </summary>
        NamedPipeServerStream connection;

        public Server(string pipeName)
        {
            this.pipeName = pipeName;
        }

        public override void Start()
        {
            IsRunning = true;
            thread = new Thread(WorkerThread) {IsBackground = true};
            thread.Start();
        }

        public override void Stop()
        {
            IsRunning = false;
            // A connection of its own wakes the worker from WaitForConnection, so it sees the flag.
            try
            {
                using (var wake = new NamedPipeClientStream(".", pipeName))
                    wake.Connect(1000);
            }
            catch (Exception ex)
            {
                Log.Warn("Stopping the pipe server: " + ex.Message);
            }
            thread.Join();
        }

        void WorkerThread()
        {
            while (IsRunning)
            {
                try
                {
                    using (connection = new NamedPipeServerStream(pipeName))
                    {
                        connection.WaitForConnection();
                        if (IsRunning)
                            ProcessMessage(connection.ReadString());
                    }
                }
                catch (Exception ex)
                {
                    // One bad client does not stop the server.
                    Log.ErrorFormat("Message processing exception: {0}", ex.ToString());
                }
            }
        }

        void ProcessMessage(string messageText)
        {
            // An empty message or one whose type has no handler is dropped.
            if (string.IsNullOrEmpty(messageText))
                return;
            var message = new JavaScriptSerializer().Deserialize<Message>(messageText);
            if (message?.Type != null && handlers.TryGetValue(message.Type, out var handler))
                handler(message.Data);
        }

        public override void RegisterMessageHandler<TMessage>(Action<TMessage> handler)
        {
            // The key is the short class name, as Client sends it.
            handlers[typeof(TMessage).Name] = data => handler(new JavaScriptSerializer().Deserialize<TMessage>(data));
        }

        public override void RegisterMessageHandler<TMessage, TResponse>(Func<TMessage, TResponse> handler)
        {
            handlers[typeof(TMessage).Name] = data =>
            {
                var serializer = new JavaScriptSerializer();
                var response = handler(serializer.Deserialize<TMessage>(data));
                connection.WriteString(serializer.Serialize(response));
            };
        }
    }
}
