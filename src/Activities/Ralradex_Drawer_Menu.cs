/*
 * Hosts the main screen: a toolbar, a navigation drawer and a fragment container
 * (RelativeFragment), with an initial fragment committed there in OnCreate. Drawer taps are
 * forwarded to OnOptionsItemSelected, so drawer items and options-menu items go through one
 * switch. That switch either swaps the fragment in RelativeFragment, starts another activity,
 * opens a share or store intent, or logs out. The Session_Manager_Login created at the end of
 * OnCreate supplies the referral code for sharing and is cleared on logout. Back is replaced by an
 * exit confirmation dialog.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Gms.Ads;
using Android.OS;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Support.V4.Content;
using Android.Support.V4.Widget;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using DrameTia.Class;
using DrameTia.Fragment;

namespace DrameTia.Activities
{
    [Activity(Label = "DrameTia")]
    public class Ralradex_Drawer_Menu : AppCompatActivity
    {
        private DrawerLayout DLayout;
        private NavigationView navView;
        /// <summary>
        /// Assigned at the end of OnCreate; share and the logout case use it, and both run only
        /// from later item selections.
        /// </summary>
        private Session_Manager_Login sm;
        private List<string> NewsList = new List<string>();
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.Ralradex_Drawer_Layout);
            // Other code in this document takes its context from the static Utility.con (for
            // example UpdatePB.taskpopup), so it uses whichever activity set it most recently in
            // OnCreate.
            Utility.con = this;
            Android.App.Fragment fragment = new NewsFragment();
            Java.Lang.Class fragmentClass = null;
            try
            {
                fragment = (Android.App.Fragment)fragmentClass.NewInstance();
            }
            catch (Exception exception)
            {
            }
            // Replace removes the fragment currently in RelativeFragment before adding the new
            // one. Adding the transaction to the back stack lets the previous fragment be restored
            // when the stack is popped.
            var frt = FragmentManager.BeginTransaction();
            frt.Replace(Resource.Id.RelativeFragment, fragment).AddToBackStack("Lawyer USA").Commit();
			var toolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
            SetSupportActionBar(toolbar);
            DLayout = FindViewById<DrawerLayout>(Resource.Id.drawerLayout);
            navView = FindViewById<NavigationView>(Resource.Id.navView);
            // The toggle links the toolbar's drawer icon to DLayout. Registering it as the drawer
            // listener lets the icon follow the drawer as it slides, and SyncState sets the icon
            // to match the drawer's current open or closed state.
            ActionBarDrawerToggle toggle = new ActionBarDrawerToggle(this, DLayout, toolbar, Resource.String.drawer_open, Resource.String.drawer_close);

            DLayout.SetDrawerListener(toggle);
            toggle.SyncState();
            setDrawer(navView);
            sm = new Session_Manager_Login(this);
        }

        /// <summary>
        /// Forwards every drawer selection to OnOptionsItemSelected so both menus share one
        /// handler. The item is marked checked first so the drawer highlights it, and all drawers
        /// are closed after the action has been started.
        /// </summary>
        private void setDrawer(NavigationView navigationView)
        {
            navigationView.NavigationItemSelected += (sender, e) =>
            {
                e.MenuItem.SetChecked(true);
                OnOptionsItemSelected(e.MenuItem);
                DLayout.CloseDrawers();
            };
        }

        /// <summary>
        /// Dispatches on the item id. Fragment cases set the activity title and replace
        /// RelativeFragment; the task, share, rate and logout cases start activities or intents
        /// instead. Ids not listed do nothing here. Every path ends by returning the base
        /// implementation's result.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            Android.App.Fragment fragment = null;

            Java.Lang.Class fragmentClass = null;
            // A transaction is begun for every selection but is committed only in the fragment
            // cases; the other cases leave it uncommitted.
            var frt = FragmentManager.BeginTransaction();
            switch (item.ItemId)
            {
                case Resource.Id.nav_item_task:
                    // The task list is started on top of this activity, which is not finished and
                    // stays underneath it.
                    StartActivity(typeof(Ralradex_Task_Activity));
                    break;

                case Resource.Id.nav_item_Earning:
                    Title = "Earnings";
                    fragment = new MyEarnings();
                    try
                    {
                        fragment = (Android.App.Fragment)fragmentClass.NewInstance();
                    }
                    catch (Exception exception)
                    {
                    }
                    frt.Replace(Resource.Id.RelativeFragment, fragment).AddToBackStack("Lawyer USA").Commit();
                    break;
                case Resource.Id.nav_item_Recharge:
                    Title = "Recharge";
                    fragment = new Recharge();
                    try
                    {
                        fragment = (Android.App.Fragment)fragmentClass.NewInstance();
                    }
                    catch (Exception exception)
                    {
                    }
                    frt.Replace(Resource.Id.RelativeFragment, fragment).AddToBackStack("Lawyer USA").Commit();
                    break;
                case Resource.Id.nav_item_RDhistory:
                    Title = "Recharge History";
                    fragment = new RechargeHistory();
                    try
                    {
                        fragment = (Android.App.Fragment)fragmentClass.NewInstance();
                    }
                    catch (Exception exception)
                    {
                    }
                    frt.Replace(Resource.Id.RelativeFragment, fragment).AddToBackStack("Lawyer USA").Commit();
                    break;
                case Resource.Id.nav_item_Referal:

                    Title = "Update Referal";
                    fragment = new Ralradex_UpdateReferal();
                    try
                    {
                        fragment = (Android.App.Fragment)fragmentClass.NewInstance();
                    }
                    catch (Exception exception)
                    {
                    }
                    frt.Replace(Resource.Id.RelativeFragment, fragment).AddToBackStack("Lawyer USA").Commit();
                    break;

                case Resource.Id.nav_item_chat:
                    Title = "Chat";
                    fragment = new Chat();
                    try
                    {
                        fragment = (Android.App.Fragment)fragmentClass.NewInstance();
                    }
                    catch (Exception exception)
                    {
                    }
                    frt.Replace(Resource.Id.RelativeFragment, fragment).AddToBackStack("Lawyer USA").Commit();
                    break;
                case Resource.Id.nav_item_rate_us:
                    // The store address is built from this app's PackageName. RateUs reports false
                    // when no app can open it, but that result is not inspected here, so nothing
                    // visible happens in that case.
                    String link = "https://play.google.com/store/apps/details?id=" + PackageName;
                    RateUs(link);
                    break;
                case Resource.Id.nav_item_share:

                    share();
                    break;
                case Resource.Id.nav_item_mNetwork:
                    Title = "My Network";
                    fragment = new MyNetwork();
                    try
                    {
                        fragment = (Android.App.Fragment)fragmentClass.NewInstance();
                    }
                    catch (Exception exception)
                    {
                    }
                    frt.Replace(Resource.Id.RelativeFragment, fragment).AddToBackStack("Lawyer USA").Commit();
                    break;
                // Logout clears the persisted session and blanks the static user fields in
                // Utility, then opens MainActivity; this activity is not finished, so it remains
                // in the task.
                case Resource.Id.nav_item_logout:
                    sm.clearSession();
                    Utility.UserId = "";
                    Utility.UsrReferal = "";
                    Utility.UserName = "";
                    StartActivity(typeof(MainActivity));
                    break;
            }
            return base.OnOptionsItemSelected(item);
        }
        /// <summary>
        /// Builds a plain-text message from the referral code stored at sign-in plus the store
        /// address for this package. A chooser is always shown so the user picks the app that sends
        /// it.
        /// </summary>
        private void share()
        {
            String usrReferal = sm.getKEY_Referral();
            String message = "Refer to your Friend with referral code= " + usrReferal + " and get Free mobile Recharge ";
            var link = "Download app:";
            Intent sendIntent = new Intent();
            sendIntent.SetAction(Intent.ActionSend);

            sendIntent.SetType("text/plain");
            sendIntent.PutExtra(Intent.ExtraSubject, "DrameTia");
            sendIntent.PutExtra(Intent.ExtraText, message + link + "https://play.google.com/store/apps/details?id=" + PackageName);
            StartActivity(Intent.CreateChooser(sendIntent, "Share link!"));
        }
        /// <summary>
        /// Opens the URI with ACTION_VIEW synchronously. The returned Task is already complete:
        /// true if an activity was started, false if ActivityNotFoundException showed that nothing
        /// could handle the URI.
        /// </summary>
        public Task<bool> RateUs(string uri)
        {
            bool success = false;
            try
            {
                Android.Net.Uri androidUri = Android.Net.Uri.Parse(uri);
                Intent intent = new Intent(Intent.ActionView, androidUri);
                StartActivity(intent);

                success = true;


            }
            catch (ActivityNotFoundException)
            {
                success = false;
            }
            return Task.FromResult(success);
        }

        /// <summary>
        /// Does not call the base handler, so Back never closes this screen directly; it inflates
        /// the exit layout and shows it as a dialog whose two buttons decide what happens.
        /// </summary>
        public override void OnBackPressed()
        {
            Android.Views.LayoutInflater layoutInflater = (Android.Views.LayoutInflater)GetSystemService(LayoutInflaterService);
            View layout = layoutInflater.Inflate(Resource.Layout.Ralradex_Exitpopup, null);

            Button yes_btn, no_btn;
            Android.App.AlertDialog.Builder alertBuilder = new Android.App.AlertDialog.Builder(this);

            yes_btn = (Button)layout.FindViewById(Resource.Id.exit_btn);
            no_btn = (Button)layout.FindViewById(Resource.Id.cancel_btn);


            alertBuilder.SetView(layout);
            // Not cancelable, so touching outside the dialog or pressing Back does not dismiss it;
            // only the two buttons close it.
            alertBuilder.SetCancelable(false);
            var dialog = alertBuilder.Create();
            dialog.Show();

            // FinishAffinity finishes this activity and the activities below it in the task that
            // share its affinity, so the whole stack closes, not just this screen.
            yes_btn.Click += (a, b) =>
           {
               FinishAffinity();
           };
            no_btn.Click += (a, b) =>
           {

               dialog.Dismiss();
           };
        }
    }

}
