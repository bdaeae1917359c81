// Stand-in for an Android device (none exists here): the activity stack, the UI queue, and a text
// screen that prints what a person would see and reads their commands.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using Android.Content;
using Android.Content.PM;
using Android.Gms.Ads;
using Android.OS;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Views;
using Android.Widget;

namespace Android.App
{
    public static class Device
    {
        public static readonly List<Activity> Stack = new List<Activity>();
        public static Activity Front => Stack.Count > 0 ? Stack[^1] : null;
        public static readonly List<string> Toasts = new List<string>(), Sent = new List<string>();
        /// <summary>Permissions allowed, denied, and denied with "don't ask again".</summary>
        public static readonly HashSet<string> Granted = new HashSet<string>(), Denied = new HashSet<string>(), Refused = new HashSet<string>();
        public static BuildVersionCodes Sdk;
        /// <summary>
        /// Every run reports this same device ID, where a real phone reports its own IMEI.
        /// </summary>
        public static string DeviceId = "358240051111110";
        public static bool Online, Closed;
        public static InterstitialAd Interstitial;
        internal static string[] Asking;
        internal static string Package;
        static Assembly app;
        static Type R;
        static readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
        static readonly Dictionary<string, ISharedPreferences> prefs = new Dictionary<string, ISharedPreferences>();

        /// <summary>Installs the app afresh on a device of that API level and starts its launcher activity on the calling (UI) thread.</summary>
        public static void Start(Type launcher, BuildVersionCodes sdk = BuildVersionCodes.O)
        {
            Stack.Clear(); Toasts.Clear(); Sent.Clear(); Granted.Clear(); Denied.Clear(); Refused.Clear(); prefs.Clear();
            Online = true; Closed = false; Interstitial = null; Asking = null; Sdk = sdk;
            while (queue.TryTake(out _)) { }
            SynchronizationContext.SetSynchronizationContext(new Looper());
            app = launcher.Assembly;
            R = app.GetType(app.GetCustomAttribute<ResourceDesignerAttribute>().FullName);
            Package = (string)Xml("AndroidManifest").Root.Attribute("package");
            new Context().StartActivity(launcher);
        }

        public static void Post(Action action) => queue.Add(action);

        /// <summary>The UI thread's context, as on the device's main looper: an await in UI code goes on in the UI queue.</summary>
        class Looper : SynchronizationContext
        {
            internal static int Pending;
            public override void Post(SendOrPostCallback d, object state) => Device.Post(() => d(state));
            public override void OperationStarted() => Interlocked.Increment(ref Pending);
            public override void OperationCompleted() => Interlocked.Decrement(ref Pending);
        }

        /// <summary>Runs queued UI work until the condition holds; false if it does not within ms.</summary>
        public static bool Pump(Func<bool> until, int ms = 5000)
        {
            var watch = Stopwatch.StartNew();
            while (!until())
            {
                if (watch.ElapsedMilliseconds > ms) return false;
                if (queue.TryTake(out var action, 20)) action();
            }
            return true;
        }

        /// <summary>Carries out one command of the text screen, then the UI work it queued, awaits included.</summary>
        public static void Do(string line)
        {
            Command(line);
            while (queue.TryTake(out var action, Looper.Pending > 0 ? 10000 : 0)) action();
        }

        static void Command(string line)
        {
            var w = line.Trim().Split(' ', 3);
            var f = Front;
            switch (w[0])
            {
                case "type": ((TextView)Find(w[1])).Text = w.Length > 2 ? w[2] : ""; break;
                case "tap":
                    if (w[1] == "ad") (Interstitial?.AdListener ?? Shown<AdView>("ad").AdListener)?.OnAdClicked();
                    else Find(w[1]).PerformClick();
                    break;
                case "nav": Shown<NavigationView>("drawer").Select(Const("Id", w[1])); break;
                case "home": f.OnOptionsItemSelected(new MenuItem { ItemId = Android.Resource.Id.Home }); break;
                case "back":
                    if (Interstitial != null) Interstitial = null;
                    else if (f.dialog == null) f.OnBackPressed();
                    else if (f.dialog.cancelable) f.dialog.Hide();
                    break;
                case "allow":
                case "deny":
                    var asked = Asking; Asking = null;
                    if (w[0] == "allow") Granted.UnionWith(asked);
                    else (w.Length > 1 && w[1] == "always" ? Refused : Denied).UnionWith(asked);
                    f.OnRequestPermissionsResult(0, asked, asked.Select(p => Granted.Contains(p) ? Permission.Granted : Permission.Denied).ToArray());
                    break;
                case "net": Online = w[1] == "on"; break;
                case "quit": Closed = true; break;
                default: throw new ArgumentException("commands: type ID TEXT, tap ID, tap ad, nav ID, home, back, allow, deny, deny always, net on|off, quit");
            }
        }

