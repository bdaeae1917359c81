/*
 * Takes a recharge request for the signed-in user, shown their saved user name as the number,
 * under a banner ad. Apply rejects an empty amount and otherwise calls SetValue. SetValue posts
 * the user id, user name, a fixed OpId of 1 and the typed amount to WithdrawAppeal. It then shows
 * the reply as a toast.
 */
using Android.App;
using Android.Gms.Ads;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Org.Json;
using DrameTia.Adapter;
using DrameTia.Class;

namespace DrameTia
{
    public class Recharge : Android.App.Fragment
    {
        private Session_Manager_Login sm;
        private EditText  Amount;
        private TextView number;
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.Ralradex_Fragment_Recharge, container, false);
            ImageView Navigation = (ImageView)view.FindViewById(Resource.Id.ivNavigation);
            LinearLayout AdView = (LinearLayout)view.FindViewById(Resource.Id.AdView);
            Android.Gms.Ads.AdView banner = Utility.LoadBanner(Utility.con);
            AdView.AddView(banner);
            Navigation.Alpha = 0.5f;
            Navigation.Click += (e, k) =>
            {
            };
            Utility.LoadInterestitial(Utility.con);
            number = view.FindViewById<TextView>(Resource.Id.txtPaytmNo);
            Amount = view.FindViewById<EditText>(Resource.Id.txtAmount);
            Button btnApply = view.FindViewById<Button>(Resource.Id.btnApply);
            sm = new Session_Manager_Login(Utility.con);
            // The number field shows the session's user name, the same value that SetValue sends
            // as signinId.
            number.Text = sm.getSavedUserName();

            btnApply.Click += (e, k) =>
            {
                // Only an empty box is refused; the amount is sent as typed, with no check on
                // format or range here.
                if (Amount.Text == "")
                {
                    Toast.MakeText(Utility.con, "Please insert Amount", ToastLength.Long).Show();
                    return;
                }
                SetValue();
            };
            return view;


        }
        public void SetValue()
        {
            sm = new Session_Manager_Login(Utility.con);
            string API_URL = Utility.API_URL + "WithdrawAppeal";
            JSONObject Map = new JSONObject();
            Map.Put("mUsr", sm.getSavedUserId());
            Map.Put("OpId", 1);
            Map.Put("Enamt", Amount.Text);
            Map.Put("signinId", sm.getSavedUserName());
            var response = Utility.ReadPostData(API_URL, Map);
            var jsonObject = new JSONObject(response);
            // Any reply with flag produces a toast: "01" shows a generic message, while "1" and
            // every other value show the info text, the latter for longer. A reply without flag
            // shows nothing.
            if (jsonObject.Has("flag"))
            {
                string flag = jsonObject.GetString("flag");
                if (flag == "01")
                {
                    Toast.MakeText(Utility.con, "Something went wrong", ToastLength.Long).Show();
                    return;
                }
                else if (flag == "1")
                {
                    Toast.MakeText(Utility.con, jsonObject.GetString("info"), ToastLength.Short).Show();
                    return;
                }
                Toast.MakeText(Utility.con, jsonObject.GetString("info"), ToastLength.Long).Show();
            }
        }
    }
}
