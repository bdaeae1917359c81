/*
 * List adapter that shows a list of strings, one row per entry, using the Ralradex_NewsAdapter
 * layout.
 */
using Android.App;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Java.Lang;
using DrameTia.Activities;
using DrameTia.Model;
using System;
using System.Collections.Generic;

namespace DrameTia.Adapter
{
    class Ralradex_NewsAdapter : BaseAdapter
    {
        private Android.Content.Context context;
        private List<string> _catList;
        private Android.App.Activity _activity;
        public Ralradex_NewsAdapter(List<string> catList, Activity activity)
        {
            context = activity;
            // The list is stored by reference, so changes made to it by the caller appear after
            // the adapter is notified.
            _catList = catList;
            _activity = activity;
        }
        /// <summary>
        /// Returns the position itself, boxed as a Java object, not the string at that position.
        /// </summary>
        public override Java.Lang.Object GetItem(int position)
        {
            return position;
        }

        public override long GetItemId(int position)
        {
            return position;
        }
        /// <summary>
        /// Inflates a new row on every call, without reusing convertView, and sets the name
        /// TextView to the string at that position.
        /// </summary>
        public override View GetView(int position, View convertView, ViewGroup parent)
        {

                var inflater = (LayoutInflater)context.GetSystemService(Android.Content.Context.LayoutInflaterService);

                View view = inflater.Inflate(Resource.Layout.Ralradex_NewsAdapter, parent, false);

                var gridName = view.FindViewById<TextView>(Resource.Id.name);
                gridName.Text = _catList[position].ToString();
              
                return view;
          }
        public override int Count
        {
            get { return _catList.Count; }
        }

    }
    class NewsAdapterViewHolder : Java.Lang.Object
    {
        public NewsAdapterViewHolder()
        {
           
        }

    }
}
