/*
 * Drives the app only through Launcher.Input and Launcher.Views, which give the screen as a flat
 * list: views 0 and 1 show text, 2 is the address field, 3 is Get Demo List, and demo buttons
 * follow from 4. xUnit builds a new instance for each test. Each test therefore gets its own
 * player, started in the constructor and stopped in Dispose, and its own collections, which the
 * stubs' threads fill and Next or Wait reads.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using Android.App;
using Android.Views;
using Android.Widget;
using AndroidP2PClient.Stubs;
using Xunit;

namespace AndroidP2PClient.Tests
{
    // Activity1 started as the stand-in launcher starts it, on the stand-in Wi-Fi of stubs/phone,
    // with the stand-in player at 192.168.50.20. The tests of one class run one at a time.
    public class ActivityTests : IDisposable
    {
        /// <summary>
        /// The player sends these as one line,
        /// "Cafe,cafe-1080.mp4;ON-INIT,ksv8.mp4;;Sushi,sushi_restaurant-1080.mp4;", and the tests
        /// expect buttons only for Cafe and Sushi, so the ON-INIT entry and the empty one make
        /// none.
        /// </summary>
        static readonly string[] Playlist = { "Cafe,cafe-1080.mp4", "ON-INIT,ksv8.mp4", "", "Sushi,sushi_restaurant-1080.mp4" };

        readonly BlockingCollection<string> played = new BlockingCollection<string>();
        readonly BlockingCollection<string> logged = new BlockingCollection<string>();
        readonly TcpListener player;

        public ActivityTests()
        {
            // The app probes every host of its Wi-Fi /24: outside stubs/phone that is a real network.
            if (!System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces().Any(ni => ni.Name == "wlan0"))
            {
                throw new InvalidOperationException("No wlan0: run the tests through stubs/phone, as in `stubs/phone dotnet test --no-build`.");
            }
            player = Player.Start(IPAddress.Parse("192.168.50.20"), Playlist, played.Add);
        }

        public void Dispose()
        {
            player.Stop();
        }

        /// <summary>
        /// Polls every 100 ms and checks done before the deadline, so a condition that is already
        /// true returns at once, and one still false after 30 seconds fails the test.
        /// </summary>
        static void Wait(Func<bool> done)
        {
            DateTime until = DateTime.Now.AddSeconds(30);
            while (!done())
            {
                Assert.True(DateTime.Now < until, "timed out");
                Thread.Sleep(100);
            }
        }

        static string Next(BlockingCollection<string> lines)
        {
            string line;
            Assert.True(lines.TryTake(out line, 30000), "timed out");
            return line;
        }

        // Taps Get Demo List and waits for the two demos' buttons.
        static List<View> GetDemoList(Activity activity)
        {
            // Launcher numbers views from 1, so 4 is Get Demo List; six views means the four fixed
            // ones plus the two demo buttons.
            Launcher.Input(activity, "4");
            Wait(() => Launcher.Views(activity).Count >= 6);
            return Launcher.Views(activity);
        }

        [Fact]
        public void Start_shows_the_screen_with_the_WiFi_subnet()
        {
            List<View> views = Launcher.Views(Launcher.Start());

            Assert.Equal(new[] { "V2.1 (11/1/2014)", "Device IP Address:", "192.168.50.x", "Get Demo List" }, views.Select(v => ((TextView)v).Text));
            Assert.IsType<EditText>(views[2]);
            // The address field starts disabled, and Launcher.Input ignores disabled views, so
            // other tests set its Text directly instead of typing into it.
            Assert.Equal(new[] { true, true, false, true }, views.Select(v => v.Enabled));
        }

        [Fact]
        public void Get_Demo_List_finds_the_player_and_makes_a_button_for_each_demo()
        {
            List<View> views = GetDemoList(Launcher.Start());

            // After the probe the field holds the player's address, and Get Demo List stays
            // disabled.
            Assert.Equal("192.168.50.20", ((TextView)views[2]).Text);
            Assert.False(views[3].Enabled);
            Assert.Equal(new[] { "Cafe", "Sushi" }, views.Skip(4).Select(v => ((TextView)v).Text));
            // Each button's Tag is the file part after the comma, which tapping sends to the
            // player.
            Assert.Equal(new[] { "cafe-1080.mp4", "sushi_restaurant-1080.mp4" }, views.Skip(4).Select(v => v.Tag));
        }

        [Fact]
        public void Get_Demo_List_uses_a_typed_address_without_probing()
        {
            // An entry with no comma makes no button.
            TcpListener loopbackPlayer = Player.Start(IPAddress.Loopback, Playlist.Concat(new[] { "Travel" }).ToArray(), played.Add);
            // This listener and the per-test player both use port 5589, but on different
            // addresses, so both can run at once.
            try
            {
                Activity activity = Launcher.Start();
                ((EditText)Launcher.Views(activity)[2]).Text = "127.0.0.1";
                List<View> views = GetDemoList(activity);

                Assert.Equal("127.0.0.1", ((TextView)views[2]).Text);
                Assert.Equal(new[] { "Cafe", "Sushi" }, views.Skip(4).Select(v => ((TextView)v).Text));
            }
            finally
            {
                loopbackPlayer.Stop();
            }
        }

        [Fact]
        public void Get_Demo_List_can_be_tapped_again_when_no_player_answers_or_it_sends_no_list()
        {
            Activity activity = Launcher.Start();
            ((EditText)Launcher.Views(activity)[2]).Text = "127.0.0.1";
            Launcher.Input(activity, "4");
            Wait(() => Launcher.Views(activity)[3].Enabled);

            var silentPlayer = new TcpListener(IPAddress.Loopback, 5589);
            silentPlayer.Start();
            try
            {
                Launcher.Input(activity, "4");
                // Blocks until the app connects, then closes without writing, so the app reads no
                // list.
                silentPlayer.AcceptTcpClient().Close();
                Wait(() => Launcher.Views(activity)[3].Enabled);
            }
            finally
            {
                silentPlayer.Stop();
            }
        }

        [Fact]
        public void Tapping_a_demo_plays_its_file_and_logs_NA_without_a_phone_number()
        {
            Environment.SetEnvironmentVariable("LINE1_NUMBER", null);
            using (Tracker.Start(logged.Add))
            {
                Activity activity = Launcher.Start();
                GetDemoList(activity);
                Launcher.Input(activity, "6");

                Assert.Equal("Playing sushi_restaurant-1080.mp4", Next(played));
                Assert.Equal("InsertLog NA sushi_restaurant-1080.mp4", Next(logged));
            }
        }

        [Fact]
        public void A_log_that_fails_is_sent_after_the_next_one_that_succeeds()
        {
            Environment.SetEnvironmentVariable("LINE1_NUMBER", "5551234");
            Activity activity = Launcher.Start();
            // Reads the activity's private queue of unsent logs by reflection, to see when a
            // failed log is waiting.
            var pending = (ConcurrentQueue<string>)typeof(Activity1).GetField("LogPendingSubmit", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(activity);
            GetDemoList(activity);

            // Taps Cafe while nothing answers on port 80, so its log fails and stays queued.
            Launcher.Input(activity, "5");
            Wait(() => pending.Count == 1);
            using (Tracker.Start(logged.Add))
            {
                Launcher.Input(activity, "6");

                // The new log reaches the tracker first, then the queued Cafe one.
                Assert.Equal("InsertLog 5551234 sushi_restaurant-1080.mp4", Next(logged));
                Assert.Equal("InsertLog 5551234 cafe-1080.mp4", Next(logged));
            }
        }
    }
}