        /// <summary>Hosts the app on a console: prints each change of the screen and reads commands a line at a time.</summary>
        public static void Run(Type launcher, TextReader input, TextWriter output)
        {
            Start(launcher);
            new Thread(() =>
            {
                string line;
                while ((line = input.ReadLine()) != null) { var command = line; Post(() => Command(command)); }
                Post(() => Closed = true);
            }) { IsBackground = true }.Start();
            string last = null;
            int toasts = 0, sent = 0;
            while (true)
            {
                for (; toasts < Toasts.Count; toasts++) output.WriteLine("toast: " + Toasts[toasts]);
                for (; sent < Sent.Count; sent++) output.WriteLine("sent to another app: " + Sent[sent]);
                var screen = Screen();
                if (screen != last) output.Write(last = screen);
                if (Closed) return;
                var action = queue.Take();
                try { action(); } catch (Exception e) { output.WriteLine("error: " + e.Message); }
            }
        }

        /// <summary>What the screen shows: the front activity's title and views, its dialog, an ad over it, a permission prompt.</summary>
        public static string Screen()
        {
            var f = Front;
            if (Closed || f == null) return "(app closed)\n";
            var s = new StringBuilder($"== {f.Title} ==\n");
            Draw(f.content, s, "");
            if (f.dialog != null) { s.AppendLine("-- dialog --"); Draw(f.dialog.view, s, "  "); }
            if (Interstitial != null) s.AppendLine($"-- ad {Interstitial.AdUnitId} over the screen (tap ad, back) --");
            if (Asking != null) s.AppendLine($"-- allow {string.Join(", ", Asking)}? (allow, deny) --");
            return s.ToString();
        }

        static void Draw(View v, StringBuilder s, string pad)
        {
            if (v == null || v.Visibility != ViewStates.Visible) return;
            var id = v is AdView ? "ad" : Name(v.Id);
            if (id != null || v.Shown != null) { s.AppendLine($"{pad}{id ?? "-"} {v.GetType().Name}{(v.Shown == null ? "" : ": " + v.Shown)}"); pad += "  "; }
            if (v is NavigationView n) foreach (var m in n.Menu) s.AppendLine($"{pad}{Name(m.ItemId)} MenuItem: {m.Title}");
            if (v is ListView l && l.Adapter != null) for (int i = 0; i < l.Adapter.Count; i++) Draw(l.Adapter.GetView(i, null, l), s, pad);
            if (v is ViewGroup g) foreach (var c in g.Children.ToList()) Draw(c, s, pad);
        }

        internal static IEnumerable<View> All(View v) =>
            v == null ? Enumerable.Empty<View>() : new[] { v }.Concat((v as ViewGroup)?.Children.ToList().SelectMany(All) ?? Enumerable.Empty<View>());

        // What a tap can reach: nothing under an ad, only the dialog while one is open.
        static IEnumerable<View> Views() => Interstitial != null ? Enumerable.Empty<View>() : All(Front.dialog?.view ?? Front.content);

        static T Shown<T>(string what) => Views().OfType<T>().FirstOrDefault() ?? throw new ArgumentException($"no {what} on the screen");

        static View Find(string name) => Views().FirstOrDefault(v => v.Id == Const("Id", name)) ?? throw new ArgumentException($"no view {name} on the screen");

        static int Const(string kind, string name) =>
            (int)(R.GetNestedType(kind).GetField(name)?.GetValue(null) ?? throw new ArgumentException($"no {kind} {name}"));

        static string Name(int value, string kind = "Id") =>
            value == 0 ? null : R.GetNestedType(kind).GetFields().FirstOrDefault(x => (int)x.GetValue(null) == value)?.Name;

        internal static XDocument Xml(string file) =>
            XDocument.Load(app.GetManifestResourceStream(app.GetManifestResourceNames().First(n => n.EndsWith("." + file + ".xml"))));

        static readonly XNamespace A = "http://schemas.android.com/apk/res/android";

        /// <summary>Inflates a layout of the app's resources: one view per element, by its tag.</summary>
        internal static View Inflate(int layout, Context context) => Make(Xml("layout." + Name(layout, "Layout")).Root, context);

        static View Make(XElement e, Context context)
        {
            var tag = e.Name.LocalName.Split('.').Last();
            var type = typeof(View).Assembly.GetTypes().FirstOrDefault(t => t.Name == tag && typeof(View).IsAssignableFrom(t))
                ?? (e.HasElements ? typeof(ViewGroup) : typeof(View));
            var v = (View)Activator.CreateInstance(type);
            v.Context = context;
            string At(string name) => (string)e.Attributes().FirstOrDefault(a => a.Name.LocalName == name && (a.Name.Namespace == A || name == "menu"));
            if (At("id") is string id) v.Id = Const("Id", id.Split('/').Last());
            v.Visibility = At("visibility") == "gone" ? ViewStates.Gone : At("visibility") == "invisible" ? ViewStates.Invisible : ViewStates.Visible;
            if (v is TextView t) { t.Text = At("text") ?? ""; t.Hint = At("hint"); }
            if (v is NavigationView n && At("menu") is string menu)
                foreach (var i in Xml("menu." + menu.Split('/').Last()).Root.Elements())
                    n.Menu.Add(new MenuItem { ItemId = Const("Id", ((string)i.Attribute(A + "id")).Split('/').Last()), Title = (string)i.Attribute(A + "title") });
            foreach (var child in e.Elements()) ((ViewGroup)v).AddView(Make(child, context));
            return v;
        }

        internal static ISharedPreferences Prefs(string name) => prefs.TryGetValue(name, out var p) ? p : prefs[name] = new SharedPreferences();
    }
}
