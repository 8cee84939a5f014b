// Stand-in for the Android host: starts the MainLauncher activity, shows its screen as numbered
// lines and passes the user's taps and typing to its enabled views.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Views;
using Android.Widget;

namespace Android.App
{
    public static class Launcher
    {
        public static void Main()
        {
            Activity activity = Start();
            Show(activity);
            Console.WriteLine("A number taps that view, a number and text types into it, an empty line shows the screen again, q quits.");
            string line;
            while ((line = Console.ReadLine()) != null && line != "q")
            {
                Input(activity, line);
                Show(activity);
            }
        }

        public static Activity Start()
        {
            Type type = typeof(Launcher).Assembly.GetTypes().Single(t => t.GetCustomAttributes(typeof(ActivityAttribute), false).Cast<ActivityAttribute>().Any(a => a.MainLauncher));
            var activity = (Activity)Activator.CreateInstance(type);
            activity.Create();
            return activity;
        }

        // The screen's views in order, without their layouts.
        public static List<View> Views(Activity activity)
        {
            var views = new List<View>();
            lock (activity.Screen)
            {
                Add(activity.ContentView, views);
            }
            return views;
        }

        static void Add(View view, List<View> views)
        {
            ViewGroup group = view as ViewGroup;
            if (group == null)
            {
                views.Add(view);
                return;
            }
            foreach (View child in group.Children)
            {
                Add(child, views);
            }
        }

        static void Show(Activity activity)
        {
            List<View> views = Views(activity);
            for (int i = 0; i < views.Count; i++)
            {
                Console.WriteLine((i + 1) + " " + views[i].GetType().Name + " " + (views[i] as TextView)?.Text + (views[i].Enabled ? "" : " (disabled)"));
            }
        }

        // "N" taps view N, "N text" types the text into field N, where that view is enabled.
        public static void Input(Activity activity, string line)
        {
            string[] words = line.Split(new[] { ' ' }, 2);
            List<View> views = Views(activity);
            int number;
            if (!int.TryParse(words[0], out number) || number < 1 || number > views.Count || !views[number - 1].Enabled)
            {
                return;
            }
            // The tap or typing runs on the calling thread under the screen lock, while Android
            // delivers input on the app's main thread.
            lock (activity.Screen)
            {
                if (words.Length == 1)
                {
                    views[number - 1].PerformClick();
                }
                else if (views[number - 1] is EditText)
                {
                    ((EditText)views[number - 1]).Text = words[1];
                }
            }
        }
    }
}
