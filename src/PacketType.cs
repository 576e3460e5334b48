/// <summary>
/// Lists int message-type codes as compile-time constants, grouped by numeric range rather than by
/// declaration order: small values up to a few hundred for session, account, shop and friend
/// messages, the 1000s for table and match actions, the 3000s for the betting-table games, the
/// 10000s for casino-side features, and negative values for a separate set of signals. Because they
/// are const, the numbers are copied into callers when compiled, so a changed value needs every
/// caller rebuilt, and two names sharing one number could not both be case labels in one switch.
/// </summary>
public class PacketType
{
	/// <summary>
	/// NOCOMMIT, UNKNOWN and ERROR take -2, -1 and 0, kept apart from the ordinary message numbers,
	/// which start at PING = 1.
	/// </summary>
	public const int NOCOMMIT = -2;
	public const int UNKNOWN = -1;
	public const int ERROR = 0;
	public const int PING = 1;
	public const int NOTIFICATION = 2;
	public const int PING2 = 3;
	public const int ASYNC = 4;
	public const int PRESENCE = 5;
	public const int GIFT = 6;
	public const int DAILY_REWARD = 7;
	
	/// <summary>
	/// Connection and client lifecycle codes run from 10 to 27, with 20 and 25 not assigned here.
	/// </summary>
	public const int CONNECT = 10;
	public const int DISCONNECT = 11;
	public const int DEVICE_INFO = 12;
	public const int SECURE_HANDSHAKE = 13;
	public const int CLIENT_PAUSE = 14;
	public const int CLIENT_UNPAUSE = 15;
	public const int VERSION = 16;
	public const int UPDATE = 17;
	public const int ACTIVATION_METHOD = 18;
	public const int ACTIVATION_COMPLETED = 19;		//kich hoat account
	public const int ANNOUNCEMENT_NEW = 21;
	public const int CURRENCY_EXCHANGE = 22;
	public const int CURRENCY_TRANSFER = 23;
	public const int CONFIG_RELOAD = 24;
	public const int RECONNECT = 26;
	public const int CCU = 27;
	
	public const int USER_LOGIN_DESKTOP = 29;
	public const int USER_LOGIN = 30;
	/// <summary>
	/// USER_BALANCE is 50 although it is declared among the user codes 29 to 46; declaration order
	/// carries no meaning, only the value does.
	/// </summary>
	public const int USER_BALANCE = 50;
	public const int USER_LOGOUT = 31;
	public const int USER_REGISTER = 32;
	public const int USER_INFO = 33;
	public const int USER_DETAIL = 34;
	public const int USER_STATS = 35;
	public const int USER_ATTRIBUTES = 36;
	public const int USER_AVATAR_GET = 37;
	public const int USER_AVATAR_SET = 38;
	public const int USER_INFO_UPDATE = 42;
	public const int USER_PASSWORD_UPDATE = 43;
	public const int USER_PASSWORD_RECOVER = 44;
	public const int USER_GAME_STAT = 46;

	public const int MONEY_EXCHANGE = 51;
	public const int CHAT_MESSAGE = 67;
	
	/// <summary>
	/// These codes step down by 100 from -100 to -700 and so never meet NOCOMMIT and UNKNOWN at -2
	/// and -1.
	/// </summary>
	public const int DATA_BUNDLE_LINK = -100;
	public const int SGN_PAYMENT_TEST = -200;
	public const int DELETE_ASSET = -300;
	public const int HERO_CHANGE_LANGUAGE = -400;
	public const int PLAYNOW_LINKACOUNT = -500;
	public const int TIME_NOTIFICATION = -600;
	public const int PAYMENT_CP_CALLBACK = -700; //client nhận signal xử lý sự kiện cp callback
	public const int GET_USER_INFO_WITH_PARAMS = 77;

	public const int LEVEL_UPDATE = 47;

