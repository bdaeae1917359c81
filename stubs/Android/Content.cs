// Stand-in for Mono.Android's Android.Content, Android.OS services, Android.Net, Android.Util,
// Android.Runtime and Java.Lang (no Android here), on the stand-in device.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Views;

namespace Android.Content
{
    public class Context : Java.Lang.Object
    {
        public const string LayoutInflaterService = "layout_inflater", TelephonyService = "phone", ConnectivityService = "connectivity";
        public string PackageName => Device.Package;

        public object GetSystemService(string name) => name switch
        {
            LayoutInflaterService => new LayoutInflater(this),
            TelephonyService => new Android.Telephony.TelephonyManager(),
            ConnectivityService => new Android.Net.ConnectivityManager(),
            _ => null
        };

        public ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode) => Device.Prefs(name);
        public void StartActivity(Type type) => StartActivity(new Intent(this, type));

        /// <summary>Opens the intent's activity on top of the stack, or hands the intent to another app.</summary>
        public void StartActivity(Intent intent)
        {
            // An intent without a component is only recorded here and never throws; Android
            // resolves it and throws ActivityNotFoundException when no app handles it. A named
            // activity is created and its OnCreate run before StartActivity returns, whereas
            // Android starts it later.
            if (intent.Component == null) { Device.Sent.Add(intent.ToString()); return; }
            var activity = (Activity)Activator.CreateInstance(intent.Component);
            activity.Intent = intent;
            Device.Stack.Add(activity);
            activity.Create();
        }
    }

    public class Intent : Java.Lang.Object
    {
        public const string ActionSend = "android.intent.action.SEND", ActionView = "android.intent.action.VIEW", ActionChooser = "android.intent.action.CHOOSER",
            ExtraSubject = "android.intent.extra.SUBJECT", ExtraText = "android.intent.extra.TEXT", ExtraTitle = "android.intent.extra.TITLE", ExtraIntent = "android.intent.extra.INTENT";
        internal Type Component;
        internal readonly Dictionary<string, object> Extras = new Dictionary<string, object>();
        public string Action { get; set; }
        public string Type { get; set; }
        public Android.Net.Uri Data { get; set; }

        public Intent() { }
        public Intent(Context packageContext, Type type) => Component = type;
        public Intent(string action, Android.Net.Uri uri) { Action = action; Data = uri; }
        public Intent SetAction(string action) { Action = action; return this; }
        public Intent SetType(string type) { Type = type; return this; }
        public Intent PutExtra(string name, string value) { Extras[name] = value; return this; }

        public static Intent CreateChooser(Intent target, string title) =>
            new Intent { Action = ActionChooser, Extras = { [ExtraIntent] = target, [ExtraTitle] = title } };

        public override string ToString() =>
            "{" + string.Join(" ", new[] { Action, Data?.ToString(), Type }.Where(s => s != null).Concat(Extras.Select(e => $"{e.Key}={e.Value}"))) + "}";
    }

    public class ActivityNotFoundException : Java.Lang.Exception { }
    public enum FileCreationMode { Private = 0 }

    public interface ISharedPreferences
    {
        ISharedPreferencesEditor Edit();
        string GetString(string key, string defValue);
        bool GetBoolean(string key, bool defValue);
    }

    public interface ISharedPreferencesEditor
    {
        ISharedPreferencesEditor PutString(string key, string value);
        ISharedPreferencesEditor PutBoolean(string key, bool value);
        ISharedPreferencesEditor Clear();
        bool Commit();
    }

    /// <summary>Kept in memory for as long as the app stays installed on the device; edits take effect at once.</summary>
    class SharedPreferences : ISharedPreferences, ISharedPreferencesEditor
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();
        /// <summary>
        /// On Android an editor buffers its changes, and reads see them only after Commit or Apply.
        /// </summary>
        public ISharedPreferencesEditor Edit() => this;
        public string GetString(string key, string defValue) => values.TryGetValue(key, out var v) ? (string)v : defValue;
        public bool GetBoolean(string key, bool defValue) => values.TryGetValue(key, out var v) ? (bool)v : defValue;
        /// <summary>
        /// A null value is stored and read back as null; on Android putString with null removes the
        /// key, so reads give the default.
        /// </summary>
        public ISharedPreferencesEditor PutString(string key, string value) { values[key] = value; return this; }
        public ISharedPreferencesEditor PutBoolean(string key, bool value) { values[key] = value; return this; }
        public ISharedPreferencesEditor Clear() { values.Clear(); return this; }
        /// <summary>
        /// Always true here; on Android Commit returns false when the write to storage fails.
        /// </summary>
        public bool Commit() => true;
    }
}

