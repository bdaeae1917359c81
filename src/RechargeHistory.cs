/*
 * Lists the signed-in user's past recharge requests under a banner ad. SetValue posts the saved
 * user id to WdAppealList and fills historylist, which OnCreateView then hands to the list
 * adapter. An interstitial is requested after the list is bound. The navigation icon is dimmed and
 * its click does nothing.
 */
using Android.OS;
using System;
using Android.App;
using Android.Gms.Ads;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Org.Json;
using DrameTia.Adapter;
using DrameTia.Class;
using DrameTia.Model;
using System.Collections.Generic;
using System.Text;

namespace DrameTia
{
    public class RechargeHistory : Android.App.Fragment
    {
        /// <summary>
        /// Filled only by SetValue and read by the adapter by reference; entries are appended and
        /// never cleared.
        /// </summary>
        private List<PaytmModel> historylist = new List<PaytmModel>();
        private Session_Manager_Login sm;
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.Ralradex_Fragment_Recharge_History, container, false);

            // Runs before the adapter is built, so the list the adapter first receives already
            // holds the fetched rows.
            SetValue();
            ImageView Navigation = (ImageView)view.FindViewById(Resource.Id.ivNavigation);
            LinearLayout AdView = (LinearLayout)view.FindViewById(Resource.Id.AdView);
            Android.Gms.Ads.AdView banner = Utility.LoadBanner(Utility.con);
            AdView.AddView(banner);
            Navigation.Alpha = 0.5f;
            Navigation.Click += (e, k) =>
            {
            };

            DrameTia.Adapter.Ralradex_PaytmHistoryAdapter adapter = new DrameTia.Adapter.Ralradex_PaytmHistoryAdapter(Activity, historylist , Activity);

            ListView itemlist = view.FindViewById<ListView>(Resource.Id.ListView);

            itemlist.Adapter = adapter;

            Utility.LoadInterestitial(Utility.con);

            return view;


        }
        public void SetValue()
        {
            sm = new Session_Manager_Login(Utility.con);
            string API_URL = Utility.API_URL + "WdAppealList";
            JSONObject Map = new JSONObject();
            Map.Put("mUsr", sm.getSavedUserId());
            var response = Utility.ReadPostData(API_URL, Map);
            var jsonObject = new JSONObject(response);
            // "01" gives a generic toast, "1" shows the server's info text, and a reply without
            // flag is parsed as the list. A flag with any other value ends with no toast and no
            // rows.
            if (jsonObject.Has("flag"))
            {
                string flag = jsonObject.GetString("flag");
                if (flag == "01")
                {
                    Toast.MakeText(Utility.con, "Something went wrong", ToastLength.Short).Show();
                    return;
                }
                else if (flag == "1")
                {
                    Toast.MakeText(Utility.con, jsonObject.GetString("info"), ToastLength.Short).Show();
                    return;
                }
            }
            else
            {
                try
                {
                    JSONArray arr = jsonObject.GetJSONArray("WdAppealList");
                    if (arr != null)
                    {
                        for (int i = 0; i < arr.Length(); i++)
                        {
                            JSONObject obj = arr.GetJSONObject(i);
                            PaytmModel item = new PaytmModel();
                            // Only the exact string "false" clears IsGiven; "False", "true" or "0"
                            // all set it.
                            if (obj.GetString("IsGiven") == "false")
                            {
                                item.IsGiven = false;
                            }
                            else
                            {
                                item.IsGiven = true;
                            }
                            item.No = obj.GetString("No");
                            // The server writes amounts with a dot, whatever the device's language.
                            // Text it cannot parse raises FormatException, which the JSONException
                            // handler below does not catch.
                            item.ReqstAmt = Convert.ToDecimal(obj.GetString("ReqstAmt"), System.Globalization.CultureInfo.InvariantCulture);
                            item.OpName = obj.GetString("OpName");
                            item.Date = obj.GetString("Date");
                            historylist.Add(item);
                        }
                    }
                }
                catch (JSONException e)
                {
                    // A missing key in any entry ends the loop and keeps the rows already added.
                    e.PrintStackTrace();
                }
            }
        }
    }
}
