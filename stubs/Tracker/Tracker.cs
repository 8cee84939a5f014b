// Stand-in for the tracker web service at http://tracker.example/webservicecode/TrackerAPI.asmx:
// reads each SOAP 1.1 InsertLog call, prints "InsertLog <id> <tag>" and answers it.
using System;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace AndroidP2PClient.Stubs
{
    public static class Tracker
    {
        static readonly XNamespace Tempuri = "http://tempuri.org/";
        const string Response = "<soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body>"
            + "<InsertLogResponse xmlns=\"http://tempuri.org/\" /></soap:Body></soap:Envelope>";

        static void Main()
        {
            Start(Console.WriteLine);
            Thread.Sleep(Timeout.Infinite);
        }

        // Serves on port 80 on a background thread until the listener is closed.
        public static HttpListener Start(Action<string> print)
        {
            var listener = new HttpListener();
            listener.Prefixes.Add("http://+:80/");
            listener.Start();
            new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        Answer(listener.GetContext(), print);
                    }
                }
                catch (ObjectDisposedException)
                {
                    // The listener was closed.
                }
            }) { IsBackground = true }.Start();
            return listener;
        }

        static void Answer(HttpListenerContext context, Action<string> print)
        {
            XElement call = XDocument.Load(context.Request.InputStream).Descendants(Tempuri + "InsertLog").Single();
            print("InsertLog " + (string)call.Element(Tempuri + "UserUniqueID") + " " + (string)call.Element(Tempuri + "LogTag"));
            byte[] body = Encoding.UTF8.GetBytes(Response);
            context.Response.ContentType = "text/xml; charset=utf-8";
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }
    }
}
