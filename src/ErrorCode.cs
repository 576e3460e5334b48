	/// <summary>
	/// Holds integer result codes as compile-time constants, grouped roughly by value: general and
	/// account codes below 50, payment codes from 50, table and game codes from 100, clan codes
	/// from 200 and purchase prompts from 300. Because they are const, each number is copied into
	/// calling code when it is compiled, so changing a value needs every caller rebuilt.
	/// </summary>
	public class ErrorCode
	{

		// Unknown
		public const int UNKNOWN = -1;
		/// <summary>
		/// UNKNOWN, OK and ERROR_VERSION are negative (-1, -2, -3), so they sit below every grouped
		/// code, which starts at GENERAL_ERROR = 0.
		/// </summary>
		public const int OK = -2;

		// Code loi chung
		public const int GENERAL_ERROR = 0;
		public const int MAINTENANCE = 1;
		public const int CONNECTION_ERROR = 2;
		public const int SESSION_EXPIRED = 3;
		public const int VERSION_INCOMPATIBLE = 4;
		public const int UNSUPPORTED = 5;
		public const int INVALID_CLIENT = 6;
		public const int CHECKSUM_FAILED = 7;
		public const int KEY_EXCHANGE_FAILED = 8;
		public const int DUPLICATE = 9;
		public const int DATA_NOT_AVAIABLE = 10;
		public const int INVALID_PASSWORD = 11;
		public const int USERNAME_DUPLICATE = 12;

		/// <summary>
		/// Account codes run 13 to 17, with GENERAL_POPUP 18 and LOGIN_INVALID 19 declared further
		/// down, then jump to 23, 30 and 33.
		/// </summary>
		public const int USER_NOT_FOUND = 13;
		public const int REGISTER_FAILED = 14;
		public const int USER_NOT_ACTIVATED = 15;
		public const int ACTIVATION_ERROR = 16;
		public const int USER_NOT_ENOUGH_ENERGY = 17;
		public const int FRIEND_NOT_FOUND = 23;
		public const int SERVER_BAOTRI = 30;
		public const int MESSAGE_NOT_FOUND = 33;

		// Loi thanh toan
		public const int INVALID_BALANCE = 50;
		/// <summary>
		/// Payment codes run 50 to 63 without gaps, and MONEY_CHARGE below extends the run to 64.
		/// </summary>
		public const int BALANCE_NOT_ENOUGH = 51;
		public const int INVALID_AMOUNT = 52;
		public const int INVALID_PAYMENT_METHOD = 53;
		public const int GIFT_CODE_INVALID = 54;
		public const int GIFT_CODE_USED = 55;
		public const int ITEM_ALREADY_BOUGHT = 56;
		public const int ITEM_NOT_FOUND = 57;
		public const int ITEM_EXPIRED = 58;
		public const int ITEM_UPGRADE_FAILED = 59;
		public const int PAYMENT_FAILED = 60;
		public const int TRANSACTION_TIMEOUT = 61;
		public const int TRANSACTION_FAILED = 62;
		public const int SMS_ERROR = 63;

		//Casino
		public const  int DATA_NOT_AVAILABLE = 100;
		
		//Friend
		public const int CLAN_ALREADY_REGISTER 	= 200;
		public const int CLAN_NOT_IN_CLAN 	= 201;
		public const int CLAN_MEMBER_ERROR 	= 202;

		// Money charge
		public const int MONEY_CHARGE = 64;
		
		/// <summary>
		/// Purchase-prompt codes use 300 to 306, with MINE_TIME_LIMIT 304 declared after
		/// BUY_CHALLENGE_MATCH 305.
		/// </summary>
		public const int BUY_ENERGY  = 300;
		public const int PAYMENT_METHOD  = 301;
		
		public const int GENERAL_POPUP  = 18;
		
		public const int LOGIN_INVALID  = 19;
		
		public const int BUY_EXPLORE_COUNT  = 302;

		public const int BUY_RANK_MATCH  = 303;
		
		public const int BUY_CHALLENGE_MATCH  = 305;
		
		public const int MINE_TIME_LIMIT  = 304;

		public const int PLAYNOW_REQUIRE_LINKACCOUNT  = 306;
		//xem alert box
		public const int ERROR_VERSION  = -3;

		//Tu Lanh
		public const int TABLE_DELETED = 100;

		//friend
		public const int FRIEND_ERROR_CODE = 40;

		/// <summary>
		/// Table and game codes continue from 100 through 101 to 106.
		/// </summary>
		public const int TABLE_PLAYNOW_NOTFOUND = 101;

		public const int TABLE_KICK = 102;

		public const int CAST_ERROR = 103;

		public const int XOCDIA_ERROR = 104;
		public const int BAUCUA_ERROR = 105;

		public const int BINGO_FINISH_ERROR = 106;


		public const int DOI_THUONG_ERROR = 70;
	}
