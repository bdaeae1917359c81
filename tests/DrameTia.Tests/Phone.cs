/*
 * Runs the backend once in-process for the whole test run and gives each test helpers to drive the
 * app and call the API directly. The static server field builds and starts the backend on first
 * use and points Utility.API_URL at it, so every later Post and every screen in the app talks to
 * that one server. The constructor touches that field before each test and clears Utility.Task.
 * SignUp creates accounts straight through the API, and SignIn builds on it by launching the app
 * and signing in through the UI, leaving the account's mobile, id and referral code in the
 * instance fields.
 */
using System.Linq;
using System.Threading;
using Android.App;
using DrameTia.Activities;
using DrameTia.Class;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.Hosting;
using Org.Json;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DrameTia.Tests
{
    /// <summary>
    /// The backend replacement, started once in-process with one task of each kind, and the device,
    /// installed afresh for each test.
    /// </summary>
    public abstract class Phone
    {
        static readonly WebApplication server = StartServer();
        /// <summary>
        /// Shared count of accounts created, kept across tests so each sign-up gets a new mobile
        /// number.
        /// </summary>
        static int users;
        protected string Mobile, Id, Code;

        static WebApplication StartServer()
        {
            // Port 0 lets the OS pick a free port, so the real address is known only once the
            // server has started.
            var app = Backend.Build(new[] { "--urls=http://127.0.0.1:0", "--Tasks:View=1", "--Tasks:Click=1", "--Tasks:Install=1",
                "--AdType:Click=Banner", "--AdType:Install=FullAds", "--PerSec=1", "--News:0=Tasks reset at midnight" });
            app.Start();
            // Read only after Start, so it carries the bound port.
            Utility.API_URL = app.Urls.First() + "/api/";
            return app;
        }

        protected Phone()
        {
            // Reading the field makes sure its static initializer, and so the server start, has
            // run before the test body.
            _ = server;
            Utility.Task = "";
        }

        protected static string Screen => Device.Screen();
        protected static string Toast => Device.Toasts.LastOrDefault();

        protected static JSONObject Post(string name, params string[] pairs)
        {
            var body = new JSONObject();
            // Arguments alternate name and value: ("a", "1", "b", "2") posts {"a":"1","b":"2"}.
            for (int i = 0; i < pairs.Length; i += 2) body.Put(pairs[i], pairs[i + 1]);
            return new JSONObject(Utility.ReadPostData(Utility.API_URL + name, body));
        }

        protected static (string Mobile, string Id, string Code) SignUp(string parent = "")
        {
            // D5 pads the count to five digits: the seventh account gets 9876500007, ten digits in
            // all.
            var mobile = "98765" + Interlocked.Increment(ref users).ToString("D5");
            var reply = Post("SignUp", "signinId", mobile, "signinPwd", "pw", "FirstName", "User" + users, "mUsrReferal", parent);
            // The reply's mUsr becomes the account id and its mUsrReferal the account's own
            // referral code.
            return (mobile, reply.GetString("mUsr"), reply.GetString("mUsrReferal"));
        }

        protected static void Launch()
        {
            Device.Start(typeof(Ralradex_Starter));
            Device.Do("allow");
        }

        /// <summary>A new user, signed in through the sign-in screen: the drawer is in front.</summary>
        protected void SignIn(string parent = "")
        {
            (Mobile, Id, Code) = SignUp(parent);
            Launch();
            Do("type userName " + Mobile, "type passWord pw", "tap button1");
        }

        protected static void Do(params string[] commands)
        {
            foreach (var command in commands) Device.Do(command);
        }

        /// <summary>Marks tasks done on the server, as the task-complete popup does.</summary>
        protected void Done(params int[] tasks)
        {
            foreach (var task in tasks) Post("TaskProgress", "mUsr", Id, "IsDone", "true", "udtaskid", task.ToString());
        }

        /// <summary>
        /// Pumps the device until the screen text contains the given text; on failure the current
        /// screen is the assertion message.
        /// </summary>
        protected static void WaitFor(string text) => Assert.True(Device.Pump(() => Screen.Contains(text)), Screen);
    }
}
