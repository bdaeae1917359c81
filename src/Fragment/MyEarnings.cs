/*
 * Shows what the signed-in user has earned, withdrawn and has left, from MyEarning.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using DrameTia.Class;
using Org.Json;

namespace DrameTia.Fragment
{
    public class MyEarnings : Android.App.Fragment
    {
        private Session_Manager_Login sm;
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.Ralradex_Fragment_MyEarnings, container, false);
            sm = new Session_Manager_Login(Utility.con);
            JSONObject Map = new JSONObject();
            Map.Put("mUsr", sm.getSavedUserId());
            var jsonObject = new JSONObject(Utility.ReadPostData(Utility.API_URL + "MyEarning", Map));
            if (jsonObject.Has("flag"))
            {
                string flag = jsonObject.GetString("flag");
                if (flag == "01")
                    Toast.MakeText(Utility.con, "Something went wrong", ToastLength.Short).Show();
                else if (flag == "1")
                    Toast.MakeText(Utility.con, jsonObject.GetString("info"), ToastLength.Short).Show();
                return view;
            }
            view.FindViewById<TextView>(Resource.Id.EarnTot).Text = jsonObject.GetString("EarnTot");
            view.FindViewById<TextView>(Resource.Id.WdTot).Text = jsonObject.GetString("WdTot");
            view.FindViewById<TextView>(Resource.Id.Balance).Text = jsonObject.GetString("Balance");
            return view;
        }
    }
}