	//Tu Lanh
	public const int TABLE_BET_CHANGE = 1002;
	/// <summary>
	/// Table and match actions use 1002 to 1031, with TABLE_PLAYNOW 1005 and TABLE_MASTER 1006
	/// declared further down yet filling gaps in this range.
	/// </summary>
	public const int TABLE_MODIFY = 1003;
	public const int TABLE_RESET = 1004;
	public const int QUICK_JOIN = 1007;
	public const int TABLE_WAIT_PLAYER = 1009;
	public const int TABLE_JOIN = 1010;
	public const int TABLE_BUYIN = 1011;
	public const int TABLE_QUIT = 1012;
	public const int PLAYER_CALL = 1014;
	public const int PLAYER_RAISE = 1015;
	public const int PLAYER_FOLD = 1016;
	public const int PLAYER_SHOWDOWN = 1017;
	public const int PLAYER_QUIT = 1018;
	public const int PLAYER_READY = 1019;
	public const int MATCH_START = 1020;
	public const int MATCH_END = 1021;
	public const int MATCH_DEAL = 1022;
	public const int MATCH_TURN = 1023;
	public const int MATCH_SKIP = 1024;
	public const int MATCH_CAST = 1025;
	public const int MATCH_WIN = 1026;
	public const int MATCH_STEAL = 1028;
	/* XAM */
	public const int MATCH_XAM = 1029;
	public const int XAM_TURN = 1030;
	public const int XAM_CANCEL = 1031;
	/* playnow */
	public const int TABLE_PLAYNOW = 1005;

	//Lieng
	public const int TABLE_MASTER = 1006;

	//Binh
	public const int BINH_SO = 1100;
	/// <summary>
	/// Binh codes 1100 to 1102 sit above the Phom block at 1060 to 1064 and the history and AFK
	/// codes at 1050 and 1051.
	/// </summary>
	public const int BINH_SAP = 1101;
	public const int BINH_AT = 1102;
	/* PHOM */
	public const int MATCH_PHOM_AN = 1060;
	public const int MATCH_PHOM_GUI = 1061;
	public const int MATCH_PHOM_TAIHA = 1062;
	public const int MATCH_PHOM_CHUYEN_BAI = 1063;
	public const int MATCH_PHOM_HA = 1064;
	//Poker
	public const int MATCH_HISTORY = 1050;

	/// <summary>
	/// Mail codes 45, 48 and 49 share the small-number range with USER_GAME_STAT 46 and
	/// LEVEL_UPDATE 47, so a new code there must be checked against the whole class.
	/// </summary>
	public const int USER_MAIL = 45;
	public const int USER_MAIL_UPDATE = 48;
	public const int USER_MAIL_UNREAD = 49;

	public const int FRIEND_UPDATE = 62;
	
	public const int SHOP_TOPUP_MAIL = 98;
	
	/// <summary>
	/// ANNOUNCEMENTMEGA at 10000 lies just below the casino block, which starts at 10004.
	/// </summary>
	public const int ANNOUNCEMENTMEGA = 10000;
	
	public const int VIP_REGISTER = 53;
	public const int CHIP_BONUS = 56;
	public const int PAYMENT_SUCCESS = 57;

	public const int NRU_INFO = 69;
	public const int VER_CLIENT = 70;
	public const int SETUP_CONFIG = 71;
	public const int FORCE_UPDATE = 72;
	public const int USER_RANK = 73;
	public const int USER_NEW_RANK = 79;
	/// <summary>
	/// USER_RANK_TABLE is 200, well above USER_RANK 73 and USER_NEW_RANK 79, while FILE_BUNDLE_NEW
	/// below takes 100.
	/// </summary>
	public const int USER_RANK_TABLE = 200;
	
	//file bundle moi
	public const int FILE_BUNDLE_NEW = 100;
	//notification push
	public const int GCM_ID = 10702;
	
