/*
 * Drives the app's screens to check each refusal toast and branch, then asks the server directly
 * where the outcome is stored there. Tests run one after another against the shared backend, which
 * has one view, one click and one install task.
 */
using Android.App;
using DrameTia.Activities;
using DrameTia.Class;
using Xunit;

namespace DrameTia.Tests
{
    /// <summary>The checks, refusals and branches that the jobs rest on.</summary>
    public class RuleTests : Phone
    {
        [Fact]
        public void Sign_up_refuses_a_bad_mobile_password_confirmation_referral_or_a_taken_mobile()
        {
            var taken = SignUp();
            Launch();
            // Each later step corrects the field refused just before, so the checks surface in
            // order: mobile, password, confirmation, referral, then a mobile already taken.
            Do("tap firstTime", "type mobnumber 12ab", "tap buttonReg");
            Assert.Equal("Mobilenumber is not valid", Toast);
            Do("type mobnumber 9000000001", "tap buttonReg");
            Assert.Equal("Password is not valid", Toast);
            Do("type password pw", "type confirmpass wp", "tap buttonReg");
            Assert.Equal("Password does not Match", Toast);
            Do("type confirmpass pw", "type refcode RC9", "tap buttonReg");
            Assert.Equal("Referal code is not valid", Toast);
            // The refcode field is emptied, so the next refusal comes from the taken mobile of the
            // account made first.
            Do("type refcode", "type mobnumber " + taken.Mobile, "tap buttonReg");
            Assert.Equal("This mobile number is already registered.", Toast);
            // Every refusal leaves the registration screen in front.
            Assert.IsType<Ralradex_Registar_Activity>(Device.Front);
        }

        [Fact]
        public void Sign_in_refuses_empty_fields_and_a_wrong_password()
        {
            var user = SignUp();
            Launch();
            // Only the mobile is typed, so the empty password gets the first refusal.
            Do("type userName " + user.Mobile, "tap button1");
            Assert.Equal("Please insert valid username and password", Toast);
            Do("type passWord nope", "tap button1");
            Assert.Equal("Invalid Username and Password Please try again....", Toast);
            Assert.IsType<Ralradex_Signin_Activity>(Device.Front);
        }

        [Fact]
        public void With_every_counter_at_zero_the_task_button_only_says_so()
        {
            SignIn();
            // Tasks 1 and 2 are done before the task screen opens, so it loads with one task left.
            Done(1, 2);
            Do("nav nav_item_task");
            // Done after the screen has loaded, so its counters still show one task left when the
            // button is tapped.
            Done(3); // the last task, done meanwhile on another phone
            Do("tap BtnClik");
            Assert.Equal("All tasks are done for today. Come back tomorrow.", Toast);
            Assert.IsType<Ralradex_Task_Activity>(Device.Front);

            // Reopening the task screen reloads all counters at zero, and the tap then gets a
            // different message from the first one.
            Do("back", "back", "nav nav_item_task", "tap BtnClik");
            Assert.Contains("RemainView TextView: 0", Screen);
            Assert.Contains("RemainClik TextView: 0", Screen);
            Assert.Contains("RemainInstll TextView: 0", Screen);
            Assert.Equal("All task completed please try tomorrow", Toast);
            Assert.IsType<Ralradex_Task_Activity>(Device.Front);
        }

        [Fact]
        public void Back_during_the_view_count_returns_the_task_undone()
        {
            SignIn();
            // The second back during the view count brings up the popup.
            Do("nav nav_item_task", "tap BtnClik", "back", "back");
            WaitFor("Task not completed");
            Do("tap button_ok");
            Assert.Contains("RemainView TextView: 1", Screen);
            // The abandoned view task leaves the account's earnings at 0.
            Assert.Equal("0", Post("MyEarning", "mUsr", Id).GetString("EarnTot"));
        }

        [Fact]
        public void Back_on_a_click_task_posts_it_undone_after_a_tap_and_returns_without_one()
        {
            SignIn();
            Done(1);
            // With task 1 done the button opens the click task; tapping the ad starts the timer.
            Do("nav nav_item_task", "tap BtnClik", "back", "tap ad");
            Assert.True(Utility.timer.Enabled);
            Do("back");
            // Going back while the timer runs stops it and lands on the earning screen, and the
            // server still reports one click task left.
            Assert.False(Utility.timer.Enabled);
            Assert.IsType<Ralradex_Earning_Activity>(Device.Front);
            Assert.Equal("1", Post("TaskResult", "mUsr", Id, "Challenge", "challenge1").GetString("ClikLeft"));

            Device.Front.StartActivity(typeof(Ralradex_Task_Activity));
            // Without an ad tap, back returns straight to the task screen.
            Do("tap BtnClik", "back", "back");
            Assert.IsType<Ralradex_Task_Activity>(Device.Front);
        }

        [Fact]
        public void Recharge_refuses_an_empty_amount_and_one_over_the_balance()
        {
            SignIn();
            Do("nav nav_item_Recharge", "back", "tap btnApply");
            Assert.Equal("Please insert Amount", Toast);
            // A fresh account has nothing earned yet, so 5 is over its balance.
            Do("type txtAmount 5", "tap btnApply");
            Assert.Equal("Amount is more than your balance.", Toast);
            // Neither refused request is stored as an appeal on the server.
            Assert.Equal(0, Post("WdAppealList", "mUsr", Id).GetJSONArray("WdAppealList").Length());
        }

        [Fact]
        public void Update_referral_refuses_an_empty_unknown_or_own_code_and_a_second_parent()
        {
            var parent = SignUp();
            SignIn();
            Do("nav nav_item_Referal", "tap btnUpdate");
            Assert.Equal("Please insert Referal code", Toast);
            // The account's own code is refused like an unknown one.
            Do("type txtReferal " + Code, "tap btnUpdate");
            Assert.Equal("Referal code is not valid", Toast);
            // The first tap sets the parent's code; the second is refused because a referrer is
            // already set.
            Do("type txtReferal " + parent.Code, "tap btnUpdate", "tap btnUpdate");
            Assert.Equal("Your referral code is already set.", Toast);
        }
    }
}
