// Stand-in for Mono.Android's Android.App and the support library's AppCompat (no Android here):
// activities on the device's stack, fragments, dialogs and AsyncTask on the device's UI queue.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Support.V4.Widget;
using Android.Views;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public bool MainLauncher { get; set; }
    }

    public class Activity : Context
    {
        internal View content;
        internal AlertDialog dialog;
        public Intent Intent { get; set; }
        public string Title { get; set; }
        public Window Window { get; } = new Window();
        public FragmentManager FragmentManager { get; }

        public Activity()
        {
            Title = GetType().GetCustomAttribute<ActivityAttribute>()?.Label;
            FragmentManager = new FragmentManager(this);
        }

        internal void Create() => OnCreate(null);
        protected virtual void OnCreate(Bundle savedInstanceState) { }
        public void SetContentView(int layoutResID) => content = Device.Inflate(layoutResID, this);
        public View FindViewById(int id) => content?.FindViewById(id);
        public T FindViewById<T>(int id) where T : View => (T)FindViewById(id);
        /// <summary>
        /// Removes the activity from the stack at once with no further callbacks, unlike Android,
        /// which finishes it later and runs OnPause, OnStop and OnDestroy.
        /// </summary>
        public void Finish() => Device.Stack.Remove(this);
        public void FinishAffinity() { Device.Stack.Clear(); Device.Closed = true; }
        public virtual void OnBackPressed() => Finish();
        public virtual bool OnOptionsItemSelected(IMenuItem item) => false;
        public void RunOnUiThread(Action action) => Device.Post(action);
        public Permission CheckSelfPermission(string permission) => Device.Granted.Contains(permission) ? Permission.Granted : Permission.Denied;
        public bool IsFinishing => !Device.Stack.Contains(this);

        /// <summary>Asks the user, or, where they said not to ask again, answers denied at once.</summary>
        public void RequestPermissions(string[] permissions, int requestCode)
        {
            if (permissions.All(Device.Refused.Contains)) Device.Post(() => OnRequestPermissionsResult(requestCode, permissions, permissions.Select(p => Permission.Denied).ToArray()));
            else Device.Asking = permissions;
        }

        public bool ShouldShowRequestPermissionRationale(string permission) => Device.Denied.Contains(permission) && !Device.Refused.Contains(permission);
        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults) { }
    }

    public class Fragment : Java.Lang.Object
    {
        public Activity Activity { get; internal set; }
        public FragmentManager FragmentManager => Activity.FragmentManager;
        public virtual void OnCreate(Bundle savedInstanceState) { }
        public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;
    }

    public class FragmentManager
    {
        readonly Activity activity;
        internal FragmentManager(Activity activity) => this.activity = activity;
        public FragmentTransaction BeginTransaction() => new FragmentTransaction(activity);
    }

    public class FragmentTransaction
    {
        readonly Activity activity;
        readonly List<Action> ops = new List<Action>();
        internal FragmentTransaction(Activity activity) => this.activity = activity;

        public FragmentTransaction Replace(int containerViewId, Fragment fragment)
        {
            ops.Add(() =>
            {
                var container = activity.FindViewById<ViewGroup>(containerViewId);
                fragment.Activity = activity;
                fragment.OnCreate(null);
                var view = fragment.OnCreateView(new LayoutInflater(activity), container, null);
                container.RemoveAllViews();
                if (view != null) container.AddView(view);
            });
            return this;
        }

        // Back on this app's drawer never pops the fragment back stack, so it is not kept.
        public FragmentTransaction AddToBackStack(string name) => this;
        /// <summary>
        /// Runs the queued replacements at once and returns 0, unlike Android, which schedules the
        /// commit for later on the main thread and returns a back stack id or a negative number.
        /// </summary>
        public int Commit() { ops.ForEach(op => op()); return 0; }
    }

    public class AlertDialog : Java.Lang.Object
    {
        internal View view;
        internal bool cancelable = true;
        Context context;

        public void Show() { if (context is Activity a) a.dialog = this; }
        public void Hide() { if (context is Activity a && a.dialog == this) a.dialog = null; }
        public void Dismiss() => Hide();

        public class Builder
        {
            readonly AlertDialog dialog = new AlertDialog();
            public Builder(Context context) => dialog.context = context;
            public Builder SetView(View view) { dialog.view = view; return this; }
            public Builder SetCancelable(bool cancelable) { dialog.cancelable = cancelable; return this; }
            public AlertDialog Create() => dialog;
        }
    }
}

namespace Android.OS
{
    public class Bundle { }
    public class Handler { }
    public abstract class CountDownTimer { }
    public enum BuildVersionCodes { M = 23, O = 26 }
    public static class Build { public static class VERSION { public static BuildVersionCodes SdkInt => Android.App.Device.Sdk; } }

    public abstract class AsyncTask<TParams, TProgress, TResult> : Java.Lang.Object
    {
        protected abstract TResult RunInBackground(params TParams[] @params);
        protected virtual void OnProgressUpdate(params TProgress[] values) { }
        protected virtual void OnPostExecute(TResult result) { }
        protected void PublishProgress(params TProgress[] values) => Android.App.Device.Post(() => OnProgressUpdate(values));

        public AsyncTask<TParams, TProgress, TResult> Execute(params TParams[] @params)
        {
            // Each call gets its own pool task, so several tasks may run together, unlike
            // Android's default, which runs them one at a time on a serial executor.
            System.Threading.Tasks.Task.Run(() =>
            {
                var result = RunInBackground(@params);
                Android.App.Device.Post(() => OnPostExecute(result));
            });
            return this;
        }
    }
}

namespace Android.Support.V7.App
{
    public class AppCompatActivity : Android.App.Activity
    {
        /// <summary>
        /// Does nothing, unlike AppCompat, which makes the toolbar the activity's action bar.
        /// </summary>
        public void SetSupportActionBar(Android.Support.V7.Widget.Toolbar toolbar) { }
    }

    public class ActionBarDrawerToggle : Java.Lang.Object, DrawerLayout.IDrawerListener
    {
        public ActionBarDrawerToggle(Android.App.Activity activity, DrawerLayout drawerLayout, Android.Support.V7.Widget.Toolbar toolbar, int openDrawerContentDescRes, int closeDrawerContentDescRes) { }
        public void SyncState() { }
    }
}
