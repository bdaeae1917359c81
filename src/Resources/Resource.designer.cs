// Made by aapt from the resources beside it.
#pragma warning disable 1591
[assembly: global::Android.Runtime.ResourceDesignerAttribute("DrameTia.Resource", IsApplication=true)]

namespace DrameTia
{
	public partial class Resource
	{
		public partial class Attribute
		{
			public const int menu = 2130771968;
		}
		public partial class Id
		{
			public const int AdView = 2131034149;
			public const int Balance = 2131034144;
			public const int BtnClik = 2131034119;
			public const int BtnSend = 2131034140;
			public const int EarnTot = 2131034142;
			public const int Fulladsbtn = 2131034135;
			public const int ListView = 2131034141;
			public const int RelativeFragment = 2131034126;
			public const int RemainClik = 2131034116;
			public const int RemainInstll = 2131034118;
			public const int RemainView = 2131034114;
			public const int TotalClik = 2131034115;
			public const int TotalInstll = 2131034117;
			public const int TotalView = 2131034113;
			public const int WdTot = 2131034143;
			public const int adViewContainer = 2131034120;
			public const int adView_container = 2131034129;
			public const int btnApply = 2131034148;
			public const int btnUpdate = 2131034151;
			public const int button1 = 2131034165;
			public const int buttonReg = 2131034162;
			public const int button_ok = 2131034167;
			public const int cancel_btn = 2131034137;
			public const int confirmpass = 2131034160;
			public const int drawerLayout = 2131034124;
			public const int exit_btn = 2131034136;
			public const int firstTime = 2131034166;
			public const int firstname = 2131034157;
			public const int fladView_container = 2131034134;
			public const int imageView1 = 2131034128;
			public const int imageViewX = 2131034133;
			public const int itemlist = 2131034138;
			public const int ivNavigation = 2131034145;
			public const int logo_image_view = 2131034112;
			public const int mobnumber = 2131034158;
			public const int name = 2131034152;
			public const int navView = 2131034127;
			public const int nav_item_Earning = 2131034169;
			public const int nav_item_RDhistory = 2131034171;
			public const int nav_item_Recharge = 2131034170;
			public const int nav_item_Referal = 2131034172;
			public const int nav_item_chat = 2131034173;
			public const int nav_item_logout = 2131034177;
			public const int nav_item_mNetwork = 2131034176;
			public const int nav_item_rate_us = 2131034174;
			public const int nav_item_share = 2131034175;
			public const int nav_item_task = 2131034168;
			public const int passWord = 2131034164;
			public const int password = 2131034159;
			public const int progressBar1 = 2131034131;
			public const int refcode = 2131034161;
			public const int relativeLayoutprogress = 2131034130;
			public const int textViewX = 2131034132;
			public const int toolbar = 2131034125;
			public const int txtAmount = 2131034147;
			public const int txtAmt = 2131034153;
			public const int txtDate = 2131034154;
			public const int txtDescription = 2131034156;
			public const int txtDis = 2131034155;
			public const int txtFrom = 2131034121;
			public const int txtMessage = 2131034139;
			public const int txtPaytmNo = 2131034146;
			public const int txtReferal = 2131034150;
			public const int txtText = 2131034122;
			public const int txtTime = 2131034123;
			public const int userName = 2131034163;
		}
		public partial class Layout
		{
			public const int Activity_TaskList = 2130837504;
			public const int Ralradex_ChatAdapter = 2130837505;
			public const int Ralradex_Drawer_Layout = 2130837506;
			public const int Ralradex_Earning = 2130837507;
			public const int Ralradex_Exitpopup = 2130837508;
			public const int Ralradex_Fragment_chat = 2130837509;
			public const int Ralradex_Fragment_List = 2130837510;
			public const int Ralradex_Fragment_MyEarnings = 2130837511;
			public const int Ralradex_Fragment_Recharge = 2130837512;
			public const int Ralradex_Fragment_Recharge_History = 2130837513;
			public const int Ralradex_Fragment_UpdateReferal = 2130837514;
			public const int Ralradex_NewsAdapter = 2130837515;
			public const int Ralradex_PaymentHistoryAdapter = 2130837516;
			public const int Ralradex_Registar = 2130837517;
			public const int Ralradex_Signin = 2130837518;
			public const int Ralradex_Task_Complete_Popup = 2130837519;
			public const int Ralradex_TaskreturnPopUp = 2130837520;
		}
		public partial class Menu
		{
			public const int drawer_menu = 2130968576;
		}
		public partial class String
		{
			public const int app_name = 2130903040;
			public const int drawer_close = 2130903042;
			public const int drawer_open = 2130903041;
		}
	}
}
