/*
 * What the screens share: the signed-in user, the task in progress and the front Context, the
 * backend's address, and the helpers that post to the backend and load the ads. A tap on an ad
 * during a click or install task starts the timer; when it ends the task-complete popup shows.
 */
using System;
using System.Net.Http;
using System.Text;
using Android.App;
using Android.Content;
using Android.Gms.Ads;
using Android.Net;
using Android.Widget;
using DrameTia.Activities;
using Org.Json;

namespace DrameTia.Class
{
    public static class Utility
    {
        public static string PkgName;
        public static Context con;
        public static string IMEI;
        /// <summary>The backend's base address; each call appends its name.</summary>
        public static string API_URL = "http://localhost:5000/api/";
        public static string UserId;
        public static string UserName;
        public static string UsrReferal;
        public static int TotalView;
        public static int udtaskid;
        public static string Task = "";
        public static string TaskStatus = "";
        public static string AdType = "";
        /// <summary>Seconds that a tapped ad must run before the task counts.</summary>
        public static string Timer;
        public static bool AdClicked;
        public static System.Timers.Timer timer = new System.Timers.Timer { AutoReset = false };
        private static readonly HttpClient client = new HttpClient();

        static Utility()
        {
            timer.Elapsed += (s, e) => ((Activity)con).RunOnUiThread(UpdatePB.taskpopup);
        }

        public static bool isonline()
        {
            ConnectivityManager cm = (ConnectivityManager)con.GetSystemService(Context.ConnectivityService);
            return cm.ActiveNetworkInfo != null && cm.ActiveNetworkInfo.IsConnected;
        }

        public static string ReadPostData(string url, JSONObject data)
        {
            var content = new StringContent(data.ToString(), Encoding.UTF8, "application/json");
            return client.PostAsync(url, content).Result.Content.ReadAsStringAsync().Result;
        }

        /// <summary>
        /// Posts the saved user id to the backend's call of that name. A reply with a flag is a
        /// refusal: "01" toasts "Something went wrong", "1" the server's info, and either gives null.
        /// </summary>
        public static JSONObject ReadUserData(string name)
        {
            JSONObject Map = new JSONObject();
            Map.Put("mUsr", new Session_Manager_Login(con).getSavedUserId());
            var jsonObject = new JSONObject(ReadPostData(API_URL + name, Map));
            if (!jsonObject.Has("flag"))
                return jsonObject;
            string flag = jsonObject.GetString("flag");
            if (flag == "01")
                Toast.MakeText(con, "Something went wrong", ToastLength.Short).Show();
            else if (flag == "1")
                Toast.MakeText(con, jsonObject.GetString("info"), ToastLength.Short).Show();
            return null;
        }

        public static void GetAds()
        {
            var jsonResult = new JSONObject(ReadPostData(API_URL + "GetAds", new JSONObject()));
            Ralradex_Earning_Activity.benrCode = jsonResult.GetString("benrCode");
            Ralradex_Earning_Activity.IntrstlCode = jsonResult.GetString("IntrstlCode");
        }

        public static void GetToken()
        {
            Session_Manager_Login sm = new Session_Manager_Login(con);
            UserId = sm.getSavedUserId();
            UserName = sm.getSavedUserName();
            UsrReferal = sm.getKEY_Referral();
        }

        public static AdView LoadBanner(Context context)
        {
            // A new banner starts a new screen, where no ad has been tapped yet.
            AdClicked = false;
            AdView adView = new AdView(context);
            adView.AdUnitId = Ralradex_Earning_Activity.benrCode;
            adView.AdSize = AdSize.Banner;
            adView.AdListener = new AdsListener(null);
            adView.LoadAd(new AdRequest.Builder().Build());
            return adView;
        }

        public static void LoadInterestitial(Context context)
        {
            InterstitialAd interstitial = new InterstitialAd(context);
            interstitial.AdUnitId = Ralradex_Earning_Activity.IntrstlCode;
            interstitial.AdListener = new AdsListener(interstitial);
            interstitial.LoadAd(new AdRequest.Builder().Build());
        }

        private class AdsListener : AdListener
        {
            private InterstitialAd interstitial;
            public AdsListener(InterstitialAd interstitial) { this.interstitial = interstitial; }

            public override void OnAdLoaded()
            {
                if (interstitial != null) interstitial.Show();
            }

            public override void OnAdClicked()
            {
                AdClicked = true;
                if (Task != "")
                {
                    timer.Interval = Convert.ToInt32(Timer) * 1000;
                    timer.Start();
                }
            }
        }
    }
}
