// Stand-in for Mono.Android's views and widgets and the support libraries' DrawerLayout,
// NavigationView and Toolbar (no Android here): views made from the app's layout XML.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Views;

namespace Android.Views
{
    public enum ViewStates { Visible = 0, Invisible = 4, Gone = 8 }
    public enum WindowManagerFlags { Fullscreen = 1024 }
    public class Window { public WindowManagerFlags Flags; public void AddFlags(WindowManagerFlags flags) => Flags |= flags; }

    public class View : Java.Lang.Object
    {
        public int Id { get; set; }
        public Context Context { get; internal set; }
        public ViewStates Visibility { get; set; }
        public float Alpha { get; set; } = 1;
        public event EventHandler Click;
        public bool PerformClick() { Click?.Invoke(this, EventArgs.Empty); return Click != null; }
        internal virtual string Shown => null;
        public View FindViewById(int id) => Device.All(this).FirstOrDefault(v => v.Id == id);
        public T FindViewById<T>(int id) where T : View => (T)FindViewById(id);
    }

    public class ViewGroup : View
    {
        internal readonly List<View> Children = new List<View>();
        public void AddView(View child) => Children.Add(child);
        public void RemoveAllViews() => Children.Clear();
    }

    public class LayoutInflater
    {
        readonly Context context;
        internal LayoutInflater(Context context) => this.context = context;
        public View Inflate(int resource, ViewGroup root) => Inflate(resource, root, root != null);

        public View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            var view = Device.Inflate(resource, context);
            if (!attachToRoot || root == null) return view;
            root.AddView(view);
            return root;
        }
    }

    public interface IMenuItem
    {
        int ItemId { get; }
        IMenuItem SetChecked(bool @checked);
    }

    class MenuItem : IMenuItem
    {
        public int ItemId { get; set; }
        public string Title;
        public bool Checked;
        public IMenuItem SetChecked(bool @checked) { Checked = @checked; return this; }
    }
}

namespace Android.Widget
{
    public class TextView : View
    {
        public string Text { get; set; } = "";
        public string Hint { get; set; }
        internal override string Shown => Text == "" && Hint != null ? $"({Hint})" : Text;
    }
    public class EditText : TextView { }
    public class Button : TextView { }
    public class ImageView : View { }
    public class LinearLayout : ViewGroup { }
    public class RelativeLayout : ViewGroup { }

    public class ProgressBar : View
    {
        public int Progress { get; set; }
        /// <summary>
        /// Progress is not clamped here, while Android keeps it between the bar's minimum and
        /// maximum.
        /// </summary>
        public void IncrementProgressBy(int diff) => Progress += diff;
        internal override string Shown => Progress + "%";
    }

    public class ListView : ViewGroup { public BaseAdapter Adapter { get; set; } }

    public abstract class BaseAdapter : Java.Lang.Object
    {
        public abstract int Count { get; }
        public abstract Java.Lang.Object GetItem(int position);
        public abstract long GetItemId(int position);
        public abstract View GetView(int position, View convertView, ViewGroup parent);
    }

    public enum ToastLength { Short, Long }

    public class Toast
    {
        string text;
        /// <summary>
        /// The context and duration are ignored and nothing is displayed: Show only appends the
        /// text to Device.Toasts, while Android shows it over the screen for the chosen length.
        /// </summary>
        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast { text = text };
        public void Show() => Device.Toasts.Add(text);
    }
}

namespace Android.Support.V4.Widget
{
    public class DrawerLayout : Android.Views.ViewGroup
    {
        public interface IDrawerListener { }
        /// <summary>
        /// The listener is dropped and never called here, while on Android it receives the drawer's
        /// slide, open and close events.
        /// </summary>
        public void SetDrawerListener(IDrawerListener listener) { }
        // The device always shows the drawer's menu, so there is nothing to close.
        public void CloseDrawers() { }
    }
}

namespace Android.Support.V7.Widget
{
    public class Toolbar : Android.Views.ViewGroup { }
}

namespace Android.Support.Design.Widget
{
    public class NavigationView : Android.Views.ViewGroup
    {
        internal readonly List<MenuItem> Menu = new List<MenuItem>();
        public event EventHandler<NavigationItemSelectedEventArgs> NavigationItemSelected;
        internal void Select(int id) => NavigationItemSelected?.Invoke(this, new NavigationItemSelectedEventArgs(Menu.First(m => m.ItemId == id)));

        public class NavigationItemSelectedEventArgs : EventArgs
        {
            public NavigationItemSelectedEventArgs(IMenuItem menuItem) => MenuItem = menuItem;
            public IMenuItem MenuItem { get; }
        }
    }
}