	//Casino
	public const int CASINO_USER_AUTHENTICATE = 10004;
	/// <summary>
	/// Casino account codes run 10004 to 10014 with 10009 and 10010 unassigned, so treating them as
	/// a contiguous range would include numbers with no name here.
	/// </summary>
	public const int CASINO_USER_AUTHENTICATE_FAIL = 10005;
	public const int CASINO_MEGA_REGISTER = 10006;
	public const int CASINO_NORMAL_LINK_USER = 10007;
	public const int CASINO_CHOOSE_LINK_USER = 10008;
	public const int CASINO_NORMAL_LINK_MEGA_FAIL = 10011;
	public const int CASINO_MEGA_CHANGE_PASSWORD = 10012;
	public const int CASINO_LINK_USER_ERROR = 10013;
	public const int CASINO_GUESS_RENAME = 10014;
	
	//Thanh Toan 
	public const int PAYMENT_BANK = 54;
	/// <summary>
	/// Payment codes fall into two runs: 54, 55, 58 and 59 for payment methods and 80 to 97 for
	/// shop screens, with SHOP_GEM_LIST 85 and SHOP_GOLD_LIST 86 declared here yet falling inside
	/// the second run.
	/// </summary>
	public const int PAYMENT_SMS = 55;
	public const int SHOP_GEM_LIST = 85;
	public const int SHOP_GOLD_LIST = 86;
	public const int PAYMENT_CARD    = 58;
	public const int PAYMENT_IAP     = 59;
	
	public const int SHOP_GEM  = 80;
	public const int SHOP_GOLD = 81;
	public const int SHOP_ITEM = 82;
	public const int SHOP_VIP  = 83;
	public const int SHOP_TAIPHU  = 84;
	public const int SHOP_VIP_LIST  = 88;
	public const int SHOP_OFFER_LIST  = 89;
	public const int SPECIAL_OFFER  = 90;
	public const int SHOP_QUICKGOLD_LIST  = 91;
	public const int SHOP_CREDIT  = 92;
	public const int SHOP_CREDIT_COLLECT  = 93;
	public const int SHOP_OFFER_RECEIVE  = 94;
	public const int QUICKSHOP_CANCEL  = 95;
	public const int SHOP_PAYMENT_METHOD  = 96;
	public const int SHOP_OFFER_CANCEL  = 97;
	
	/// <summary>
	/// 10201 to 10205 are declared out of numeric order, DETECT_NEW_USER 10205 before
	/// CASINO_SUPPORT_NOTIFY 10204, and CASINO_MAIN_REQUEST_INFO below completes the run at 10200.
	/// </summary>
	public const int CASINO_INPUT_CODE      = 10201;
	public const int CASINO_MY_VIPCODE      = 10202;
	public const int CASINO_MAIL_NOTIFY     = 10203;
	public const int DETECT_NEW_USER     = 10205;
	public const int CASINO_SUPPORT_NOTIFY  = 10204;
	
	public const int CASINO_MAIN_REQUEST_INFO = 10200;
	
	//casino special
	public const int CASINO_SPECIAL_OFFER_INFO = 10300;
	
	//Mission
	public const int MISSION_LIST   = 10100;
	/// <summary>
	/// Mission codes use 10100 to 10105, but 10102 to 10105 are declared later, after the friend
	/// and lottery codes.
	/// </summary>
	public const int MISSION_REWARD = 10101;
	
	//Support
	public const int SUPPORT_LIST   		= 10400;
	/// <summary>
	/// Support codes 10400 to 10404 are followed in the same hundred by the cash-out codes 10405 to
	/// 10409, declared further down.
	/// </summary>
	public const int SUPPORT_CREATE 		= 10401;
	public const int SUPPORT_MESSAGE 		= 10402;
	public const int SUPPORT_MESSAGE_VIEW 	= 10403;
	public const int SUPPORT_DRIECT_MESSAGE 	= 10404;

	//Friend
	public const int ADD_FRIEND = 61;
	/// <summary>
	/// Friend codes 61 and 63 to 66 surround FRIEND_UPDATE 62, declared earlier, and GUIDE and
	/// CONFIG_RANK_REWARD take 64 and 65 inside this run.
	/// </summary>
	public const int FRIEND_LIST = 63;
	public const int GUIDE = 64;
	public const int CONFIG_RANK_REWARD = 65;
	public const int FRIEND_REMOVE = 66;

