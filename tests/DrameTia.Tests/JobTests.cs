/*
 * Drives the app end to end through the text-screen device, one test per job, starting either from
 * the launcher activity or from a signed-in drawer. Each test sends screen commands, then checks
 * the front activity, the rendered screen text, the last toast, the intents sent to other apps or
 * the backend's JSON replies. Device.Start clears the device's stack, permissions and preferences,
 * so one test can relaunch the app several times. Static Utility fields outlive a launch, so some
 * tests null them first, and the assert then proves the app filled them in again.
 */
using System;
using System.Globalization;
using System.Threading.Tasks;
using Android.App;
using Android.OS;
using DrameTia.Activities;
using DrameTia.Class;
using Xunit;

namespace DrameTia.Tests
{
    /// <summary>One test a job, from the screen where the job starts.</summary>
    public class JobTests : Phone
    {
        [Fact]
        public void Launch_asks_for_the_permission_until_allowed_then_reads_the_device_id()
        {
            // Cleared so the check after allow shows that the ID was read once permission was
            // given, not left over from another test.
            Utility.IMEI = null;
            Device.Start(typeof(Ralradex_Starter));
            // Denying puts the permission in Device.Denied and clears the prompt, which comes back
            // only if the app asks anew, as the screen check expects.
            Do("deny");
            Assert.Equal("Please allow permission first", Toast);
            Assert.Contains("allow android.permission.READ_PHONE_STATE?", Screen);
            Do("allow");
            Assert.Equal(Device.DeviceId, Utility.IMEI);
            // The launcher sits below MainActivity, so MainActivity is second on the stack.
            Assert.IsType<MainActivity>(Device.Stack[1]);

            Device.Start(typeof(Ralradex_Starter));
            Do("deny");
            // Deny always puts the permission in Device.Refused. Running it on another task with a
            // five-second wait turns an app that keeps re-asking into a failed assert instead of a
            // hung test.
            Assert.True(Task.Run(() => Do("deny always")).Wait(5000), "the app keeps asking");
            Assert.DoesNotContain("allow android", Screen);

            Utility.IMEI = null;
            // API level 22 comes before runtime permissions, so the ID must be read during launch
            // with no prompt and no command.
            Device.Start(typeof(Ralradex_Starter), (BuildVersionCodes)22);
            Assert.Equal(Device.DeviceId, Utility.IMEI);
        }

        [Fact]
        public void Launch_opens_sign_in_when_offline_and_the_drawer_for_a_saved_login()
        {
            Device.Start(typeof(Ralradex_Starter));
            // With the network off, allowing the permission lets the launch go on, but the app
            // falls back to sign-in with a toast.
            Do("net off", "allow");
            Assert.Equal("Please check your internet connection first", Toast);
            Assert.IsType<Ralradex_Signin_Activity>(Device.Front);

            SignIn();
            // Both are cleared so the asserts below show that starting MainActivity with a saved
            // login sets them again, from the login and from the ad codes.
            Utility.UserName = Ralradex_Earning_Activity.benrCode = null;
            Device.Front.StartActivity(typeof(MainActivity));
            Assert.IsType<Ralradex_Drawer_Menu>(Device.Front);
            Assert.Equal(Mobile, Utility.UserName);
            Assert.StartsWith("ca-app-pub-", Ralradex_Earning_Activity.benrCode);
        }

        [Fact]
        public void Sign_up_registers_the_user_and_opens_sign_in()
        {
            Launch();
            // The number is typed with a space and a dash. Signing in below with the very same
            // text proves it was stored unchanged, because the backend compares mobile numbers as
            // exact strings.
            Do("tap firstTime", "type firstname Asha", "type mobnumber +91 98765-43210", "type password pw", "type confirmpass pw", "tap buttonReg");
            Assert.Equal("Sign up successful.", Toast);
            Assert.IsType<Ralradex_Signin_Activity>(Device.Front);
            Assert.Equal("0", Post("SignIn", "signinId", "+91 98765-43210", "signinPwd", "pw").GetString("flag"));
        }

