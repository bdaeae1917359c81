/*
 * List adapter for PaytmModel entries. Each row shows the requested amount, the No value, a
 * Success or Pending status from IsGiven, and the entry's date. Rows are inflated fresh from
 * Ralradex_PaymentHistoryAdapter on every GetView call.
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
    class Ralradex_PaytmHistoryAdapter : BaseAdapter
    {
        private Android.Content.Context context;
        private List<PaytmModel> _catList;
        private Android.App.Activity _activity;
        public Ralradex_PaytmHistoryAdapter(Android.Content.Context context, List<PaytmModel> catList, Activity activity)
        {
            this.context = context;
            _catList = catList;
            _activity = activity;
        }
        /// <summary>
        /// Returns the position boxed as a Java object, not the model at that position.
        /// </summary>
        public override Java.Lang.Object GetItem(int position)
        {
            return position;
        }

        public override long GetItemId(int position)
        {
            return position;
        }
        public override View GetView(int position, View convertView, ViewGroup parent)
        {

                var inflater = (LayoutInflater)context.GetSystemService(Android.Content.Context.LayoutInflaterService);

                View view = inflater.Inflate(Resource.Layout.Ralradex_PaymentHistoryAdapter, parent, false);
                var gridAmt = view.FindViewById<TextView>(Resource.Id.txtAmt);
                // The No value is written into the txtDate view, and the parsed date into
                // txtDescription.
                var gridNo = view.FindViewById<TextView>(Resource.Id.txtDate);
            var gridDis = view.FindViewById<TextView>(Resource.Id.txtDis);
 
                var gridDate = view.FindViewById<TextView>(Resource.Id.txtDescription);
            bool status = _catList[position].IsGiven;
                // The stored date must match "dd-MM-yyyy hh:mm tt" exactly: a two-digit day, month
                // and hour, a 12-hour clock and an AM/PM marker. Any other form makes ParseExact
                // throw FormatException, and the row is not built.
                var date = DateTime.ParseExact(_catList[position].Date, "dd-MM-yyyy hh:mm tt", System.Globalization.CultureInfo.InvariantCulture);
                // IsGiven true shows "Success"; false shows "Pending".
                if (status == true)
            {
                gridDis.Text = "Success";
            }
            else
            {
                gridDis.Text = "Pending";
            }
                // DateTime.ToString() formats with the device's current culture, so the text shown
                // can differ from the stored form.
                gridDate.Text = date.ToString();

                gridAmt.Text=_catList[position].ReqstAmt.ToString();
                gridNo.Text = _catList[position].No.ToString();
        
                return view;
        }
        public override int Count
        {
            get { return _catList.Count; }
        }
    }
    class PaytmHistoryAdapterViewHolder : Java.Lang.Object
    {
        public PaytmHistoryAdapterViewHolder()
        {
          
        }

    }
}
