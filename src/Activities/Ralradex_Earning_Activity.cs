/*
 * Runs one earning task. On creation it fetches the current task from the Tasks endpoint, then
 * sets up the screen according to the returned Taskon mode. Click and Install modes show banners
 * and, for a non-Banner ad type, a full-screen-ad button. Any other mode starts UpdatePB, which
 * counts down PerSec seconds on a background thread and then shows a completion or return popup.
 * UpdatePB.TaskSuccess reports the outcome to TaskProgress using the task id that GetTaskData
 * stored in Utility.udtaskid. Utility.TaskStatus is shared state: OnCreate clears it,
 * OnBackPressed sets it to Reject, and the countdown and the popup both check it.
 */
using Android.App;
using Android.Content;
using Android.Gms.Ads;
using Android.OS;
using Android.Views;
using Android.Widget;
using System;
using System.Threading;
using System.Threading.Tasks;
using DrameTia.Class;
using Timer = System.Timers.Timer;

namespace DrameTia.Activities
{
    [Activity(Label = "DrameTia")]
    public class Ralradex_Earning_Activity : Activity
    {
        private ProgressBar p1;
        public static CountDownTimer mCountDownTimer;
        private TextView txt_progress;
        private LinearLayout adView_container;
        private Class.Session_Manager_Login smL;
        private LinearLayout adView_container1;
        private ImageView  image_View;
        private ImageView image_View1;
        private RelativeLayout rel_Progress;
        private Button pop_adsbtn;
        private Handler customHandler = new Handler();
        /// <summary>
        /// The static task fields are written by GetTaskData and read in OnCreate; because they are
        /// static, they keep the previous task's values across instances until the next successful
        /// fetch.
        /// </summary>
        public static int level_no;
        public static string TaskOn;
        public static int cnt;
        public static string liveAdCode;
        public static string live_AdType;
        public static string Per_sec;
        public static string benrCode;
        public static string IntrstlCode;
        public static System.Timers.Timer timer = new System.Timers.Timer();
        public static volatile bool isInstalling = false;
        /// <summary>
        /// Declared async void, so the view setup below runs only after the network call returns.
        /// If GetTaskData got a flag response it has already called Finish, and the IsFinishing
        /// check stops setup at that point.
        /// </summary>
        protected override async void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.Ralradex_Earning);
            Window.AddFlags(WindowManagerFlags.Fullscreen);
            Utility.con = this;
            // Clearing TaskStatus here matters: a Reject left over from an earlier task would make
            // UpdatePB stop on its first pass and go straight to the return popup.
            Utility.TaskStatus = "";
            smL = new Class.Session_Manager_Login(this);
            await GetTaskData();
            if (IsFinishing) return;
            p1 = (ProgressBar)FindViewById(Resource.Id.progressBar1);
            adView_container1 = (LinearLayout)FindViewById(Resource.Id.fladView_container);
            txt_progress = (TextView)FindViewById(Resource.Id.textViewX);
            adView_container = (LinearLayout)FindViewById(Resource.Id.adView_container);
            image_View1 = (ImageView)FindViewById(Resource.Id.imageViewX);
            image_View = (ImageView)FindViewById(Resource.Id.imageView1);
            rel_Progress = (RelativeLayout)FindViewById(Resource.Id.relativeLayoutprogress);
            pop_adsbtn = (Button)FindViewById(Resource.Id.Fulladsbtn);
            if (TaskOn == "Click")
            {
                p1.Visibility = ViewStates.Gone;
                rel_Progress.Visibility = ViewStates.Gone;
                Utility.Task = "Click";
                Toast.MakeText(this, "You can tap", ToastLength.Long).Show();
                // Click mode replaces the Timer value that GetTaskData copied from PerSec with the
                // fixed "40".
                Utility.Timer = "40";
                if (live_AdType == "Banner")
                {

                    Utility.AdType = "Banner";
                    AdView adView = Utility.LoadBanner(this);
                    adView_container.AddView(adView);
                    AdView adView1 = Utility.LoadBanner(this);
                    adView_container1.AddView(adView1);
                }
                else
                {
                    // For any ad type other than Banner, both image views are dimmed to half
                    // opacity and given click handlers that do nothing, and the full-ads button is
                    // shown and wired.
                    image_View.Alpha = 0.5f;

                    image_View.Click += delegate { return; };
                    image_View1.Alpha = 0.5f;

                    image_View1.Click += delegate { return; };
                    AdView adView = Utility.LoadBanner(this);
                    adView_container.AddView(adView);
                    AdView adView1 = Utility.LoadBanner(this);

                    adView_container1.AddView(adView1);
                    pop_adsbtn.Visibility = ViewStates.Visible;
                    pop_adsbtn.Click += Fulladsbtn_Click;
                }
            }
            else if (TaskOn == "Install")
            {
                p1.Visibility = ViewStates.Gone;
                rel_Progress.Visibility = ViewStates.Gone;
                Utility.Task = "Install";
                Toast.MakeText(this, "You can Install", ToastLength.Long).Show();

                if (live_AdType == "Banner")
                {

                    Utility.AdType = "Banner";
                    AdView adView = Utility.LoadBanner(this);
                    adView_container.AddView(adView);
                    AdView adView1 = Utility.LoadBanner(this);
                    adView_container1.AddView(adView1);
                }
                else
                {
                    image_View.Alpha = 0.5f;

                    image_View.Click += delegate { return; };
                    image_View1.Alpha = 0.5f;

                    image_View1.Click += delegate { return; };
                    AdView adView = Utility.LoadBanner(this);
                    adView_container.AddView(adView);
                    AdView adView1 = Utility.LoadBanner(this);
                    adView_container1.AddView(adView1);
                    pop_adsbtn.Visibility = ViewStates.Visible;
                    pop_adsbtn.Click += Fulladsbtn_Click;
                }
            }
            else
            {
                // The default (timed) mode does not set Utility.Task. It loads the two banners and
                // starts the UpdatePB countdown, which drives both the progress bar and the
                // seconds label.
                image_View.Alpha = 0.5f;

                image_View.Click += delegate { return; };
                image_View1.Alpha = 0.5f;

                image_View1.Click += delegate { return; };
                AdView adView = Utility.LoadBanner(this);
                adView_container.AddView(adView);
                AdView adView1 = Utility.LoadBanner(this);
                adView_container1.AddView(adView1);
                UpdatePB pb = new UpdatePB(this, p1, txt_progress);
                // Convert.ToInt16 turns a null PerSec into 0, which skips the countdown loop and
                // shows the popup at once. Non-numeric text throws FormatException, and values
                // above 32767 throw OverflowException.
                pb.Execute(Convert.ToInt16(Per_sec));
            }

