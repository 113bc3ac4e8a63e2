/*
 * Checks the inter-process messaging pieces: the named-pipe Server with its typed handlers,
 * StreamString's framing of strings, the HTTP loopback server and client, and the SingleInstance
 * check. A pipe message travels as a JSON Message whose Data is itself the JSON of the payload,
 * and the server picks the handler by the Type name.
 */
using System;
using System.IO;
using System.IO.Pipes;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Web.Script.Serialization;
using Mars.Common.Messaging;
using Mars.Common.Tools;
using Xunit;

namespace Mars.Common.Tests
{
    public class MessagingTests
    {
        public class Note
        {
            public string Text { get; set; }
        }

        public class Ping
        {
            public int Count { get; set; }
        }

        /// <summary>
        /// Sends one envelope as Client does (Client's own pipe constructor is not supported on
        /// Mono) and reads the reply when one is expected. Mono's pipes are sockets: a client
        /// that comes before the server has opened its next pipe is lost, so the exchange waits.
        /// </summary>
        private static string Exchange(string pipeName, string type, object message, bool reply)
        {
            var serializer = new JavaScriptSerializer();
            using (var stream = new NamedPipeClientStream(".", pipeName, PipeDirection.InOut))
            {
                stream.Connect(2000);
                var streamString = new StreamString(stream);
                // The payload is serialized twice, first into Data and then as the whole envelope,
                // so Data arrives as a JSON string.
                streamString.WriteString(serializer.Serialize(new Message { Type = type, Data = serializer.Serialize(message) }));
                var text = reply ? streamString.ReadString() : null;
                Thread.Sleep(300);
                return text;
            }
        }

        [Fact]
        public void PipeServerDispatchesOneWayAndRequestReplyMessages()
        {
            // A fresh GUID in the pipe name keeps separate runs apart.
            var pipeName = "mars-test-" + Guid.NewGuid().ToString("N");
            var server = new Server(pipeName);
            var notes = new System.Collections.Concurrent.BlockingCollection<string>();
            // The handler with one type parameter is one-way; the one with two returns a reply
            // object, which comes back on the same pipe.
            server.RegisterMessageHandler<Note>(note => notes.Add(note.Text));
            server.RegisterMessageHandler<Ping, Ping>(ping => new Ping { Count = ping.Count + 1 });
            server.Start();

            // An envelope whose Type names no handler is dropped.
            Exchange(pipeName, "Unknown", new Note { Text = "dropped" }, false);
            Exchange(pipeName, nameof(Note), new Note { Text = "hello" }, false);
            Assert.True(notes.TryTake(out var text, 5000));
            Assert.Equal("hello", text);

            var reply = Exchange(pipeName, nameof(Ping), new Ping { Count = 41 }, true);
            // The reply is the Ping built by the handler, 41 + 1.
            Assert.Equal(42, new JavaScriptSerializer().Deserialize<Ping>(reply).Count);

            Assert.True(server.IsRunning);
            server.Stop();
            Assert.False(server.IsRunning);
            // Only hello was added and it was taken, so an empty collection confirms the dropped
            // note never reached the Note handler.
            Assert.Equal(0, notes.Count);
        }

        [Fact]
        public void StreamStringReadsAMessageThatComesInPieces()
        {
            // An anonymous pipe hands over bytes only as they are written, so the reader really
            // does see the message in two parts.
            using (var writer = new AnonymousPipeServerStream(PipeDirection.Out))
            using (var reader = new AnonymousPipeClientStream(PipeDirection.In, writer.ClientSafePipeHandle))
            {
                var bytes = new MemoryStream();
                new StreamString(bytes).WriteString("hello in pieces");
                var data = bytes.ToArray();
                // The first 6 bytes go at once and the rest 200 ms later, so ReadString has to
                // keep reading until the whole message is in.
                writer.Write(data, 0, 6);
                var rest = Task.Run(() =>
                {
                    Thread.Sleep(200);
                    writer.Write(data, 6, data.Length - 6);
                });
                Assert.Equal("hello in pieces", new StreamString(reader).ReadString());
                rest.Wait();
            }
        }

        [Fact]
        public void LoopbackPingFindsTheRunningServerOnly()
        {
            // Stopped at once, before its worker has run, the server still ends its worker.
            var stopped = new ServerHttp();
            stopped.Start();
            stopped.Stop();
            // The worker thread is held in a private field that is read by reflection; Join
            // returning within 2 s shows the thread ended.
            var worker = (Thread)typeof(ServerHttp).GetField("thread", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(stopped);
            Assert.True(worker.Join(2000));

            var server = new ServerHttp();
            server.Start();
            // IsServerRunning answers through a Maybe: true while the server runs, and false after
            // Stop.
            Assert.Equal(Maybe.From(true), new ClientHttp().IsServerRunning());

            server.Stop();
            Assert.Equal(Maybe.From(false), new ClientHttp().IsServerRunning());
        }

        [Fact]
        public void SecondInstanceWithTheSameNameIsNotFirst()
        {
            var name = "mars-test-" + Guid.NewGuid().ToString("N");
            using (var first = new SingleInstance(name))
            using (var second = new SingleInstance(name))
            {
                // The first holder of the name counts as first while it lives; a second instance
                // with the same name does not.
                Assert.True(first.IsFirstInstance);
                Assert.False(second.IsFirstInstance);
            }
            using (var again = new SingleInstance(name))
                Assert.True(again.IsFirstInstance);
        }
    }
}
