/*
 * Gates the app on the READ_PHONE_STATE permission, then reads the device identifier into the
 * shared Utility.IMEI and opens MainActivity. A denied request shows a toast and asks again, so
 * the user is prompted until they allow it, or until they tell the system not to ask again.
 */
using Android;
using Android.App;
using Android.Widget;
using Android.OS;
using Android.Content;
using Android.Telephony;
using Android.Content.PM;
using DrameTia.Class;

namespace DrameTia.Activities
{
    [Activity(Label = "DrameTia", MainLauncher = true)]
    public class Ralradex_Starter : Activity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            Utility.con = this;

            // Runtime permissions exist only from API 23. Earlier versions grant the permission at
            // install time, so the identifier is read directly.
            if (Build.VERSION.SdkInt >= BuildVersionCodes.M)
            {
                if (CheckSelfPermission(Manifest.Permission.ReadPhoneState) != Permission.Granted)
                {
                    int requestCode1 = 0;
                    RequestPermissions(new string[] { Manifest.Permission.ReadPhoneState }, requestCode1);
                }
                else
                {
                    getdeviceid();
                }
            }
            else
            {
                getdeviceid();
            }
        }
        /// <summary>
        /// Called only once the permission is known to be held, since reading the identifier needs
        /// READ_PHONE_STATE.
        /// </summary>
        void getdeviceid()
        {
            TelephonyManager telephonyManager = (TelephonyManager)GetSystemService(Context.TelephonyService);
            Utility.IMEI = Build.VERSION.SdkInt >= BuildVersionCodes.M ? telephonyManager.GetDeviceId(0) : telephonyManager.DeviceId;
            StartActivity(typeof(MainActivity));
        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
        {
            // Re-checks the live permission rather than grantResults, so the request code and the
            // result arrays are ignored.
            if (CheckSelfPermission(Manifest.Permission.ReadPhoneState) != Permission.Granted)
            {
                Toast.MakeText(this, "Please allow permission first", ToastLength.Long).Show();
                int requestCode1 = 0;
                if (ShouldShowRequestPermissionRationale(Manifest.Permission.ReadPhoneState))
                    RequestPermissions(new string[] { Manifest.Permission.ReadPhoneState }, requestCode1);
            }
            else
            {
                getdeviceid();
            }
        }
        public override void OnBackPressed()
        {
            // FinishAffinity closes this activity and all the activities below it in the task, so
            // back exits the app.
            FinishAffinity();
        }
    }
}
