// Stand-in for the telemetry ingestion endpoint (the Application Insights "track" service) that
// SyreFen's TelemetryClient sends to. It listens on 127.0.0.1, takes the channel's POSTs (JSON lines,
// gzip or plain), records each telemetry item it receives (console and, if given, a file, one item a
// line) and answers as the service does, accepting every item.
// Usage: TelemetryEndpoint [port (default 8719)] [record file]
using System;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Text;

namespace TelemetryEndpoint
{
    class Program
    {
        static void Main(string[] args)
        {
            string port = args.Length > 0 ? args[0] : "8719";
            string recordFile = args.Length > 1 ? args[1] : null;
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            Console.WriteLine("Telemetry endpoint stand-in listening on http://127.0.0.1:" + port + "/v2/track");
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                Stream body = context.Request.InputStream;
                if (string.Equals(context.Request.Headers["Content-Encoding"], "gzip", StringComparison.OrdinalIgnoreCase))
                {
                    body = new GZipStream(body, CompressionMode.Decompress);
                }
                string text;
                using (StreamReader reader = new StreamReader(body, Encoding.UTF8))
                {
                    text = reader.ReadToEnd();
                }
                int count = 0;
                foreach (string item in text.Split('\n', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
                {
                    count++;
                    Console.WriteLine(item);
                    if (recordFile != null)
                    {
                        File.AppendAllText(recordFile, item + "\n");
                    }
                }
                byte[] reply = Encoding.UTF8.GetBytes("{\"itemsReceived\":" + count + ",\"itemsAccepted\":" + count + ",\"errors\":[]}");
                context.Response.ContentType = "application/json";
                context.Response.OutputStream.Write(reply, 0, reply.Length);
                context.Response.Close();
            }
        }
    }
}
