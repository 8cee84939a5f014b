// Stand-in for Mono.Android's views on the phone: each keeps its text, enabled state, tag,
// children and click handlers.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Views;

namespace Android.Views
{
    public enum SoftInput
    {
        StateHidden = 2
    }

    public class Window
    {
        /// <summary>
        /// Ignores the mode, which on Android sets when the window shows the keyboard.
        /// </summary>
        public void SetSoftInputMode(SoftInput mode)
        {
        }
    }

    public class View
    {
        public View(Context context)
        {
        }

        public bool Enabled { get; set; } = true;
        public object Tag { get; set; }
        public event EventHandler Click;

        /// <summary>
        /// Always true here; Android returns false when the view cannot take focus.
        /// </summary>
        public bool RequestFocus()
        {
            return true;
        }

        public bool PerformClick()
        {
            Click?.Invoke(this, EventArgs.Empty);
            return Click != null;
        }
    }

    public class ViewGroup : View
    {
        internal readonly List<View> Children = new List<View>();

        public ViewGroup(Context context) : base(context)
        {
        }

        public void AddView(View child)
        {
            Children.Add(child);
        }
    }
}

namespace Android.Widget
{
    public enum Orientation
    {
        Vertical = 1
    }

    public class ScrollView : ViewGroup
    {
        public ScrollView(Context context) : base(context)
        {
        }
    }

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context)
        {
        }

        public Orientation Orientation { get; set; }
    }

    public class TextView : View
    {
        public TextView(Context context) : base(context)
        {
        }

        public string Text { get; set; }
    }

    public class EditText : TextView
    {
        public EditText(Context context) : base(context)
        {
        }
    }

    public class Button : TextView
    {
        public Button(Context context) : base(context)
        {
        }
    }
}