namespace Android.Content.PM
{
    public enum Permission { Denied = -1, Granted = 0 }
}

namespace Android.Telephony
{
    public class TelephonyManager
    {
        public string DeviceId => Device.DeviceId;
        // Reading the id of a slot came with API 23; an older device has no such method.
        public string GetDeviceId(int slotIndex) => (int)Device.Sdk >= 23 ? Device.DeviceId : throw new MissingMethodException("TelephonyManager", "getDeviceId(int)");
    }
}

namespace Android.Net
{
    public class ConnectivityManager { public NetworkInfo ActiveNetworkInfo => Device.Online ? new NetworkInfo() : null; }
    public class NetworkInfo { public bool IsConnected => Device.Online; }

    public class Uri
    {
        string text;
        public static Uri Parse(string uriString) => new Uri { text = uriString };
        public override string ToString() => text;
    }
}

namespace Android.Util
{
    public static class Log
    {
        public static int Error(string tag, string msg) { System.Diagnostics.Debug.WriteLine($"E/{tag}: {msg}"); return 0; }
    }

    public static class Patterns
    {
        // Android's pattern for phone numbers: an optional +code, an optional (area), then digits
        // with spaces, dots or dashes between them.
        public static readonly Java.Util.Regex.Pattern Phone = Java.Util.Regex.Pattern.Compile(
            @"(\+[0-9]+[\- \.]*)?(\([0-9]+\)[\- \.]*)?([0-9][0-9\- \.]+[0-9])");
    }
}

namespace Android.Runtime
{
    [AttributeUsage(AttributeTargets.Assembly)]
    public class ResourceDesignerAttribute : Attribute
    {
        public ResourceDesignerAttribute(string fullName) => FullName = fullName;
        public string FullName { get; }
        public bool IsApplication { get; set; }
    }
}

namespace Android
{
    public static class Manifest { public static class Permission { public const string ReadPhoneState = "android.permission.READ_PHONE_STATE"; } }
    public static class Resource { public static class Id { public const int Home = 16908332; } }
}

namespace Java.Lang
{
    public class Object
    {
        internal object value;
        public static implicit operator Object(int value) => new Object { value = value };
    }

    public class Class : Object
    {
        readonly Type type;
        public Object NewInstance() => (Object)Activator.CreateInstance(type);
    }

    public class Exception : System.Exception
    {
        public Exception(string message = null) : base(message) { }
        public void PrintStackTrace() => System.Diagnostics.Debug.WriteLine(this);
    }
}

namespace Java.Util.Regex
{
    public class Pattern : Java.Lang.Object
    {
        System.Text.RegularExpressions.Regex regex;
        public static Pattern Compile(string regex) => new Pattern { regex = new System.Text.RegularExpressions.Regex("^(?:" + regex + ")$") };
        public Matcher Matcher(string input) => new Matcher(regex.IsMatch(input));
    }

    public class Matcher : Java.Lang.Object
    {
        readonly bool matches;
        internal Matcher(bool matches) => this.matches = matches;
        public bool Matches() => matches;
    }
}

// Namespaces that the app imports and takes nothing from.
namespace Android.Graphics { public class Bitmap { } }
namespace Android.Graphics.Drawables { public class Drawable { } }
namespace Android.Hardware { public class Camera { } }
namespace Android.Icu.Text { public class SimpleDateFormat { } }
namespace Android.Provider { public class Settings { } }
namespace Android.Support.V4.App { public class ActivityCompat { } }
namespace Android.Support.V4.Content { public class ContextCompat { } }
namespace Android.Support.V4.View { public class ViewPager { } }
