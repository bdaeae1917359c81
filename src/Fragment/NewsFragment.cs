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
        /// <summary>
        /// The list is appended to and never cleared, so a second OnCreateView on the same instance
        /// lists the news twice.
        /// </summary>
        private List<string> NewsList = new List<string>();
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.Ralradex_Fragment_List, container, false);
            // SetValue runs before the adapter is attached, and its request blocks until the reply
            // arrives.
            SetValue();
            ListView itemlist = view.FindViewById<ListView>(Resource.Id.ListView);
            itemlist.Adapter = new Ralradex_NewsAdapter(NewsList, Activity);
            return view;
        }
        public void SetValue()
        {
            JSONObject jsonObject = Utility.ReadUserData("News");
            // After a refusal, which ReadUserData has already toasted, the list stays empty.
            if (jsonObject == null)
                return;
            // Each array element is read as a string and added in the array's order.
            JSONArray arr = jsonObject.GetJSONArray("NewsList");
            for (int i = 0; i < arr.Length(); i++)
            {
                NewsList.Add(arr.GetString(i));
            }
        }
    }
}
