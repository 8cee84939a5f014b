/*
 * Builds one scrolling screen that finds a video player on the local Wi-Fi network over TCP, asks
 * it for a list of demos, and adds a button per demo whose press sends that demo's file name to
 * the player. Each click handler sets the shared targetCommand field and then starts a new thread
 * running sendMessage, which copies the command before doing anything else. When the address field
 * still holds an "x", sendMessage first starts one probe thread per candidate host, and whichever
 * probe connects writes its address into the field. Demo presses are also logged through the
 * TrackerAPI SOAP client on their own threads. Entries that fail to send wait in LogPendingSubmit
 * until a later log call succeeds.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using Android.Util;

using System.Net.Sockets;

using Java.IO;
using Java.Net;
using Android.Telephony;
using Android.Content.PM;
using Android.Media;

namespace AndroidP2PClient
{
    [Activity(Label = "Cytaren NS Demo", MainLauncher = true, Icon = "@drawable/nexsignscytaren")]
    public class Activity1 : Activity
    {
        /// <summary>
        /// Port used both by the address probes and by every command connection.
        /// </summary>
        const int SERVER_PORT = 5589;

        EditText serverIPAddressEdit;
        Button btnGetList;
        LinearLayout mainLayout;
        /// <summary>
        /// Written by a click handler on the UI thread and read once by the thread that handler
        /// starts.
        /// </summary>
        string targetCommand = "";
        /// <summary>
        /// Sent as the first argument of every log entry.
        /// </summary>
        string MyUniqueID = "NA";

        /// <summary>
        /// Holds log tags whose InsertLog call threw, to be sent again by a later SubmitLog.
        /// </summary>
        System.Collections.Concurrent.ConcurrentQueue<string> LogPendingSubmit = new System.Collections.Concurrent.ConcurrentQueue<string>();
        /// <summary>
        /// Set while one log thread drains the pending queue.
        /// </summary>
        bool MUTEX_BATCH_SUBMIT = false;


        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            this.RequestedOrientation = ScreenOrientation.Portrait;

            //Populate the view
            ScrollView mainScrollView = new ScrollView(this);
            mainLayout = new LinearLayout(this);
            mainLayout.Orientation = Android.Widget.Orientation.Vertical;
            mainScrollView.AddView(mainLayout);

            TextView lblVer = new TextView(this);
            lblVer.Text = "V2.1 (11/1/2014)";
            mainLayout.AddView(lblVer);

            TextView edtServerIP = new TextView(this);
            edtServerIP.Text = "Device IP Address:";

            mainLayout.AddView(edtServerIP);

            serverIPAddressEdit = new EditText(this);
            serverIPAddressEdit.Text = "192.168.43.x";
            // The field is editable only if auto-detection below throws.
            serverIPAddressEdit.Enabled = false;

            //Auto find IP Address
            
                Java.Util.IEnumeration interfaces = NetworkInterface.NetworkInterfaces;
                // Every interface whose text contains "wlan" overwrites the field, so the last
                // match wins.
                while (interfaces.HasMoreElements)
                {

                    NetworkInterface ni = (NetworkInterface)interfaces.NextElement();
                    if (ni.ToString().Contains("wlan"))
                    {
                        try
                        {
                            // For text like "...192.A.B.C...", the second piece starts at
                            // ".A.B.C". Splitting that on '.' gives an empty first octet, so the
                            // field becomes "192.A.B.x". The "x" tells sendMessage to scan. Too
                            // few pieces throws IndexOutOfRangeException, which the catch handles.
                            string[] IPParts = ni.ToString().Split(new string[] { "192" }, StringSplitOptions.RemoveEmptyEntries);

                            string[] IPOctets = IPParts[1].Split('.');
                            string NewDeviceIP = "192." + IPOctets[1] + "." + IPOctets[2] + ".x";

                            serverIPAddressEdit.Text = NewDeviceIP;
                        }
                        catch
                        {
                            // Auto-detection failed, so the user must type the address.
                            serverIPAddressEdit.Enabled = true;
                        }

                    }
                }

            mainLayout.AddView(serverIPAddressEdit);

            btnGetList = new Button(this);
            btnGetList.Text = "Get Demo List";
            btnGetList.Click += btnGetList_Click;
            mainLayout.AddView(btnGetList);


            // Focusing the button instead of the text field keeps the soft keyboard hidden at
            // start.
            btnGetList.RequestFocus();
            this.Window.SetSoftInputMode(Android.Views.SoftInput.StateHidden);
            
            SetContentView(mainScrollView);

            try
            {
                TelephonyManager tMgr = (TelephonyManager)GetSystemService(Context.TelephonyService);
                // The phone number serves as the log ID. "NA" is kept if it can't be read.
                MyUniqueID = tMgr.Line1Number ?? "NA";
            }
            catch
            {
                MyUniqueID = "NA"; 
            }
        }

        void btnGetList_Click(object sender, EventArgs e)
        {
            Button btnSender = (Button) sender;
            // Stays disabled after a successful list, so the demo buttons are added once. Only the
            // list-failure path in sendMessage enables it again.
            btnSender.Enabled = false;

            targetCommand = "*GetVideoList";
            var thread = new System.Threading.Thread(sendMessage);
            thread.Start();
        }

        /// <summary>
        /// Same pattern as the other per-demo handlers: set one file name, then send it on a new
        /// thread.
        /// </summary>
        void btnTravel_Click(object sender, EventArgs e)
        {
            targetCommand = "travel-1080.mp4";
            var thread = new System.Threading.Thread(sendMessage);
            thread.Start();
        }

        void btnMexican_Click(object sender, EventArgs e)
        {
            targetCommand = "mexican-1080.mp4";
            var thread = new System.Threading.Thread(sendMessage);
            thread.Start();
        }

        void btnInvestment_Click(object sender, EventArgs e)
        {
            targetCommand = "investment-1080.mp4";
            var thread = new System.Threading.Thread(sendMessage);
            thread.Start();
        }

        void btnHairSalon_Click(object sender, EventArgs e)
        {
            targetCommand = "hairsalon-1080.mp4";
            var thread = new System.Threading.Thread(sendMessage);
            thread.Start();
        }

        void btnDirectory_Click(object sender, EventArgs e)
        {
            targetCommand = "directory-720.mp4";
            var thread = new System.Threading.Thread(sendMessage);
            thread.Start();
        }

        void btnCafe_Click(object sender, EventArgs e)
        {
            targetCommand = "cafe-1080.mp4";
            var thread = new System.Threading.Thread(sendMessage);
            thread.Start();
        }

        void btnBrewery_Click(object sender, EventArgs e)
        {
            targetCommand = "brewery-1080.mp4";
            var thread = new System.Threading.Thread(sendMessage);
            thread.Start();
        }

        void btnSushi_Click(object sender, EventArgs e)
        {
            targetCommand = "sushi_restaurant-1080.mp4";
            var thread = new System.Threading.Thread(sendMessage);
            thread.Start();
        }

        void btnBMW_Click(object sender, EventArgs e)
        {
            targetCommand = "bmw-1080.mp4";
            var thread = new System.Threading.Thread(sendMessage);
            thread.Start();
        }

        void btnRedken_Click(object sender, EventArgs e)
        {
            targetCommand = "redken-1080.mp4";
            var thread = new System.Threading.Thread(sendMessage);
            thread.Start();
        }

        void btnNexSigns_Click(object sender, EventArgs e)
        {
            targetCommand = "ksv8.mp4";
            var thread = new System.Threading.Thread(sendMessage);
            thread.Start();
        }

        void btnSkincare_Click(object sender, EventArgs e)
        {
            targetCommand = "skincare-1080.mp4";
            var thread = new System.Threading.Thread(sendMessage);
            thread.Start();
        }

        void btnCamera_Click(object sender, EventArgs e)
        {
            targetCommand = "lumix-1080.mp4";
            var thread = new System.Threading.Thread(sendMessage);
            thread.Start();
        }


        void btnFineDining_Click(object sender, EventArgs e)
        {
            targetCommand = "fine_restaurant-1080.mp4";
            var thread = new System.Threading.Thread(sendMessage);
            thread.Start();
        }

        void btnFastFood_Click(object sender, EventArgs e)
        {
            targetCommand = "fastfood-1080.mp4";
            var thread = new System.Threading.Thread(sendMessage);
            thread.Start();
        }

        void btnCandy_Click(object sender, EventArgs e)
        {
            targetCommand = "candystore-1080.mp4";
            var thread = new System.Threading.Thread(sendMessage);
            thread.Start();
        }

        /// <summary>
        /// Probes one candidate address. A connect that fails or times out is swallowed and leaves
        /// the field unchanged. A success writes the candidate into the field, which ends the scan
        /// loop in sendMessage.
        /// </summary>
        void findDeviceIP(string TryIP)
        {
            Java.Net.Socket s2;
            PrintWriter pw = null;
            try
            {
                s2 = new Java.Net.Socket(Java.Net.InetAddress.GetByName(TryIP), SERVER_PORT);
                pw = new PrintWriter(new BufferedWriter(new OutputStreamWriter(s2.OutputStream)), true);

                // The probe itself sends a list request to the player before sendMessage sends its
                // own command.
                pw.Println("*GetVideoList");
                // The field is UI state, so it is written on the UI thread. If several hosts
                // answer, the last write wins.
                RunOnUiThread(() => serverIPAddressEdit.Text = TryIP);
                s2.Close();

            }catch (Exception)
            {
            
            }
        }

        void sendMessage()
        {
            // Copied first, because any later click, even during the scan below, overwrites the
            // shared targetCommand.
            string tmpTargetCommand = targetCommand;
            Java.Net.Socket s = null;
            try
            {
                // An "x" still in the field means no host address is known yet.
                if (serverIPAddressEdit.Text.Contains("x"))
                { 
                    //Brute force a device IP
                    string TryTarget = serverIPAddressEdit.Text.Replace("x", "");
                    var probes = new List<System.Threading.Thread>();
                    // Starts 248 probe threads, for host numbers 2 through 249 appended to the
                    // prefix.
                    for (int i = 2; i < 250; i++)
                    {
                        // Declared inside the loop so each lambda captures its own address rather
                        // than a shared variable.
                        string tmpIP = TryTarget + i.ToString();
                        probes.Add(new System.Threading.Thread(() => findDeviceIP(tmpIP)));
                        probes.Last().Start();
                    }

                    // Polls once a second until some probe writes a full address into the field,
                    // or until every probe has ended with no host accepting, and then the connect
                    // below fails.
                    while (serverIPAddressEdit.Text.Contains("x") && probes.Any(p => p.IsAlive))
                    {
                        System.Threading.Thread.Sleep(1000);
                    }
                }


                // After the scan this is either the found address or text still containing "x".
                // That text makes the lookup or connect throw, which leads to the catch.
                string serverIpAddress = serverIPAddressEdit.Text;
                s = new Java.Net.Socket(Java.Net.InetAddress.GetByName(serverIpAddress), SERVER_PORT);
                PrintWriter pw = new PrintWriter(new BufferedWriter(new OutputStreamWriter(s.OutputStream)), true);
            
                // The PrintWriter was built with autoflush, so Println sends the line at once.
                pw.Println(tmpTargetCommand);

                // Only the list request reads a reply. File commands are sent and the socket is
                // closed.
                if (tmpTargetCommand == "*GetVideoList")
                {
                    BufferedReader br = new BufferedReader(new InputStreamReader(s.InputStream));

                    // The reply is one line of ';'-separated "display,file" entries. For example,
                    // "Cafe,cafe-1080.mp4;" gives a button "Cafe" tagged "cafe-1080.mp4". A blank
                    // entry or one with no comma is skipped. A connection closed with no reply gives
                    // no line, which fails.
                    listData = br.ReadLine();

                    //Parse Demo List LOF
                    foreach (string DemoEntry in listData.Split(';'))
                    {
                        if (DemoEntry.Trim() == "") continue;

                        var DNameFNamePair = DemoEntry.Split(',');
                        if (DNameFNamePair.Length < 2) continue;
                        string DName = DNameFNamePair[0].Trim();
                        string FName = DNameFNamePair[1].Trim();

                        // Entries named ON-INIT are parsed but get no button.
                        if (DName != "ON-INIT")
                        {
                            // Both lists are fields and are appended together, so their indexes
                            // stay aligned.
                            DisplayNameList.Add(DName);
                            FileNameList.Add(FName);
                        }
                    }
                
                    for (int i = 0; i < DisplayNameList.Count; i++)
                    {
                        // Each button's Tag carries the file name that btnDemo_Click later sends.
                        Button btnDemo = new Button(this);
                        btnDemo.Text = DisplayNameList[i];
                        btnDemo.Tag = FileNameList[i];
                        btnDemo.Click += btnDemo_Click;

                        // btnDemo is declared inside the loop, so each queued call adds its own
                        // button.
                        RunOnUiThread(() => mainLayout.AddView(btnDemo));
                    }
                }
            }
            catch (Exception)
            {
                // The player could not be reached or sent no list: the list may be asked for again.
                if (tmpTargetCommand == "*GetVideoList")
                {
                    // Only a failed list request re-enables the button. A failed file command ends
                    // silently.
                    RunOnUiThread(() => btnGetList.Enabled = true);
                }
            }
            finally
            {
                // s stays null when the lookup or connect threw, so there is nothing to close.
                if (s != null)
                {
                    s.Close();
                }
            }
        }

        void btnDemo_Click(object sender, EventArgs e)
        {
            Button btnDemoSender = (Button) sender;
            // Tag is the file name stored when sendMessage created this button.
            targetCommand = btnDemoSender.Tag.ToString();
            // Logging runs on its own thread, so the send below does not wait for it.
            SubmitLog(targetCommand);
            var thread = new System.Threading.Thread(sendMessage);
            thread.Start();
        }
        

        /// <summary>
        /// Holds the last raw list reply.
        /// </summary>
        string listData = "";
        List<string> DisplayNameList = new List<string>();
        List<string> FileNameList = new List<string>();


        void SubmitLog(string LogTag)
        {
            new System.Threading.Thread(() =>
            {
                try
                {
                    // A new client per call. Its constructor sets the service Url.
                    TrackerAPI.TrackerAPI ta = new TrackerAPI.TrackerAPI();
                    // If this throws, the outer catch queues the tag and the drain below is
                    // skipped. Older entries are therefore sent only after a new entry succeeds.
                    ta.InsertLog(MyUniqueID, LogTag);

                    // While the flag is set, other calls skip draining and only send their own
                    // tag. The queue is safe across threads, so calls that pass the flag together
                    // each take other entries.
                    if (!MUTEX_BATCH_SUBMIT)
                    {
                        MUTEX_BATCH_SUBMIT = true;

                        // Sends each queued entry with the same unique ID until the queue is empty
                        // or a send fails.
                        while (LogPendingSubmit.TryDequeue(out string LogEntry))
                        {
                            //Submit entry
                            try
                            {
                                ta.InsertLog(MyUniqueID, LogEntry);
                            }
                            catch
                            {
                                // The failed entry goes back to the end of the queue, and draining
                                // stops so it is not retried at once in a loop.
                                LogPendingSubmit.Enqueue(LogEntry);
                                break;
                            }
                        }

                        // Cleared so a later call can drain the queue again.
                        MUTEX_BATCH_SUBMIT = false;
                    }
                }
                catch
                {
                    // The tag waits in the queue for the next successful SubmitLog call.
                    LogPendingSubmit.Enqueue(LogTag);
                }
            }).Start();
        }
    }
}
