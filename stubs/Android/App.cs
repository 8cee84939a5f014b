// Stand-in for Mono.Android on the phone: the activity, its context and the services that
// Activity1 asks for. The namespaces that Activity1 imports and uses nothing from stand empty.
using System;
using Android.Content.PM;
using Android.OS;
using Android.Telephony;
using Android.Views;

namespace Android.App
{
    public class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public bool MainLauncher { get; set; }
        public string Icon { get; set; }
    }

    public class Activity : Android.Content.Context
    {
        // The screen's lock: what runs on the UI thread runs under it.
        internal readonly object Screen = new object();
        internal View ContentView;

        public ScreenOrientation RequestedOrientation { get; set; }
        public Window Window { get; } = new Window();

        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        internal void Create()
        {
            RunOnUiThread(() => OnCreate(null));
        }

        public void SetContentView(View view)
        {
            ContentView = view;
        }

        public void RunOnUiThread(Action action)
        {
            lock (Screen)
            {
                action();
            }
        }
    }
}

namespace Android.Content
{
    public class Context
    {
        public const string TelephonyService = "phone";

        public object GetSystemService(string name)
        {
            return name == TelephonyService ? new TelephonyManager() : null;
        }
    }
}

namespace Android.Content.PM
{
    public enum ScreenOrientation
    {
        Portrait = 1
    }
}

namespace Android.OS
{
    public class Bundle
    {
    }
}

namespace Android.Runtime
{
    public static class ResourceIdManager
    {
        public static void UpdateIdValues()
        {
        }
    }
}

namespace Android.Telephony
{
    public class TelephonyManager
    {
        // The stand-in phone's number: null, as on a phone with no SIM, when LINE1_NUMBER is unset.
        public string Line1Number => Environment.GetEnvironmentVariable("LINE1_NUMBER");
    }
}

namespace Android.Media
{
}

namespace Android.Util
{
}

namespace Android.Webkit
{
}
