// Stand-in for the SOAP mail server that error reports are sent to, which can't be had here.
// It listens on 127.0.0.1 and answers the two calls of MarsSOAPMailServerService: Info with its
// description, and SendMail by writing the mail it received into the outbox folder.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml;

namespace SoapMailServer
{
    public class SoapMailServer : IDisposable
    {
        private const string Envelope =
            "<?xml version=\"1.0\" encoding=\"utf-8\"?>" +
            "<soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\" " +
            "xmlns:soapenc=\"http://schemas.xmlsoap.org/soap/encoding/\" " +
            "xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" " +
            "xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" " +
            "soap:encodingStyle=\"http://schemas.xmlsoap.org/soap/encoding/\">" +
            "<soap:Body>{0}</soap:Body></soap:Envelope>";

        private readonly HttpListener listener = new HttpListener();
        private readonly string outbox;
        private int mailCount;

        public SoapMailServer(int port, string outbox)
        {
            this.outbox = outbox;
            listener.Prefixes.Add($"http://127.0.0.1:{port}/");
        }

        public void Start()
        {
            Directory.CreateDirectory(outbox);
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            listener.Close();
        }

        private void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                Answer(context);
            }
        }

        private void Answer(HttpListenerContext context)
        {
            string reply;
            try
            {
                var request = new XmlDocument();
                request.Load(context.Request.InputStream);
                var call = request.GetElementsByTagName("Body", "http://schemas.xmlsoap.org/soap/envelope/")
                    .Cast<XmlElement>().Single().ChildNodes.OfType<XmlElement>().First();
                switch (call.LocalName)
                {
                    case "Info":
                        reply = "<InfoResponse><InfoReturn>" +
                                "<serviceName xsi:type=\"xsd:string\">SOAP mail server stand-in</serviceName>" +
                                "<version xsi:type=\"xsd:float\">1</version>" +
                                "<enabled xsi:type=\"xsd:boolean\">true</enabled>" +
                                "<alternatives xsi:nil=\"true\" />" +
                                "<maxPacketSize xsi:type=\"xsd:string\">0</maxPacketSize>" +
                                "<maxFileSize xsi:type=\"xsd:string\">0</maxFileSize>" +
                                "</InfoReturn></InfoResponse>";
                        break;
                    case "SendMail":
                        WriteMail(call);
                        reply = "<SendMailResponse><SendMailReturn xsi:type=\"xsd:boolean\">true</SendMailReturn></SendMailResponse>";
                        break;
                    default:
                        throw new InvalidOperationException("Unknown call " + call.LocalName);
                }
                context.Response.StatusCode = 200;
            }
            catch (Exception ex)
            {
                reply = "<soap:Fault><faultcode>soap:Server</faultcode><faultstring>" +
                        System.Security.SecurityElement.Escape(ex.Message) + "</faultstring></soap:Fault>";
                context.Response.StatusCode = 500;
            }

            var body = Encoding.UTF8.GetBytes(string.Format(Envelope, reply));
            context.Response.ContentType = "text/xml; charset=utf-8";
            context.Response.ContentLength64 = body.Length;
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }

        /// <summary>
        /// Writes mail.txt with the headers and the plain body, and each attachment under its file
        /// name, into a folder of its own in the outbox.
        /// </summary>
        private void WriteMail(XmlElement call)
        {
            string Text(string name) => Resolve(call[name])?.InnerText ?? "";

            var folder = Path.Combine(outbox, "mail" + Interlocked.Increment(ref mailCount).ToString("000"));
            Directory.CreateDirectory(folder);

            var attachments = Items(call["attachments"]);
            var fileNames = Items(call["fileNames"]);
            var text = new StringBuilder()
                .AppendLine("From: " + Text("senderName") + " <" + Text("senderEmail") + ">")
                .AppendLine("To: " + Text("to"))
                .AppendLine("Cc: " + Text("cc"))
                .AppendLine("Bcc: " + Text("bcc"))
                .AppendLine("Subject: " + Text("subject"))
                .AppendLine()
                .AppendLine(Text("plainBody"));
            for (var i = 0; i < attachments.Length && i < fileNames.Length; i++)
            {
                if (attachments[i] == null || fileNames[i] == null)
                    continue;
                var name = Path.GetFileName(fileNames[i].InnerText);
                File.WriteAllBytes(Path.Combine(folder, name), Convert.FromBase64String(attachments[i].InnerText));
                text.AppendLine("Attachment: " + name);
            }
            File.WriteAllText(Path.Combine(folder, "mail.txt"), text.ToString());
        }

        /// <summary>
        /// The items of an encoded array, a nil item as null.
        /// </summary>
        private static XmlElement[] Items(XmlElement array)
        {
            array = Resolve(array);
            if (array == null)
                return new XmlElement[0];
            return array.ChildNodes.OfType<XmlElement>().Select(Resolve).ToArray();
        }

        /// <summary>
        /// Follows an href="#id" to the element it names; a nil element gives null.
        /// </summary>
        private static XmlElement Resolve(XmlElement element)
        {
            if (element == null || element.GetAttribute("nil", "http://www.w3.org/2001/XMLSchema-instance") == "true")
                return null;
            var href = element.GetAttribute("href");
            if (!href.StartsWith("#"))
                return element;
            var id = href.Substring(1);
            return Resolve(element.OwnerDocument.SelectNodes("//*[@id]").OfType<XmlElement>()
                .First(e => e.GetAttribute("id") == id));
        }
    }
}