        [Fact]
        public void Sign_in_saves_the_login_and_opens_the_drawer()
        {
            SignIn();
            Assert.IsType<Ralradex_Drawer_Menu>(Device.Front);
            var login = new Session_Manager_Login(Device.Front);
            Assert.True(login.isUserLogin());
            Assert.Equal(Id, login.getSavedUserId());
            Assert.Equal(Code, Utility.UsrReferal);
        }

        [Fact]
        public void Home_lists_the_news()
        {
            SignIn();
            // The news text comes from the News section of the backend's configuration.
            Assert.Contains("name TextView: Tasks reset at midnight", Screen);
        }

        [Fact]
        public void Task_list_shows_the_counters_and_the_button_opens_a_task_under_an_ad()
        {
            SignIn();
            Done(1);
            Do("nav nav_item_task");
            // Plan numbers View tasks first, then Click, then Install. With one of each, task 1
            // done leaves no View task and one Click task.
            Assert.Contains("TotalView TextView: 1", Screen);
            Assert.Contains("RemainView TextView: 0", Screen);
            Assert.Contains("RemainClik TextView: 1", Screen);
            Assert.Contains("ad AdView: ca-app-pub-", Screen);
            // home sends the Home item id, the up button, to OnOptionsItemSelected. It and back
            // must both return to the drawer.
            Do("home");
            Assert.IsType<Ralradex_Drawer_Menu>(Device.Front);
            Do("nav nav_item_task", "back");
            Assert.IsType<Ralradex_Drawer_Menu>(Device.Front);
            // The button opens the next task's activity with an interstitial over it.
            Do("nav nav_item_task", "tap BtnClik");
            Assert.IsType<Ralradex_Earning_Activity>(Device.Front);
            Assert.Contains("-- ad ca-app-pub-", Screen);
        }

        [Fact]
        public void View_task_counts_down_then_completes_and_its_counter_drops()
        {
            SignIn();
            // Device's back command drops an interstitial before it looks at any dialog or
            // activity, so this back only removes the ad.
            Do("nav nav_item_task", "tap BtnClik", "back");
            WaitFor("Task completed");
            Do("tap button_ok");
            Assert.IsType<Ralradex_Task_Activity>(Device.Front);
            Assert.Contains("RemainView TextView: 0", Screen);
            // GetString on a JSON number gives its JSON text, so the decimal earnings compare as
            // the string 0.5.
            Assert.Equal("0.5", Post("MyEarning", "mUsr", Id).GetString("EarnTot"));
        }

        [Fact]
        public void Install_task_completes_when_the_full_ad_was_tapped_for_its_time()
        {
            SignIn();
            // With tasks 1 and 2 done, Tasks hands out the first plan entry not done today, which
            // here is the Install task.
            Done(1, 2);
            Do("nav nav_item_task", "tap BtnClik", "back", "tap Fulladsbtn");
            Assert.NotNull(Device.Interstitial);
            // tap ad calls OnAdClicked on the interstitial's listener, and the app must record
            // that in Utility.AdClicked.
            Do("tap ad");
            Assert.True(Utility.AdClicked);
            WaitFor("Task completed");
            Do("back", "tap button_ok");
            Assert.Contains("RemainInstll TextView: 0", Screen);
        }

        [Fact]
        public void Earnings_show_the_users_figures()
        {
            SignIn();
            Done(1, 2);
            // WithdrawAppeal accepts 0.25 because it does not exceed earnings less earlier
            // requests.
            Post("WithdrawAppeal", "mUsr", Id, "OpId", "1", "Enamt", "0.25", "signinId", Mobile);
            Do("nav nav_item_Earning");
            // MyEarning gives Balance as EarnTot minus the sum of all requests: 1 minus 0.25 is
            // 0.75.
            Assert.Contains("EarnTot TextView: 1", Screen);
            Assert.Contains("WdTot TextView: 0.25", Screen);
            Assert.Contains("Balance TextView: 0.75", Screen);
        }

        [Fact]
        public void Recharge_sends_the_request_for_the_saved_number()
        {
            SignIn();
            Done(1);
            Do("nav nav_item_Recharge", "back");
            Assert.Contains("txtPaytmNo TextView: " + Mobile, Screen);
            // The request may not exceed the balance left after earlier requests, so the completed
            // task must come first. The list then holds exactly this one request.
            Do("type txtAmount 0.5", "tap btnApply");
            Assert.Equal("Recharge request received.", Toast);
            Assert.Equal(1, Post("WdAppealList", "mUsr", Id).GetJSONArray("WdAppealList").Length());
        }

