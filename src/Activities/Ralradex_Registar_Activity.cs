/*
 * Handles sign-up. When the Register button is tapped, it checks the mobile number, the password
 * and the confirmation in that order, stopping at the first failure with a toast. It then posts
 * the trimmed form values, the device IMEI and empty email and last-name fields to the SignUp
 * endpoint on a background thread. A "0" flag stores the returned user id and referral in Utility
 * and opens sign-in. A "1" flag shows the server's message, or a referral-specific message for one
 * known text.
 */
using System;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.View;
using Android.Views;
using Android.Widget;

using Android.Icu.Text;
using static Android.Support.V4.View.ViewPager;
using Android;
using Android.Support.V4.Content;
using Android.Support.V4.App;
using Android.Provider;
using Org.Json;
using System.Threading.Tasks;
using DrameTia.Class;

namespace DrameTia.Activities
{
    [Activity(Label = "Ralradex_Registar_Activity")]
    public class Ralradex_Registar_Activity : Activity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.Ralradex_Registar);
            // Points the shared Utility.con at this activity while it is the most recently created
            // one.
            Utility.con = this;
            Button Register = FindViewById<Button>(Resource.Id.buttonReg);
            EditText Referal_code = FindViewById<EditText>(Resource.Id.refcode);
            EditText F_Name = FindViewById<EditText>(Resource.Id.firstname);
            EditText Mobile_number = FindViewById<EditText>(Resource.Id.mobnumber);
            EditText Password = FindViewById<EditText>(Resource.Id.password);
            EditText C_Pass = FindViewById<EditText>(Resource.Id.confirmpass);
   
            // Validation runs on the raw field text, while the request sends trimmed values.
            Register.Click+= async delegate {
                if (!isValidMobile(Mobile_number.Text))
                {
                    Toast.MakeText(this, "Mobilenumber is not valid", ToastLength.Short).Show();

                    return;
                }
                if (!isValidPassword(Password.Text))
                {
                    Toast.MakeText(this, "Password is not valid", ToastLength.Long).Show();
                    return;
                }
                if (!isValidPassMatch(Password.Text,C_Pass.Text))
                {
                    Toast.MakeText(this, "Password does not Match", ToastLength.Long).Show();
                    return;
                }
                string URL = Utility.API_URL + "SignUp";
                JSONObject arr = new JSONObject();
                arr.Put("mUsrImei", Utility.IMEI);
                arr.Put("signinId",Mobile_number.Text.Trim());
                arr.Put("mUsrReferal", Referal_code.Text.Trim());
                arr.Put("signinPwd",Password.Text.Trim());
                arr.Put("FirstName",F_Name.Text.Trim());
                arr.Put("mUserEmail", "");
                arr.Put("LastName", "");
                // ReadPostData blocks, so it runs on the thread pool; the continuation returns to
                // the UI thread, where the toasts and activity start happen.
                String output = await Task.Run(() => Utility.ReadPostData(URL, arr));
                var jsonResult = new JSONObject(output);
                string status = jsonResult.GetString("flag");
                // On success nothing is written to the persisted session; that happens only at
                // sign-in. This activity is not finished, so it stays under the sign-in screen.
                if (status =="0")
                {
                    Utility.UsrReferal= jsonResult.GetString("mUsrReferal");
                    Utility.UserId = jsonResult.GetString("mUsr");
                    Toast.MakeText(this, jsonResult.GetString("info"), ToastLength.Short).Show();
                    this.StartActivity(typeof(Ralradex_Signin_Activity));
                }
                else if(status == "1")
                {
                    string msg = jsonResult.GetString("info") + "";
                    // This exact server text is replaced with a referral-code message; any other
                    // "1" message is shown as received.
                    if (msg== "Parent is not Available.")
                    {
                        Toast.MakeText(this, "Referal code is not valid", ToastLength.Short).Show();
                    }
                    else
                    Toast.MakeText(this, jsonResult.GetString("info"), ToastLength.Short).Show();
                }
                else { Toast.MakeText(this, "Something went wrong", ToastLength.Short).Show(); }
   
            };
        }
        private bool isValidMobile(string phone)
        {
            // Uses Android's built-in phone-number pattern, so the whole text must match that
            // pattern for the form to be submitted.
            return Android.Util.Patterns.Phone.Matcher(phone).Matches();
        }
        /// <summary>
        /// Only null or zero length fails; a password made only of spaces passes here.
        /// </summary>
        private bool isValidPassword(string pass)
        {
            if (pass != null && pass.Length > 0)
            {
                return true;
            }
            return false;
        }
        private bool isValidPassMatch(string pass,string confopass)
        {
            // string.Equals compares ordinally and is case-sensitive, so "Abc" and "abc" do not
            // match.
            if (pass.Equals(confopass))
            {
                return true;
            }
            return false;
        }
    }
}
