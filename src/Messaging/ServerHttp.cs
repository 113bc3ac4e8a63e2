/*
 * Runs a loopback TCP server on port 55555 that answers the PING probe with PONG. Start opens the
 * listener and then a background worker thread. The worker accepts one client at a time, reads a
 * single string, replies if it is PING, and closes the connection. Stop clears IsRunning and stops
 * the listener, which makes the blocked accept throw, so the worker logs the exception, sees the
 * flag is false and ends.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Mars.Common.Logging;
using System.Web.Script.Serialization;

namespace Mars.Common.Messaging
{
    public class ServerHttp : ServerBase
    {
        const int Port = 55555;
        TcpListener listener;
        Thread thread;

        public override void Start() => StartListener();
        
        void StartListener()
        {
            listener = new TcpListener(IPAddress.Loopback, Port);
            listener.Start();
            // Set before the worker starts, so a Stop that comes first is not undone by it.
            IsRunning = true;
            // A background thread does not keep the process alive once the foreground threads
            // finish.
            thread = new Thread(WorkerThread) {IsBackground = true};
            thread.Start();
        }

        public override void Stop()
        {
            IsRunning = false;
            listener.Stop();
        }

        void WorkerThread()
        {
            // The flag is checked only between connections, so an accept that is already waiting
            // ends through the exception that Stop causes.
            while (IsRunning)
            {
                try
                {
                    using (TcpClient client = listener.AcceptTcpClient())
                    using (NetworkStream stream = client.GetStream())
                    {
                        ProcessClient(stream);
                    }
                } catch (Exception ex)
                {
                    // An error from one client is logged, and the loop goes on to the next
                    // connection.
                    Log.ErrorFormat("Message processing exception: {0}", ex.ToString());
                }
            }
        }

        void ProcessClient(NetworkStream stream)
        {
            var streamString = new StreamString(stream);
            string request = streamString.ReadString();
            
            // Any other text, including null when the client closes early, gets no reply.
            if (request == "PING")
            {
                streamString.WriteString("PONG");
            }
        }
        
        Message ReadMessage(NetworkStream stream)
        {
            var streamString = new StreamString(stream);
            string messageText = streamString.ReadString();
            
            if (string.IsNullOrEmpty(messageText))
            {
                return null;
            }

            var serializer = new JavaScriptSerializer();
            return serializer.Deserialize<Message>(messageText);
        }

        public override void RegisterMessageHandler<TMessage>(Action<TMessage> handler) { }

        public override void RegisterMessageHandler<TMessage, TResponse>(Func<TMessage, TResponse> handler) { }
    }
}