	public const int MISSION_FRIEND_FB_INVITE = 10102;
	//lucky spin
	public const int LUCKY_SPIN_LIST	= 10500;
	/// <summary>
	/// 10500 and 10501 open the 105xx hundred that the BINGO_ codes (10510 to 10515) and the
	/// TAIXIU_ codes (from 10516) continue.
	/// </summary>
	public const int LUCKY_SPIN 		= 10501;
	//event batchu
	public const int EVENT_BATCHU_INFO  = 10600;
	public const int EVENT_BATCHU_XEPHANG  = 10601;
	public const int EVENT_RECEIVE_CHU  = 10602;
	//xocdia
	public const int XOCDIA_START_BET = 3000;
	/// <summary>
	/// Each XOCDIA_ action from 3000 to 3010 has a BAUCUA_ counterpart exactly 100 higher in the
	/// same order, for example XOCDIA_SOLO_REQUEST 3009 and BAUCUA_SOLO_REQUEST 3109.
	/// </summary>
	public const int XOCDIA_BET = 3001;
	public const int XOCDIA_REVERT_BET = 3002;
	public const int XOCDIA_CANCEL_BET = 3003;
	public const int XOCDIA_REGIS_BOSS = 3004;
	public const int XOCDIA_REMOVE_BOSS = 3005;
	/// <summary>
	/// MATCH_AFK 1051 and PLAYER_FORCE_QUIT 51018 are declared among the 3000s codes but fall in
	/// other ranges by value.
	/// </summary>
	public const int MATCH_AFK = 1051;
	public const int XOCDIA_DOUBLE_BET = 3006;
	public const int PLAYER_FORCE_QUIT = 51018;
	public const int XOCDIA_WAIT_BOSS_REJECT_BET = 3007;
	public const int XOCDIA_WAIT_CHANGE_BOSS = 3008;
	public const int XOCDIA_SOLO_REQUEST = 3009;
	public const int XOCDIA_SOLO_RESPONSE = 3010;

	public const int BINGO_LIST	= 10510;
	public const int BINGO_DETAIL	= 10511;
	public const int BINGO_BET	= 10512;
	public const int BINGO_RESULT	= 10513;
	public const int BINGO_HISTORY	= 10514;
	public const int BINGO_QUIT	= 10515;


	public const int FOOTBALL_BET_LIST   = 11000; //list trận đấu bóng đá
	public const int FOOTBALL_BET_SCORE  = 11001; //dự đoán tỷ số
	public const int FOOTBALL_BET_UO     = 11002; //dự đoán trên dưới
	public const int FOOTBALL_BET_HISTORY= 11003; //lịch sử dự đoán
	public const int FOOTBALL_BET_RESULT = 11004; //kết quả dự đoán
	public const int FOOTBALL_BET_RECEIVE = 11005;

	public const int TABLE_NEW_CREATE	= 10800;
	/// <summary>
	/// New-table codes 10800 to 10804 are contiguous.
	/// </summary>
	public const int TABLE_NEW_PLAYNOW	= 10801;
	public const int TABLE_NEW_INVITE	= 10802;
	public const int TABLE_NEW_JOIN	= 10803;
	public const int TABLE_JOIN_ZONE	= 10804;



	// Cash out
	public const int SHOP_CASH_OUT_LIST = 10405;
	public const int SHOP_CASH_OUT_HISTORY = 10406;
	public const int SHOP_CASH_OUT_REQUEST = 10407;
	public const int SHOP_CASH_TYPE_CARD = 10408;
	public const int SHOP_CASH_RECEIVE_CARD = 10409;
	//Bau Cua Seri 2
	public const int BAUCUA_START_BET 		= 3100;
	public const int BAUCUA_BET 			= 3101;
	public const int BAUCUA_REVERT_BET 		= 3102;
	public const int BAUCUA_CANCEL_BET	   	= 3103;
	public const int BAUCUA_REGIS_BOSS		= 3104;
	public const int BAUCUA_REMOVE_BOSS		= 3105;
	public const int BAUCUA_DOUBLE_BET		= 3106;
	public const int BAUCUA_WAIT_BOSS_REJECT_BET		= 3107;
	public const int BAUCUA_WAIT_CHANGE_BOSS		= 3108;
	public const int BAUCUA_SOLO_REQUEST		= 3109;
	public const int BAUCUA_SOLO_RESPONSE		= 3110;

