// Stand-in for the bound Java classes on the phone: sockets, readers and writers hand on to
// .NET's, and NetworkInterface lists this machine's real interfaces.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Java.Util;

namespace Java.Util
{
    public interface IEnumeration
    {
        bool HasMoreElements { get; }
        object NextElement();
    }
}

namespace Java.Net
{
    public class NetworkInterface
    {
        readonly System.Net.NetworkInformation.NetworkInterface ni;

        NetworkInterface(System.Net.NetworkInformation.NetworkInterface ni)
        {
            this.ni = ni;
        }

        public static IEnumeration NetworkInterfaces => new Enumeration(System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces().Select(ni => new NetworkInterface(ni)));

        // The interface's name and addresses, as Java writes them.
        public override string ToString()
        {
            return "name:" + ni.Name + " (" + ni.Name + ") addresses: " + string.Concat(ni.GetIPProperties().UnicastAddresses.Select(a => "/" + a.Address + ";"));
        }

        class Enumeration : IEnumeration
        {
            readonly Queue<object> items;

            public Enumeration(IEnumerable<object> items)
            {
                this.items = new Queue<object>(items);
            }

            public bool HasMoreElements => items.Count > 0;

            /// <summary>
            /// On an empty queue this throws InvalidOperationException, where Java's Enumeration
            /// throws NoSuchElementException.
            /// </summary>
            public object NextElement()
            {
                return items.Dequeue();
            }
        }
    }

    public class InetAddress
    {
        internal IPAddress Address;

        public static InetAddress GetByName(string host)
        {
            return new InetAddress { Address = Dns.GetHostAddresses(host)[0] };
        }
    }

    public class Socket
    {
        readonly TcpClient client = new TcpClient();

        public Socket(InetAddress address, int port)
        {
            client.Connect(address.Address, port);
        }

        public Stream InputStream => client.GetStream();
        public Stream OutputStream => client.GetStream();

        public void Close()
        {
            client.Close();
        }
    }
}

namespace Java.IO
{
    public class OutputStreamWriter : StreamWriter
    {
        public OutputStreamWriter(Stream stream) : base(stream)
        {
        }
    }

    /// <summary>
    /// Adds no buffer of its own: each char goes straight to the wrapped writer, where Java's
    /// BufferedWriter holds text until it is flushed or full.
    /// </summary>
    public class BufferedWriter : TextWriter
    {
        readonly TextWriter writer;

        public BufferedWriter(TextWriter writer)
        {
            this.writer = writer;
        }

        public override System.Text.Encoding Encoding => writer.Encoding;

        public override void Write(char value)
        {
            writer.Write(value);
        }

        public override void Flush()
        {
            writer.Flush();
        }
    }

    public class PrintWriter
    {
        readonly TextWriter writer;
        readonly bool autoFlush;

        public PrintWriter(TextWriter writer, bool autoFlush)
        {
            this.writer = writer;
            this.autoFlush = autoFlush;
        }

        /// <summary>
        /// An I/O error here throws, unlike Java's PrintWriter, which never throws and only sets a
        /// flag that checkError reports.
        /// </summary>
        public void Println(string line)
        {
            writer.Write(line + "\n");
            if (autoFlush)
            {
                writer.Flush();
            }
        }
    }

    public class InputStreamReader : StreamReader
    {
        public InputStreamReader(Stream stream) : base(stream)
        {
        }
    }

    public class BufferedReader
    {
        readonly TextReader reader;

        public BufferedReader(TextReader reader)
        {
            this.reader = reader;
        }

        public string ReadLine()
        {
            return reader.ReadLine();
        }
    }
}
