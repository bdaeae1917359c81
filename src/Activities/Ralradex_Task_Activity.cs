/*
 * Task screen that, while it is being created, posts the saved user id to the TaskResult endpoint,
 * fills six view, click and install counters, and records whether any task is left. It also adds a
 * banner ad. The button opens the earning screen and requests an interstitial, but only while some
 * count remains. Back and Home both start MainActivity again.
 */
using Android.App;
using Android.OS;
using Android.Widget;
using Android.Gms.Ads;
using Android.Views;
using Android.Content;
using DrameTia.Class;
using Org.Json;
using Android.Graphics.Drawables;

namespace DrameTia.Activities
{
    [Activity(Label = "My Task")]
    public class Ralradex_Task_Activity : Activity
    {
        Session_Manager_Login sm;
        LinearLayout adViewContainer;
        ImageView imageView;
        /// <summary>
        /// Set to 0 when the views, clicks and installs left are all "0", and to 1 otherwise. It
        /// keeps its default of 0 when the server replies with a flag, so the button is blocked
        /// then too.
        /// </summary>
        int TotalRemain;
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.Activity_TaskList);
            Utility.con = this;
            
            adViewContainer = FindViewById<LinearLayout>(Resource.Id.adViewContainer);

           
            // Must run after SetContentView because it looks up the counter TextViews.
            SetValue();


            Button BtnClik = FindViewById<Button>(Resource.Id.BtnClik);




            AdView adView = Utility.LoadBanner(this);
            adViewContainer.AddView(adView);

            BtnClik.Click += delegate
            {
                if (TotalRemain == 0)
                {
                    Toast.MakeText(this, "All task completed please try tomorrow", ToastLength.Short).Show();
                    return;
                }
                StartActivity(typeof(Ralradex_Earning_Activity));
                Utility.LoadInterestitial(this);
            };


            imageView = (ImageView)FindViewById(Resource.Id.logo_image_view);
            imageView.Alpha = 0.5f;
            imageView.Click += delegate
            {
            };
        }
        public void SetValue()
        {
            TextView Display_TotalView = FindViewById<TextView>(Resource.Id.TotalView);
            TextView Display_RemainView = FindViewById<TextView>(Resource.Id.RemainView);
            TextView Display_TotalClik = FindViewById<TextView>(Resource.Id.TotalClik);
            TextView Display_RemainClik = FindViewById<TextView>(Resource.Id.RemainClik);
            TextView Display_TotalInstll = FindViewById<TextView>(Resource.Id.TotalInstll);
            TextView Display_RemainInstll = FindViewById<TextView>(Resource.Id.RemainInstll);

            sm = new Session_Manager_Login(this);
            string url = Utility.API_URL + "TaskResult";
            JSONObject jobj = new JSONObject();
            jobj.Put("mUsr", sm.getSavedUserId());
            // The challenge name is fixed, so every request asks for the same challenge's counts.
            jobj.Put("Challenge", "challenge1");

            string jout = Utility.ReadPostData(url, jobj);

            JSONObject jres = new JSONObject(jout);

            // A "flag" key marks an error reply. "01" shows a generic toast and "1" shows the
            // server's info text. Any other flag value leaves the counters empty.
            if (jres.Has("flag"))
            {
                string flag = jres.GetString("flag");

                if (flag == "01")
                {
                    Toast.MakeText(this, "Something went wrong", ToastLength.Short).Show();
                    return;
                }
                if (flag == "1")
                {
                    Toast.MakeText(this, jres.GetString("info"), ToastLength.Short).Show();
                    return;
                }


            }
            else
            {
                Display_TotalView.Text = jres.GetString("VwTot");
                Display_RemainView.Text = jres.GetString("VwLeft");
                Display_TotalClik.Text = jres.GetString("ClikTot");
                Display_RemainClik.Text = jres.GetString("ClikLeft");
                Display_TotalInstll.Text = jres.GetString("InstllTot");
                Display_RemainInstll.Text = jres.GetString("InstllLeft");

                // Stores how many views are already done. For example, VwTot 10 and VwLeft 4 give
                // 6.
                Utility.TotalView = jres.GetInt("VwTot") - jres.GetInt("VwLeft");

                // Compares the strings exactly. For example, VwLeft "0", ClikLeft "2" and
                // InstllLeft "0" still give TotalRemain 1.
                if (jres.GetString("VwLeft") == "0" && jres.GetString("ClikLeft") == "0" && jres.GetString("InstllLeft") == "0")
                {
                    TotalRemain = 0;
                }
                else
                {
                    TotalRemain = 1;
                }
            }
        }
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            int id = item.ItemId;

            if (id == Android.Resource.Id.Home)
            {
                // Starts a new MainActivity instead of finishing, so this screen stays on the back
                // stack.
                Intent i = new Intent(this, typeof(MainActivity));
                this.StartActivity(i);
                return true;
            }
            return base.OnOptionsItemSelected(item);

        }
        
            public override void OnBackPressed()
        {
            // Does not call base, so this activity is not finished. A fresh MainActivity is opened
            // on top of it.
            Intent i = new Intent(this, typeof(MainActivity));
            this.StartActivity(i);
        }
    }
}
