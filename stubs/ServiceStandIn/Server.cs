// Stand-in for the vendor's two SOAP web services (outside hosts): the licensing service
// (Activate, Query), which as a licence server always refuses, and the customer notification
// service (GetNotifications), which answers with the notices of its data file that match the
// requested products and versions. One HttpListener on 127.0.0.1 serves both, on any path.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml;

namespace ServiceStandIn
{
    public class Server : IDisposable
    {
        private readonly HttpListener m_listener = new HttpListener();
        private readonly XmlDocument m_notices = new XmlDocument();
        private readonly Thread m_thread;

        public Server(int port, string noticesFile)
        {
            m_notices.Load(noticesFile);
            BaseUrl = "http://127.0.0.1:" + port + "/";
            m_listener.Prefixes.Add(BaseUrl);
            m_listener.Start();
            m_thread = new Thread(Serve) { IsBackground = true };
            m_thread.Start();
        }

        public string BaseUrl { get; private set; }

        /// <summary>A port nothing listens on now.</summary>
        public static int FreePort()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8731;
            string file = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "notices.xml");
            Server server = new Server(port, file);
            Console.WriteLine("ServiceStandIn listening on " + server.BaseUrl + " (Ctrl+C stops)");
            Thread.Sleep(Timeout.Infinite);
        }

        public void Dispose()
        {
            m_listener.Close();
        }

        private void Serve()
        {
            while (m_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = m_listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                try
                {
                    Answer(context);
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine("ServiceStandIn: " + e.Message);
                    context.Response.StatusCode = 500;
                }
                context.Response.Close();
            }
        }

        // Reads <soap:Envelope><soap:Body><Op xmlns=ns><xmlText>base64</xmlText></Op> and answers
        // <OpResponse xmlns=ns><OpResult>base64</OpResult></OpResponse>.
        private void Answer(HttpListenerContext context)
        {
            XmlDocument envelope = new XmlDocument();
            envelope.Load(context.Request.InputStream);
            XmlElement call = (XmlElement)envelope.SelectSingleNode("/*/*[local-name()='Body']/*");
            XmlDocument request = new XmlDocument();
            request.LoadXml(Encoding.UTF8.GetString(Convert.FromBase64String(call.FirstChild.InnerText)));

            string reply;
            if (call.LocalName == "Activate")
                reply = Refusal("Licence activation", request);
            else if (call.LocalName == "Query")
                reply = Refusal("Key file update", request);
            else if (call.LocalName == "GetNotifications")
                reply = Notifications(request);
            else
                throw new InvalidOperationException("unknown operation " + call.LocalName);

            string body = "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body>"
                + "<" + call.LocalName + "Response xmlns=\"" + call.NamespaceURI + "\"><" + call.LocalName + "Result>"
                + Convert.ToBase64String(Encoding.UTF8.GetBytes(reply)) + "</" + call.LocalName + "Result></" + call.LocalName + "Response>"
                + "</soap:Body></soap:Envelope>";
            byte[] bytes = Encoding.UTF8.GetBytes(body);
            context.Response.ContentType = "text/xml; charset=utf-8";
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
        }

        private static string Refusal(string what, XmlDocument request)
        {
            XmlDocument reply = new XmlDocument();
            reply.LoadXml("<Licensing><Error/></Licensing>");
            reply.DocumentElement.FirstChild.InnerText = what + " refused for dongle "
                + request.SelectSingleNode("*/DongleCode").InnerText + " (type " + request.SelectSingleNode("*/DongleType").InnerText
                + "): this licence server grants no licences.";
            return reply.OuterXml;
        }

        // A notice matches when some requested product has its <Product> (or the notice names
        // none), its Major.Minor lies in VersionFrom..VersionTo and its build in BuildFrom..BuildTo
        // (each bound only when given; builds 0..0 mean any).
        private string Notifications(XmlDocument request)
        {
            XmlDocument reply = new XmlDocument();
            reply.LoadXml("<NotificationResponse/>");
            foreach (XmlElement notice in m_notices.SelectNodes("/*/Notice"))
            {
                foreach (XmlElement product in request.SelectNodes("/*/Products/Product"))
                {
                    string name = Value(notice, "Product");
                    Version version = new Version(product.GetAttribute("version"));
                    decimal build = decimal.Parse(product.GetAttribute("build"));
                    bool anyBuild = Value(notice, "BuildFrom") == "0" && Value(notice, "BuildTo") == "0";
                    if ((name == null || string.Equals(name, product.GetAttribute("name"), StringComparison.OrdinalIgnoreCase))
                        && (Value(notice, "VersionFrom") == null || version >= new Version(Value(notice, "VersionFrom")))
                        && (Value(notice, "VersionTo") == null || version <= new Version(Value(notice, "VersionTo")))
                        && (anyBuild || Value(notice, "BuildFrom") == null || build >= decimal.Parse(Value(notice, "BuildFrom")))
                        && (anyBuild || Value(notice, "BuildTo") == null || build <= decimal.Parse(Value(notice, "BuildTo"))))
                    {
                        reply.DocumentElement.AppendChild(reply.ImportNode(notice, true));
                        break;
                    }
                }
            }
            return reply.OuterXml;
        }

        private static string Value(XmlNode node, string name)
        {
            XmlNode child = node.SelectSingleNode(name);
            return child == null ? null : child.InnerText.Trim();
        }
    }
}