        [Fact]
        public void Recharge_history_lists_each_request()
        {
            var culture = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo("es-ES"); // a comma for decimals, "p. m." for PM
            try
            {
                SignIn();
                Done(1);
                Post("WithdrawAppeal", "mUsr", Id, "OpId", "1", "Enamt", "0.5", "signinId", Mobile);
                Do("nav nav_item_RDhistory", "back");
                // The amount must be formatted with the current culture, hence 0,5 rather than
                // 0.5.
                Assert.Contains("txtAmt TextView: 0,5", Screen);
                Assert.Contains("txtDate TextView: " + Mobile, Screen);
                Assert.Contains("txtDis TextView: Pending", Screen);
                // The backend writes the request date in invariant dd-MM-yyyy form, yet the assert
                // expects today's es-ES short date, so the app must reformat it rather than show
                // it as sent.
                Assert.Contains("txtDescription TextView: " + DateTime.Today.ToShortDateString(), Screen);
            }
            finally { CultureInfo.CurrentCulture = culture; }
        }

        [Fact]
        public void Update_referral_sets_the_parent()
        {
            // The parent signs up first to get a code. UpdateReferal refuses a code that is
            // unknown, the user's own code, or any code once a parent is set.
            var parent = SignUp();
            SignIn();
            Do("nav nav_item_Referal", "type txtReferal " + parent.Code, "tap btnUpdate");
            Assert.Equal("Referral code updated.", Toast);
            // MyNetwork lists the users whose Parent equals the asking user's code.
            Assert.Contains(Mobile, Post("MyNetwork", "mUsr", parent.Id).ToString());
        }

        [Fact]
        public void Chat_sends_a_message_and_shows_it()
        {
            SignIn();
            Do("nav nav_item_chat", "back", "type txtMessage Where is my recharge?", "tap BtnSend", "back");
            Assert.Contains("txtText TextView: Where is my recharge?", Screen);
            Assert.Contains("txtFrom TextView: " + Mobile, Screen);
            // ChatHistory matches messages sent from or to the given number, and the backend files
            // each sent message from the sender to Support.
            Assert.Equal(1, Post("ChatHistory", "signinId", Mobile).GetJSONArray("ChatHistoryList").Length());
        }

        [Fact]
        public void My_network_lists_who_signed_up_with_the_users_code()
        {
            SignIn();
            // The child signs up with the signed-in user's code, so it has that code as its Parent
            // from the start.
            var child = SignUp(Code);
            Do("nav nav_item_mNetwork");
            Assert.Contains(" - " + child.Mobile, Screen);
        }

        [Fact]
        public void Rate_us_and_share_send_intents_to_other_apps()
        {
            SignIn();
            Do("nav nav_item_rate_us");
            // Device.Sent holds what the app handed to other apps, newest last.
            Assert.Contains("android.intent.action.VIEW https://play.google.com/store/apps/details?id=com.companyname.drametia", Device.Sent[^1]);
            Do("nav nav_item_share");
            Assert.Contains("android.intent.action.CHOOSER", Device.Sent[^1]);
            Assert.Contains("referral code= " + Code + " ", Device.Sent[^1]);
        }

        [Fact]
        public void Log_out_forgets_the_login_and_opens_sign_in()
        {
            SignIn();
            Do("nav nav_item_logout");
            Assert.IsType<Ralradex_Signin_Activity>(Device.Front);
            Assert.False(new Session_Manager_Login(Device.Front).isUserLogin());
            Assert.Equal("", Utility.UserId);
        }

        [Fact]
        public void Back_on_the_drawer_asks_before_exiting()
        {
            SignIn();
            // cancel_btn must close the exit dialog and leave the app running, while exit_btn must
            // close the app.
            Do("back", "tap cancel_btn");
            Assert.DoesNotContain("exit_btn", Screen);
            Do("back", "tap exit_btn");
            Assert.True(Device.Closed);
        }
    }
}
