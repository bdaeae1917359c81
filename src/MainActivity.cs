/*
 * Routes the app at launch and shows no screen of its own. It stores the package name and this
 * activity in Utility. When online, it starts ad loading and the Mobile Ads SDK, then opens the
 * drawer menu if a login is saved, or sign-in otherwise. When offline, it skips ads and opens
 * sign-in after a toast.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V7.App;
using Android.Widget;
using DrameTia.Activities;
using Org.Json;
using DrameTia.Class;
using Android.Gms.Ads;
using DrameTia.Model;
using Android.Hardware;

namespace DrameTia
{
	[Activity(Label = "DrameTia")]
	public class MainActivity : Activity
	{
        public string Versioncode;
        private Session_Manager_Login sm;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            Utility.PkgName = PackageName;
            base.OnCreate(savedInstanceState);
            // The fragments later pass Utility.con to toasts, sessions and ads, so it is set
            // before anything else uses it.
            Utility.con = this;
            sm = new Session_Manager_Login(this);
            if (Utility.isonline())
            {
                Utility.GetAds();

                MobileAds.Initialize(this);

                if (sm.isUserLogin())
                {
                    Utility.GetToken();
                    Intent intent = new Intent(this, typeof(Ralradex_Drawer_Menu));
                    StartActivity(intent);
                }
                else
                {
                    Intent intent = new Intent(this, typeof(Ralradex_Signin_Activity));
                    StartActivity(intent);
                }
            }
            else
            {
                Toast.MakeText(this, "Please check your internet connection first", ToastLength.Long).Show();
                Intent intent = new Intent(this, typeof(Ralradex_Signin_Activity));
                StartActivity(intent);
            }
        }
        public override void OnBackPressed()
        {
            // FinishAffinity finishes this activity and those beneath it in the task, so back
            // leaves the app rather than stepping back.
            FinishAffinity();
        }
    }
}
