/*
 * Lists the users who signed up with the signed-in user's referral code, by name and number.
 */
using System.Collections.Generic;
using Android.OS;
using Android.Views;
using Android.Widget;
using DrameTia.Adapter;
using DrameTia.Class;
using Org.Json;

namespace DrameTia.Fragment
{
    public class MyNetwork : Android.App.Fragment
    {
        private List<string> NetworkList = new List<string>();
        private Session_Manager_Login sm;
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.Ralradex_Fragment_List, container, false);
            SetValue();
            ListView itemlist = view.FindViewById<ListView>(Resource.Id.ListView);
            itemlist.Adapter = new Ralradex_NewsAdapter(NetworkList, Activity);
            return view;
        }
        public void SetValue()
        {
            sm = new Session_Manager_Login(Utility.con);
            JSONObject Map = new JSONObject();
            Map.Put("mUsr", sm.getSavedUserId());
            var jsonObject = new JSONObject(Utility.ReadPostData(Utility.API_URL + "MyNetwork", Map));
            if (jsonObject.Has("flag"))
            {
                string flag = jsonObject.GetString("flag");
                if (flag == "01")
                    Toast.MakeText(Utility.con, "Something went wrong", ToastLength.Short).Show();
                else if (flag == "1")
                    Toast.MakeText(Utility.con, jsonObject.GetString("info"), ToastLength.Short).Show();
                return;
            }
            JSONArray arr = jsonObject.GetJSONArray("MyNetworkList");
            for (int i = 0; i < arr.Length(); i++)
            {
                JSONObject obj = arr.GetJSONObject(i);
                NetworkList.Add(obj.GetString("FirstName") + " - " + obj.GetString("signinId"));
            }
        }
    }
}
