/*
 * The drawer's first screen: posts the saved user id to News and lists the returned lines.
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
    public class NewsFragment : Android.App.Fragment
    {
        private List<string> NewsList = new List<string>();
        private Session_Manager_Login sm;
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.Ralradex_Fragment_List, container, false);
            SetValue();
            ListView itemlist = view.FindViewById<ListView>(Resource.Id.ListView);
            itemlist.Adapter = new Ralradex_NewsAdapter(NewsList, Activity);
            return view;
        }
        public void SetValue()
        {
            sm = new Session_Manager_Login(Utility.con);
            JSONObject Map = new JSONObject();
            Map.Put("mUsr", sm.getSavedUserId());
            var jsonObject = new JSONObject(Utility.ReadPostData(Utility.API_URL + "News", Map));
            if (jsonObject.Has("flag"))
            {
                string flag = jsonObject.GetString("flag");
                if (flag == "01")
                    Toast.MakeText(Utility.con, "Something went wrong", ToastLength.Short).Show();
                else if (flag == "1")
                    Toast.MakeText(Utility.con, jsonObject.GetString("info"), ToastLength.Short).Show();
                return;
            }
            JSONArray arr = jsonObject.GetJSONArray("NewsList");
            for (int i = 0; i < arr.Length(); i++)
            {
                NewsList.Add(arr.GetString(i));
            }
        }
    }
}