	//Xo So
	public const int XOSO_RESULT_LIST		= 10901;
	/// <summary>
	/// Lottery codes run 10902 to 10909 after XOSO_RESULT_LIST at 10901; 10900 is not assigned
	/// here.
	/// </summary>
	public const int XOSO_BET	= 10902;
	public const int XOSO_BET_HISTORY	= 10903;
	public const int XOSO_BOSS		= 10904;
	public const int XOSO_LIST_BOSS	= 10905;
	public const int XOSO_BOSS_INFO		= 10906;
	public const int XOSO_BET_APPLY		= 10907;
	public const int XOSO_BOSS_REJECT		= 10908;
	public const int XOSO_BET_NOW		= 10909;
	
	public const int MISSION_LIKE_FANPAGE   = 10103;
	public const int MISSION_VOTE_GP   = 10104;
	public const int MISSION_SHARE   = 10105;

	//Tai Xiu
	public const int TAIXIU_JOIN 		= 10516;
	/// <summary>
	/// Tai xiu values are not in declaration order and skip 10521, 10522 and 10525, while HISTORY
	/// and RANK take 10530 and 10531, after REFUND 10529.
	/// </summary>
	public const int TAIXIU_QUIT		= 10517;
	public const int TAIXIU_BET 		= 10518;
	public const int TAIXIU_CANCEL_BET 	= 10519;
	public const int TAIXIU_UPDATE 		= 10520;
	public const int TAIXIU_HISTORY 	= 10530;
	public const int TAIXIU_RANK 		= 10531;
	public const int TAIXIU_START 		= 10523;
	public const int TAIXIU_END 		= 10524;
	public const int TAIXIU_START_BET 		= 10526;
	public const int TAIXIU_KETQUA_END 		= 10527;
	public const int TAIXIU_REQUEST_PLAY    = 10528;
	public const int TAIXIU_REFUND		    = 10529;


	/// <summary>
	/// CHECK_PACKAGE_NAME at 20001 is the only code in the 20000s.
	/// </summary>
	public const int CHECK_PACKAGE_NAME = 20001;
	//Ba Cay
	public const int BACAY_BET 				= 3200;
	/// <summary>
	/// Ba cay codes use 3200 to 3205 and 3207, leaving 3206 unassigned, so BACAY_WAIT_CHANGE_BOSS
	/// is not BACAY_NEW_BOSS plus one.
	/// </summary>
	public const int BACAY_SOLO_REQUEST		= 3201;
	public const int BACAY_SOLO_RESPONSE	= 3202;
	public const int BACAY_KE_CUA 			= 3203;
	public const int BACAY_CAT_CAI 			= 3204;
	public const int BACAY_NEW_BOSS 		= 3205;
	public const int BACAY_WAIT_CHANGE_BOSS	= 3207;

	/// <summary>
	/// MONEY_TRANSFER 52 and SHOP_AGENT 99 fill gaps in the small-number range, while the two
	/// history codes take 101 and 102, next to FILE_BUNDLE_NEW at 100.
	/// </summary>
	public const int MONEY_TRANSFER    = 52;
	public const int SHOP_AGENT  	   = 99;
	public const int SHOP_PAYMENT_HISTORY  = 101;
	public const int SHOP_TRANSFER_HISTORY  = 102;

	/// <summary>
	/// USER_BALANCE_FORCE_UPDATE at 50000 lies far apart from the ordinary USER_BALANCE code 50.
	/// </summary>
	public const int USER_BALANCE_FORCE_UPDATE = 50000;
}
