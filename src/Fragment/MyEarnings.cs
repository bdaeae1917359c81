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
        /// <summary>
        /// ReadUserData posts the request and waits for the reply here, so the layout is returned
        /// only after the request ends.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.Ralradex_Fragment_MyEarnings, container, false);
            JSONObject jsonObject = Utility.ReadUserData("MyEarning");
            // On a refusal ReadUserData has already shown a toast, and the three text views keep
            // the layout's own text.
            if (jsonObject == null)
                return view;
            view.FindViewById<TextView>(Resource.Id.EarnTot).Text = jsonObject.GetString("EarnTot");
            view.FindViewById<TextView>(Resource.Id.WdTot).Text = jsonObject.GetString("WdTot");
            view.FindViewById<TextView>(Resource.Id.Balance).Text = jsonObject.GetString("Balance");
            return view;
        }
    }
}
