/*
 * Handles sign-in. It rejects an empty username or password, then posts the trimmed values with
 * the device IMEI to the SignIn endpoint on a background thread. On a "0" flag it fills the static
 * user fields in Utility, persists the login through Session_Manager_Login and replaces itself
 * with MainActivity. The sign-up text opens registration.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using static Android.Support.V4.View.ViewPager;
using Android.Graphics;
using Android.Support.V4.View;


using Android.Icu.Text;

using DrameTia.Class;
using Org.Json;
using System.Threading.Tasks;

namespace DrameTia.Activities
{
    [Activity(Label = "Ralradex_Signin_Activity")]
    public class Ralradex_Signin_Activity : Activity
    {
        private Session_Manager_Login sm;
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.Ralradex_Signin);
            Utility.con = this;
           
            Button Login = FindViewById<Button>(Resource.Id.button1);
            EditText User_Name = FindViewById<EditText>(Resource.Id.userName);
            EditText Password = FindViewById<EditText>(Resource.Id.passWord);
            TextView sign_up = FindViewById<TextView>(Resource.Id.firstTime);

            Login.Click+= async delegate {
                // Empty text fails; text made only of spaces passes and is then trimmed for the
                // request.
                if (User_Name.Text == "" || Password.Text == "" || User_Name.Text == null || Password.Text == null)
                {
                    Toast.MakeText(this, "Please insert valid username and password", ToastLength.Long).Show();

                }
                else
                {
                    string URL = Utility.API_URL + "SignIn";
                    JSONObject arr = new JSONObject();
                    arr.Put("mUsrImei", Utility.IMEI);
                    arr.Put("signinId", User_Name.Text.Trim());
                    arr.Put("signinPwd", Password.Text.Trim());
             
                    String output = await Task.Run(() => Utility.ReadPostData(URL, arr));
                    var jsonResult = new JSONObject(output);
                    string status = jsonResult.GetString("flag");
                    // The saved password and username are the untrimmed field text, while the
                    // request used trimmed values. Session_Manager_Login is what later code reads:
                    // the drawer's share uses the referral, and the task calls use the saved user
                    // id.
                    if (status == "0")
                    {
                        Utility.UsrReferal = jsonResult.GetString("mUsrReferal");
                        Utility.UserId = jsonResult.GetString("mUsr");
                        Utility.UserName = User_Name.Text + "";
                        Toast.MakeText(this, jsonResult.GetString("info"), ToastLength.Short).Show();
                        sm = new Session_Manager_Login(this);
                        sm.setSavedPassword(Password.Text + "");
                        sm.setSavedUserName(User_Name.Text + "");
                        sm.setSavedUserId(jsonResult.GetString("mUsr"));
                        sm.setUserLoggedIn(true);
                        
                        sm.setKEY_Referral( Utility.UsrReferal);
                        Intent intent = new Intent(this, typeof(MainActivity));
                        StartActivity(intent);

                        // Finishing removes sign-in from the back stack, so Back from MainActivity
                        // does not return here.
                        Finish();
                        
                    }
                    else if (status == "1")
                    {
                        Toast.MakeText(this, "Invalid Username and Password Please try again....", ToastLength.Short).Show();
                    }
                    else { Toast.MakeText(this, "Something went wrong", ToastLength.Short).Show(); }
                }
            };

            // Registration is opened on top of this screen without finishing it.
            sign_up.Click+= delegate {

                this.StartActivity(typeof(Ralradex_Registar_Activity));
            };
        }
    }
}
