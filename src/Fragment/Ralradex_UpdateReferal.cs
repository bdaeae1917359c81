/*
 * Sets the parent referral code of a user who signed up without one: posts the typed code to
 * UpdateReferal and toasts the reply.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using DrameTia.Class;
using Org.Json;

namespace DrameTia.Fragment
{
    public class Ralradex_UpdateReferal : Android.App.Fragment
    {
        /// <summary>
        /// A new instance is made on each tap, only to read the saved user id.
        /// </summary>
        private Session_Manager_Login sm;
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.Ralradex_Fragment_UpdateReferal, container, false);
            EditText Referal = view.FindViewById<EditText>(Resource.Id.txtReferal);
            Button btnUpdate = view.FindViewById<Button>(Resource.Id.btnUpdate);
            btnUpdate.Click += (e, k) =>
            {
                // Only an exactly empty field is refused; a field of spaces passes this check and
                // is sent as an empty code after Trim.
                if (Referal.Text == "")
                {
                    Toast.MakeText(Utility.con, "Please insert Referal code", ToastLength.Long).Show();
                    return;
                }
                sm = new Session_Manager_Login(Utility.con);
                JSONObject Map = new JSONObject();
                Map.Put("mUsr", sm.getSavedUserId());
                Map.Put("mUsrReferal", Referal.Text.Trim());
                // The request carries the code as well as the user id, so ReadPostData is called
                // directly, and it blocks the tap handler until the reply arrives.
                var jsonObject = new JSONObject(Utility.ReadPostData(Utility.API_URL + "UpdateReferal", Map));
                // GetString throws when the reply has no flag, so every reply must carry one.
                string flag = jsonObject.GetString("flag");
                // "01" gives a fixed error; "1" with the server's parent-missing info becomes
                // "Referal code is not valid"; any other flag or info, success included, shows the
                // server's info as sent.
                if (flag == "01")
                    Toast.MakeText(Utility.con, "Something went wrong", ToastLength.Short).Show();
                else if (flag == "1" && jsonObject.GetString("info") == "Parent is not Available.")
                    Toast.MakeText(Utility.con, "Referal code is not valid", ToastLength.Short).Show();
                else
                    Toast.MakeText(Utility.con, jsonObject.GetString("info"), ToastLength.Short).Show();
            };
            return view;
        }
    }
}
