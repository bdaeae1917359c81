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
        /// <summary>
        /// SetValue appends without clearing, so each OnCreateView on the same instance adds the
        /// members again.
        /// </summary>
        private List<string> NetworkList = new List<string>();
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.Ralradex_Fragment_List, container, false);
            SetValue();
            ListView itemlist = view.FindViewById<ListView>(Resource.Id.ListView);
            // The same adapter type as NewsFragment is given the formatted member strings.
            itemlist.Adapter = new Ralradex_NewsAdapter(NetworkList, Activity);
            return view;
        }
        public void SetValue()
        {
            JSONObject jsonObject = Utility.ReadUserData("MyNetwork");
            // After a refusal the list stays empty and the view shows no rows.
            if (jsonObject == null)
                return;
            JSONArray arr = jsonObject.GetJSONArray("MyNetworkList");
            for (int i = 0; i < arr.Length(); i++)
            {
                JSONObject obj = arr.GetJSONObject(i);
                // An entry with FirstName "Sam" and signinId "42" becomes the row "Sam - 42".
                NetworkList.Add(obj.GetString("FirstName") + " - " + obj.GetString("signinId"));
            }
        }
    }
}
