/*
 * Feeds a list view with chat rows. Count gives the list's length, and GetView inflates the row
 * layout and fills in the sender, text and time from the ChatModel at that position.
 */
using Android.App;
using Android.Views;
using Android.Widget;
using DrameTia.Model;
using System.Collections.Generic;

namespace DrameTia.Adapter
{
    class Ralradex_ChatAdapter : BaseAdapter
    {
        private Android.Content.Context context;
        private List<ChatModel> _chatList;
        private Android.App.Activity _activity;
        /// <summary>
        /// The list is held by reference, so rows read whatever the caller's list holds when they
        /// are drawn.
        /// </summary>
        public Ralradex_ChatAdapter(Android.Content.Context context, List<ChatModel> chatList, Activity activity)
        {
            this.context = context;
            _chatList = chatList;
            _activity = activity;
        }
        /// <summary>
        /// Returns the position itself as a Java object, not the ChatModel at that position.
        /// </summary>
        public override Java.Lang.Object GetItem(int position)
        {
            return position;
        }

        /// <summary>
        /// Ids equal positions, so a row's id changes if the list is reordered.
        /// </summary>
        public override long GetItemId(int position)
        {
            return position;
        }
        /// <summary>
        /// Every call inflates a new row; convertView is not reused.
        /// </summary>
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var inflater = (LayoutInflater)context.GetSystemService(Android.Content.Context.LayoutInflaterService);
            View view = inflater.Inflate(Resource.Layout.Ralradex_ChatAdapter, parent, false);
            view.FindViewById<TextView>(Resource.Id.txtFrom).Text = _chatList[position].txtFrom;
            view.FindViewById<TextView>(Resource.Id.txtText).Text = _chatList[position].txt;
            view.FindViewById<TextView>(Resource.Id.txtTime).Text = _chatList[position].txttime;
            return view;
        }
        public override int Count
        {
            get { return _chatList.Count; }
        }
    }
}
