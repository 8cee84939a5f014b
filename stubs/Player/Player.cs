// Stand-in for the video player, a device (nothing is rendered): on port 5589 it answers
// "*GetVideoList" with the demos of its playlist file and prints each other line as a file to play.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace AndroidP2PClient.Stubs
{
    public static class Player
    {
        static void Main(string[] args)
        {
            Start(IPAddress.Parse("192.168.50.20"), File.ReadAllLines(args[0]), Console.WriteLine);
            Thread.Sleep(Timeout.Infinite);
        }

        // Serves on a background thread until the listener is stopped. Each playlist line is a
        // "Display,file" entry.
        public static TcpListener Start(IPAddress address, string[] playlist, Action<string> print)
        {
            var listener = new TcpListener(address, 5589);
            listener.Start();
            new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        TcpClient client = listener.AcceptTcpClient();
                        new Thread(() => Answer(client, playlist, print)).Start();
                    }
                }
                catch (SocketException)
                {
                    // The listener was stopped.
                }
            }) { IsBackground = true }.Start();
            return listener;
        }

        static void Answer(TcpClient client, string[] playlist, Action<string> print)
        {
            using (client)
            {
                string line = new StreamReader(client.GetStream()).ReadLine();
                if (line == "*GetVideoList")
                {
                    var writer = new StreamWriter(client.GetStream());
                    writer.WriteLine(string.Concat(playlist.Select(entry => entry + ";")));
                    writer.Flush();
                }
                else if (line != null)
                {
                    print("Playing " + line);
                }
            }
        }
    }
}