            // The connectivity check runs after setup. When offline it opens MainActivity but does
            // not finish this activity.
            if (!Utility.isonline())
            {
                Toast.MakeText(this, "No internet connection", ToastLength.Long).Show();
                StartActivity(typeof(MainActivity));
            }
        }
        /// <summary>
        /// Marks the ad type as full-screen before asking Utility to load an interstitial in this
        /// activity.
        /// </summary>
        private void Fulladsbtn_Click(object sender, System.EventArgs e)
        {
            Utility.AdType = "FullAds";
            Utility.LoadInterestitial(this);
        }

        /// <summary>
        /// Setting TaskStatus to Reject stops a running UpdatePB countdown and sends taskpopup to
        /// the return branch. The base handler is not called, so the activity stays open. Task and
        /// AdType are cleared on every press.
        /// </summary>
        public override void OnBackPressed()
        {
            Thread.Sleep(0);
            Utility.TaskStatus = "Reject";
            Utility.timer.Stop();
            if (Utility.Task != "")
            {
                // If an ad was clicked, the task is reported as not done without waiting for the
                // result. Otherwise the task list is opened.
                if (Utility.AdClicked) {
                    UpdatePB.TaskSuccess(false);

                }
                else
                StartActivity(typeof(Ralradex_Task_Activity));

            }
            Utility.Task = "";
            Utility.AdType = "";
        }

        /// <summary>
        /// Posts the saved user id to the Tasks endpoint; the blocking HTTP call runs on the thread
        /// pool. A response containing "flag" means no task: a toast is shown for "01" or "1", and
        /// the activity finishes for any flag value. Otherwise the task fields are filled and
        /// mirrored into Utility.
        /// </summary>
        public async Task GetTaskData()
        {
            string URL = Utility.API_URL + "Tasks";
            Org.Json.JSONObject arr = new Org.Json.JSONObject();
            arr.Put("mUsr", smL.getSavedUserId());
            String output = await Task.Run(() => Utility.ReadPostData(URL, arr));
            // The JSONObject constructor throws JSONException if the response is not a JSON
            // object. The getters below also throw if a key is missing.
            var jsonResult = new Org.Json.JSONObject(output);

            if (jsonResult.Has("flag"))
            {
                string status = jsonResult.GetString("flag");
                if (status == "01") { Toast.MakeText(this, "Something went wrong", ToastLength.Short).Show(); }
                else if (status == "1") { Toast.MakeText(this, jsonResult.GetString("info"), ToastLength.Short).Show(); }
                Finish();
            }
            else
            {

                level_no = jsonResult.GetInt("udtaskid");
                TaskOn = jsonResult.GetString("Taskon");
                live_AdType = jsonResult.GetString("liveAdType");
                Per_sec = jsonResult.GetString("PerSec");

                // TaskSuccess later sends Utility.udtaskid, so this copy is what ties the progress
                // report to the fetched task.
                Utility.udtaskid = level_no;
                Utility.Timer = Per_sec;


            }
        }

    }

    /// <summary>
    /// Background countdown for the timed mode. It takes the second count as its single parameter,
    /// updates the progress bar each second, and shows a popup through taskpopup when it ends.
    /// </summary>
    public class UpdatePB: AsyncTask<int,int,string>
    {
        private Activity mcontext;
        private ProgressBar mpb;
        private TextView mtv;
        private int cnt = 0;

        public UpdatePB(Activity context, ProgressBar pb, TextView tv)
        {
            this.mcontext = context;
            this.mpb = pb;
            this.mtv = tv;
        }
        /// <summary>
        /// Sleeps one second per step for cnt steps. Example with cnt = 30: after step 15 the bar
        /// is at 100*15/30 = 50 and step 15 is published. Integer division means the bar reaches
        /// 100 only on the last step.
        /// </summary>
        protected override string RunInBackground(params int[] @params)
        {
            cnt = @params[0];
            for (int i = 1; i <= cnt; i++)
            {
                if (Utility.TaskStatus != "Reject")
                {
                    try
                    {
                        Thread.Sleep(1000);
                    }
                    catch (ThreadInterruptedException e)
                    {
                        Android.Util.Log.Error("lv", e.Message);
                    }
 
                    mpb.Progress = 100 * i / cnt;
                    PublishProgress(i);
                }
                else
                {
                    // Setting i to cnt makes the loop condition fail after the increment, ending
                    // the countdown early once TaskStatus is Reject.
                    i = cnt;
                }
 
            }
            return "finish";
        }
        /// <summary>
        /// Runs on the UI thread and shows the seconds remaining. With cnt = 30 and a published
        /// value of 12, the label reads 18.
        /// </summary>
        protected override void OnProgressUpdate(params int[] values)
        {
            var x = cnt - values[0];
            mtv.Text = x.ToString();
            Android.Util.Log.Error("lv==",values[0]+"");

        }
        /// <summary>
        /// Runs on the UI thread after the loop ends, whether it finished or stopped early on
        /// Reject; taskpopup decides which dialog to show.
        /// </summary>
        protected override void OnPostExecute(string result)
        {
            mcontext.Title = result;
            taskpopup();
            
        }

        /// <summary>
        /// Uses Utility.con as the context, so the dialog appears on the activity that last set it.
        /// If TaskStatus is not Reject, it shows the completion popup and reports success.
        /// Otherwise it shows the return popup and reports failure. In both cases OK then opens the
        /// task list.
        /// </summary>
        public static void taskpopup()
        {
            if (Utility.TaskStatus != "Reject")
            {
                try
                {
                    LayoutInflater layoutInflater = (LayoutInflater)Utility.con.GetSystemService(Context.LayoutInflaterService);
                    View layout = layoutInflater.Inflate(Resource.Layout.Ralradex_Task_Complete_Popup, null);

                    Button in_btn;
                    AlertDialog.Builder alertBuilder = new AlertDialog.Builder(Utility.con);

                    in_btn = (Button)layout.FindViewById(Resource.Id.button_ok);


                    alertBuilder.SetView(layout);
                    alertBuilder.SetCancelable(false);
                    var dialog = alertBuilder.Create();
                    dialog.Show();

                    // The dialog is dismissed first, and the task list is started only after the
                    // progress report has completed.
                    in_btn.Click += (async (a, b) =>
                    {
                        dialog.Dismiss();
                        await TaskSuccess(true);
                        Utility.con.StartActivity(typeof(Ralradex_Task_Activity));
                    });
                }
                catch (Exception k) { }
            }
            else
            {
                if (Utility.TaskStatus != "NoAds")
                {
                    try
                    {
                        LayoutInflater layoutInflater = (LayoutInflater)Utility.con.GetSystemService(Context.LayoutInflaterService);
                        View layout = layoutInflater.Inflate(Resource.Layout.Ralradex_TaskreturnPopUp, null);

                        Button in_btn;
                        AlertDialog.Builder alertBuilder = new AlertDialog.Builder(Utility.con);

                        in_btn = (Button)layout.FindViewById(Resource.Id.button_ok);


                        alertBuilder.SetView(layout);
                        alertBuilder.SetCancelable(false);
                        var dialog = alertBuilder.Create();

                        dialog.Show();

                        in_btn.Click += (async (a, b) =>
                        {
                            dialog.Dismiss();
                            await TaskSuccess(false);
                            Utility.con.StartActivity(typeof(Ralradex_Task_Activity));
                        });
                    }
                    catch (Exception k) { }
                }
            }
        }

        /// <summary>
        /// Posts the saved user id, the done flag and Utility.udtaskid to TaskProgress. Only a "01"
        /// flag produces feedback; any other response is ignored.
        /// </summary>
        public static async Task TaskSuccess(bool Isdone)
        {

            string URL = Utility.API_URL + "TaskProgress";
            Org.Json.JSONObject arr = new Org.Json.JSONObject();
            Class.Session_Manager_Login s = new Class.Session_Manager_Login(Utility.con);
            arr.Put("mUsr", s.getSavedUserId());
            arr.Put("IsDone", Isdone);
            arr.Put("udtaskid", Utility.udtaskid);
            String output = await Task.Run(() => Utility.ReadPostData(URL, arr));
            var jsonResult = new Org.Json.JSONObject(output);

            if (jsonResult.Has("flag"))
            {
                string status = jsonResult.GetString("flag");
                if (status == "01") { Toast.MakeText(Utility.con, "Something went wrong", ToastLength.Short).Show(); }
            }

        }

    }
}
