/*
 * Shows the signed-in user's support chat and sends new messages. SetValue posts the saved user
 * name to ChatHistory and fills Chatlist afresh with the returned entries, which the list adapter reads.
 * OnCreateView calls SetValue before it builds the adapter. Sending posts to ChatText, and on
 * success the fragment replaces itself in RelativeFragment with a new Chat, which fetches the history
 * again in its own OnCreateView.
 */
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using Org.Json;
using DrameTia.Adapter;
using DrameTia.Class;
using DrameTia.Model;
using System;
using System.Collections.Generic;
using System.Text;
using Android.Gms.Ads;
using static DrameTia.Class.Utility;

namespace DrameTia
{
    public class Chat : Android.App.Fragment
    {

        /// <summary>
        /// Shared by reference with the adapter; SetValue clears it before it adds the history.
        /// </summary>
        private List<DrameTia.Model.ChatModel> Chatlist = new List<ChatModel>();
        private Session_Manager_Login sm;
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.Ralradex_Fragment_chat, container, false);

            // This call also creates sm, which the Send handler reads, so it has to run before the
            // handler can fire.
            SetValue();

            DrameTia.Adapter.Ralradex_ChatAdapter adapter = new DrameTia.Adapter.Ralradex_ChatAdapter(Activity, Chatlist, Activity);

            ListView itemlist = view.FindViewById<ListView>(Resource.Id.itemlist);
            EditText Message = view.FindViewById<EditText>(Resource.Id.txtMessage);
            Button Send = view.FindViewById<Button>(Resource.Id.BtnSend);

            Send.Click += (e, k) =>
            {
                // Only an empty box is blocked; text made only of spaces is still sent.
                if (Message.Text != "")
                {
                    string API_URL = Utility.API_URL + "ChatText";
                    JSONObject Map = new JSONObject();
                    Map.Put("signinId", sm.getSavedUserName());
                    Map.Put("text", Message.Text);
                    var response = Utility.ReadPostData(API_URL, Map);
                    var jsonObject = new JSONObject(response);
                    // Unlike SetValue, there is no Has check here, so a reply without flag makes
                    // GetString throw JSONException.
                    string flag = jsonObject.GetString("flag");
                    // "01" gets a generic toast and "1" shows the server's info text; any other
                    // flag value counts as a sent message.
                    if (flag == "01")
                    {
                        Toast.MakeText(Utility.con, "Something went wrong", ToastLength.Short).Show();
                        return;
                    }
                    else if (flag == "1")
                    {
                        Toast.MakeText(Utility.con, jsonObject.GetString("info"), ToastLength.Short).Show();
                        return;
                    }
                    SetValue();
                    Android.App.FragmentTransaction FragmentTransact = this.FragmentManager.BeginTransaction();
                    Android.App.Fragment objFragment = null;
                    Java.Lang.Class klass = null;

                    objFragment = new Chat();
                    try
                    {
                        objFragment = (Android.App.Fragment)klass.NewInstance();
                    }
                    catch (Exception ex)
                    { }
                    // The fresh Chat placed here builds its list from its own ChatHistory call.
                    // The transaction goes on the back stack, but back on the drawer opens the exit
                    // popup rather than reversing the replacement.
                    FragmentTransact.Replace(Resource.Id.RelativeFragment, objFragment).AddToBackStack("Lawyer USA").Commit();


                }
            };

            itemlist.Adapter = adapter;
            Utility.LoadInterestitial(Utility.con);

            return view;


        }
        public void SetValue()
        {
            sm = new Session_Manager_Login(Utility.con);

            string API_URL = Utility.API_URL + "ChatHistory";
            JSONObject Map = new JSONObject();
            Map.Put("signinId" , sm.getSavedUserName());
            var response = Utility.ReadPostData(API_URL, Map);
            var jsonObject = new JSONObject(response);

            // A reply carrying flag is treated as an error; a reply without it is read as the
            // history list.
            if (jsonObject.Has("flag"))
            {
                string flag = jsonObject.GetString("flag");
                if (flag == "01")
                {
                    Toast.MakeText(Utility.con, "Something went wrong", ToastLength.Short).Show();
                    return;
                }
                else if (flag == "1")
                {
                    Toast.MakeText(Utility.con, jsonObject.GetString("info"), ToastLength.Short).Show();
                    return;
                }
            }
            else
            {
                try
                {
                    // A missing key in any entry throws JSONException and stops the loop but keeps
                    // the entries already added. For example, if the third of five entries lacks
                    // txttime, two entries remain.
                    JSONArray arr = jsonObject.GetJSONArray("ChatHistoryList");
                    if (arr != null)
                    {
                        Chatlist.Clear();
                        for (int i = 0; i < arr.Length(); i++)
                        {
                            JSONObject obj = arr.GetJSONObject(i);
                            DrameTia.Model.ChatModel item = new DrameTia.Model.ChatModel();
                            item.txtFrom = obj.GetString("txtFrom");
                            item.txtTo = obj.GetString("txtTo");
                            item.txt = obj.GetString("txt");
                            item.txttime = obj.GetString("txttime");
                            Chatlist.Add(item);
                        }
                    }
                }
                catch (JSONException e)
                {
                    e.PrintStackTrace();
                }
            }
        }
    }
}
