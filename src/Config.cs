/*
 * Static settings and helpers shared across the game client, kept in public static fields that any
 * scene reads or overwrites. Session, user, balance and table state is filled in at login and
 * cleared by ResetConfig or ResetConfigMini. Sound, vibration and brightness presets go to
 * PlayerPrefs through saveQuickcConfig, and loadQuickConfig reads them back and applies them to
 * the device. Gold amounts and times are turned into display strings here, and lottery results and
 * bets are parsed from JSON with SimpleJSON. Avatar textures load as coroutines and are cropped to
 * a square on a renderer's material, with the player's own texture cached in avatar.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.IO;
using tofu.god.model;
using tofu.god;
using App360;
using AOT;
using SimpleJSON;
public class Config : MonoBehaviour
{
	public const int TYPE_ANDROID = 1;
	public const int TYPE_IOS = 2;
	public const int TYPE_WP = 3;
	public static int checkVersionEventBundle = -1;

		public static int serverVersion = 100;

		public static int typeTest = 1;

		public const int typeClient = 1;

		/// <summary>
		/// Starts as Vietnamese, the same language as the hard-coded rank, VIP sprite and team-name
		/// strings below.
		/// </summary>
		public static Language language = Language.Vietnamese;

		/// <summary>
		/// sessionId của hero
		/// </summary>
		public static int sessionId;

		/// <summary>
		/// Key dùng để encode data
		/// </summary>
		public static byte[] sessionKey;

		/// <summary>
		/// Chứa các thông tin đăng nhập. nếu null thì chưa đăng nhập
		/// </summary>
		public static User user;

		public static UserStat userStat;

		/// <summary>
		/// Trở tới nơi lưu máy chủ game
		/// </summary>
		public static TID gameTID;

		/// <summary>
		/// lưu thông tin về sô lượng quân lệnh, ...
		/// </summary>
		public static Balance balance;

		public static string[] links;

		public static string[] versions;

		public static int maxEnergy = 50;

		public static int maxQuanLenh = 10;
		/// <summary>
		/// kiểu người dùng
		/// </summary>
		public static bool Vip = true;
		public const int curVersion = 212;

		public static int music = 1;

		public static Table currentTable;

		/// <summary>
		/// lưu token khi đăng nhập
		/// </summary>
		public static string SGNAccessToken = string.Empty;
		public static string SGNUserId = string.Empty;
		public static string SGNUsername = string.Empty;
		public static bool initApp360 = false;
		public static int percentLevel = 0;
		public static bool isGuest = true;
		public static string ClientInfo = "Editor";
		public static string ChanelId = string.Empty;
		public static string RefCode = string.Empty;
		public static int isGetNotification = 1;
		public static string megaUserId = string.Empty;
		public static string app360ScopeId = string.Empty;
		public static int connectCount = 0;
		public static Texture2D avatar = null;
		public static string hotline = string.Empty;
		public static int ccu = 0;
		public static List<string> listPaymentType = new List<string>();
		/// <summary>
		/// PlayerPrefs keys used by the quick-config save and load methods; renaming one orphans
		/// values already saved under the old key.
		/// </summary>
		public static string QUICK_CONFIG = "QUICK_CONFIG";
		public static string SOUND = "SOUND";
		public static string VIBRATE = "VIBRATE";
		public static string BRIGHTNESS = "BRIGHTNESS";
		/// <summary>
		/// Preset index used by loadQuickConfig: 3, 2 and 1 are fixed sound, vibration and
		/// brightness presets, and 0 means custom values read from PlayerPrefs.
		/// </summary>
		public static int currentMode = 2;
		public static float sound = 0.75f;
		public static float brightness = 0.75f;
		public static bool isVibrate = true;
		public static Dictionary<int, string> itemDict = new Dictionary<int, string> { { 1, "Mega" }, { 2, "Chip" } };
		public static string defaultAvatar = string.Empty;
		public static string preLoginName = string.Empty;
		public static string preLoginPass = string.Empty;

		/// <summary>
		/// Stores in versionDay the whole number of days from a fixed base date to the current
		/// local time, so the value grows by one each day.
		/// </summary>
		public static void SetVersionDay ()
		{
				TimeSpan ts = DateTime.Now.Subtract (new DateTime (2015, 1, 1, 0, 0, 0, DateTimeKind.Utc));
				versionDay = ts.Days;
		}

		public static bool isBingoPopupOpen = false;

		public static int shopType = 1;

		public static int gotoShopType = Config.GOTOSHOP_NORMAL;
		public const int	GOTOSHOP_NORMAL = 0;
		public const int	GOTOSHOP_PRESONAL = 1;
		public static bool isReceiveDailyGold = false;
		public static int versionDay = 0;
		public static bool isQuaySo = false;
		public static long lastAddGold = 0;
		public static int lastAddGem = 0;
		public static string eventReceiveBatChu = string.Empty;
		public static bool showIAP = false;
		public static string mcc = string.Empty;
		public static string mnc = string.Empty;
		public static string favoriteGame = string.Empty;
		public static int pingCount = 0;
		public static bool loadConfigAvatarSuccess = false;
		public static List<EventRank> listEventRanks = new List<EventRank> ();
		public static bool isSendGCM = false;
		/// <summary>
		/// Whitelist for checkInput: lowercase Latin letters, underscore and digits only, so
		/// uppercase, spaces and accented letters are rejected.
		/// </summary>
		private const string validInput = "abcdefghijklmnopqrstuvwxyz_0123456789";
		private const string validNumberInput = "0123456789";
		public static int PAYMENT_TYPE = 2;
		public static bool showNotification = true;
		public static List<ConfigInfo> listConfigInfos = new List<ConfigInfo> ();
		public const string TAT_THONG_BAO = "TAT_THONG_BAO";
		public const string TUTORIAL = "tutorial";

		
		#region Internet Info
		/// <summary>
		/// Connection kinds held in internetConnection; the class starts by assuming Wi-Fi until
		/// something else sets the field.
		/// </summary>
		public static int INTERNET_NOTCONNECT = 0;
		public static int INTERNET_WIFI = 1;
		public static int INTERNET_3G = 2;

		public static int internetConnection = Config.INTERNET_WIFI;
		#endregion

		public static string linkUpdateUrl = string.Empty;
		
		#region Save and Load Quick Config
		/// <summary>
		/// Writes only the preset index and saves at once; sound, vibration and brightness values
		/// are left as they were in PlayerPrefs.
		/// </summary>
		public static void saveCurrentMode ()
		{
				PlayerPrefs.SetInt (QUICK_CONFIG, Config.currentMode);
				PlayerPrefs.Save ();
		}

		/// <summary>
		/// Returns 0, the custom preset, when no preset has ever been saved.
		/// </summary>
		public static int loadCurrentMode ()
		{
				if (!PlayerPrefs.HasKey (Config.QUICK_CONFIG))
						return 0;
				else
						return PlayerPrefs.GetInt (Config.QUICK_CONFIG);
		}

		/// <summary>
		/// Writes the preset index and all three current values together, so a later
		/// loadQuickConfig can restore custom settings and detect brightness changes.
		/// </summary>
		public static void saveQuickcConfig () {
				PlayerPrefs.SetInt (QUICK_CONFIG, Config.currentMode);
				PlayerPrefs.SetFloat (SOUND, Config.sound);
				PlayerPrefs.SetInt (VIBRATE, Config.isVibrate ? 1 : 0);
				PlayerPrefs.SetFloat (BRIGHTNESS, Config.brightness);
				PlayerPrefs.Save ();
		}

		public static void loadQuickConfig () {
				// The device brightness is read first because both branches below compare or fall
				// back to it.
				float curBrightness = PluginAPI.Instance.getBrightness();
				// First run: use the custom preset with vibration on and full sound stored in
				// PlayerPrefs, so case 0 below has values to read.
				if (!PlayerPrefs.HasKey (Config.QUICK_CONFIG)) {
						currentMode = 0;
						PlayerPrefs.SetInt (VIBRATE, 1);
						PlayerPrefs.SetFloat (SOUND, 1.0f);
						PlayerPrefs.Save ();
				}
				else {
						currentMode = PlayerPrefs.GetInt (Config.QUICK_CONFIG);
						// If the saved brightness differs from the current device brightness by
						// more than 0.01, the brightness was changed since the last save, so the
						// fixed preset is dropped for the custom one.
						if (Mathf.Abs( PlayerPrefs.GetFloat(Config.BRIGHTNESS) - curBrightness) > 0.01f)
							currentMode = 0;
				}

				// Each fixed preset drives the device brightness and the SoundManager volume, then
				// mirrors the values into the static fields so saveQuickcConfig writes what was
				// applied.
				switch (currentMode) {
						// Preset 3: dim screen at 0.25, muted and no vibration.
						case 3:
						PluginAPI.Instance.setBrightness(0.25f);
						SoundManager.Instance.setVolume(0.0f);
						sound = 0.0f;
						isVibrate = false;
						brightness = 0.25f;
						break;
						// Preset 2, the field default: brightness and volume at 0.75 with
						// vibration.
						case 2:
						PluginAPI.Instance.setBrightness(0.75f);
						SoundManager.Instance.setVolume(0.75f);
						sound = 0.75f;
						isVibrate = true;
						brightness = 0.75f;
						break;
						// Preset 1: brightness 0 and muted, but vibration stays on.
						case 1:
						PluginAPI.Instance.setBrightness(0f);
						SoundManager.Instance.setVolume(0.0f);
						sound = 0.0f;
						isVibrate = true;
						brightness = 0f;
						break;
					// Custom preset: volume and vibration come from PlayerPrefs, while brightness
					// always ends up as the current device value.
					case 0:
					{
						sound = PlayerPrefs.GetFloat(Config.SOUND);
						SoundManager.Instance.setVolume(sound);

						isVibrate = PlayerPrefs.GetInt (Config.VIBRATE) == 1;

						brightness = (PlayerPrefs.GetFloat (Config.BRIGHTNESS) == curBrightness) ? curBrightness : curBrightness;

						PluginAPI.Instance.setBrightness (brightness);
						break;
					}
			}
			// Saving here stores the brightness just applied, so the next launch compares against
			// it and keeps the preset unless the brightness is changed again.
			saveQuickcConfig();
		}
		#endregion

		/// <summary>
		/// Counts plays per game in PlayerPrefs, using the game name itself as the key: the first
		/// call stores 1 and each later call adds 1.
		/// </summary>
		public static void LuuHayChoi (string gameName)
		{
				if (!PlayerPrefs.HasKey (gameName))
						PlayerPrefs.SetInt (gameName, 1);
				else {
						int i = PlayerPrefs.GetInt (gameName) + 1;
						PlayerPrefs.SetInt (gameName, i);
				}
		}

		/// <summary>
		/// Splits a number of seconds into hours, minutes and seconds, each zero-padded to two
		/// digits; for example 3725 gives "01:02:05", or "02:05" when getTimeHour is false, because
		/// minutes are taken modulo the hour.
		/// </summary>
		public static string getTime (float time, bool getTimeHour)
		{
				int hour = (int)(time / 3600);
				int minute = (int)((time % 3600) / 60);
				int second = (int)((time % 3600) % 60);
				string txTime = string.Empty;
				// Hours are not wrapped at 24, so 90000 seconds gives "25:00:00".
				if (getTimeHour) {
						if (hour < 10)
								txTime = "0";
						txTime += hour + ":";
				}
				if (minute < 10)
						txTime += "0";
				txTime += minute + ":";
				if (second < 10)
						txTime += "0";
				txTime += second;
				return txTime;
		}

		/// <summary>
		/// Takes a duration in milliseconds; for example 5,400,000 gives 5400 seconds, hours 1 and
		/// minutes 30, shown as "1h30'".
		/// </summary>
		public static string FormatTimePlay (long timePlay)
		{
				long seconds = timePlay / 1000;
				int hours = (int)(((seconds / 60) / 60) );
				int minutes = (int)(((seconds % 3600)/ 60));
				string strTime = string.Empty;
				// Under one hour only the minutes are shown, as "45'", and under one minute the
				// result is "0h"; leftover seconds are always dropped.
				if (hours == 0) {
						if (minutes > 0)
								strTime = string.Empty + minutes + "'";
						else
								strTime = "0h";
				} else {
						strTime = hours + "h" + string.Format ("{0:00}", minutes) + "'";
				}
				return strTime;
		}

		/// <summary>
		/// Treats the value as seconds since the Unix epoch in UTC and returns it in the device's
		/// local time zone.
		/// </summary>
		public static DateTime UnixTimeStampToDateTime (double unixTimeStamp)
		{
				System.DateTime dtDateTime = new DateTime (1970, 1, 1, 0, 0, 0, 0, System.DateTimeKind.Utc);
				dtDateTime = dtDateTime.AddSeconds (unixTimeStamp).ToLocalTime ();
				return dtDateTime;		
		}
		
		/// <summary>
		/// Same conversion for whole seconds, so int arguments don't need a cast.
		/// </summary>
		public static DateTime UnixTimeStampToDateTime (int unixTimeStamp)
		{
				System.DateTime dtDateTime = new DateTime (1970, 1, 1, 0, 0, 0, 0, System.DateTimeKind.Utc);
				dtDateTime = dtDateTime.AddSeconds (unixTimeStamp).ToLocalTime ();
				return dtDateTime;		
		}

		/// <summary>
		/// Full reset that drops the logged-in state: session id, user, stats, balance, links,
		/// versions and table are cleared and counters return to their starting values.
		/// </summary>
		public static void ResetConfig ()
		{
				string sessionIdPath = ConfigSQL.path + "/lastHeroSessionId.bytes";
				sessionId = 0;
				if (ConfigPlatform.Exists (sessionIdPath)) {
				}
				user = null;
				userStat = null;
				balance = null;
				maxEnergy = 50;
				Vip = true;
				sound = 1f;
				links = null;
				versions = null;
				percentLevel = 0;
				connectCount = 0;
				// Needs LockScene.Instance and App360Plugin.Instance to exist when it is called.
				LockScene.Instance.timeWait = 5f;
				currentTable = null;
				lastAddGold = 0;
				lastAddGem = 0;
				App360Plugin.Instance.lockApplicationPause = false;
				showIAP = false;
				pingCount = 0;
		}

		/// <summary>
		/// Lighter reset that keeps user, balance, session and links, and clears only table,
		/// connection counters, gold and gem deltas and user stats.
		/// </summary>
		public static void ResetConfigMini() {
				connectCount = 0;
				currentTable = null;
				lastAddGold = 0;
				lastAddGem = 0;
				App360Plugin.Instance.lockApplicationPause = false;
				showIAP = false;
				userStat = null;
				pingCount = 0;
		}

		/// <summary>
		/// Maps gold to a rank title by powers of ten with upper bounds inclusive: up to 100,000 is
		/// the lowest title, then up to 1,000,000, 10,000,000 and 100,000,000, and anything above
		/// is the top title.
		/// </summary>
		public static string	GetRankText(long gold) {
				if( gold <= 100000 )
						return "Tập sự";
				else if( gold > 100000 && gold <= 1000000 )
						return "Tá điền";
				else if( gold > 1000000 && gold <= 10000000 )
						return "Địa chủ";
				else if( gold > 10000000 && gold <= 100000000 )
						return "Triệu phú";
				else if( gold > 100000000 )
						return "Tỷ phú";
				return "Tập sự";
		}

	/// <summary>
	/// Measures a string's rendered width by adding each glyph's advance plus the mesh spacing,
	/// then scaling by the mesh's x scale.
	/// </summary>
	public static float GetWidthString(string text, tk2dTextMesh txtContent)
		{
		tk2dFontData data = txtContent.font;
		float num = 0f;
		int length = text.Length;
		// Only as many characters as the text mesh can show are measured, so text past maxChars
		// adds no width.
		if (length > txtContent.maxChars)
		{
			length = txtContent.maxChars;
		}
		for (int i = 0; i < length; i++)
		{
		char c = text[i];
		tk2dFontChar char2;
		// A character missing from the font, either not a dictionary key or past the end of the
		// array, is measured as the glyph at index 0, so that entry must exist.
		if (data.useDictionary)
		{
		if (!data.charDict.ContainsKey((int)c))
			{	c = '\0';	}
		char2 = data.charDict[(int)c];
		}
		else
		{
		if (c >= data.chars.Length)
			{	c = '\0';	}
		char2 = data.chars[(int)c];
		}
		num += char2.advance + txtContent.Spacing;
		}
		return num * txtContent.scale.x;
	}


		/// <summary>
		/// Puts a dot between every decimal digit of the version, so 212 becomes "2.1.2".
		/// </summary>
		public static string convertVersionString (int version)
		{
				string ver = string.Empty + version; // 212
				string s = string.Empty;
				for (int i = 0; i < ver.Length; i++) {
						s = s + ver [i] + ".";
				}
				// Drops the dot added after the last digit; an int always prints at least one
				// digit, so the string is never empty here.
				s = s.Substring (0, s.Length - 1);
				return s;
		}

		/// <summary>
		/// Shortens an amount to one unit with at most one truncated decimal after a comma:
		/// 1,234,567 becomes "1" then remainder 234,567 / 100,000 = 2, giving "1,2M"; 5000 gives
		/// "5K".
		/// </summary>
		public static string ConvertAmountToShortText (int amount)
		{
				if (amount == 0)
						return "0";
				string s = string.Empty;
				int i = amount;
				if (i < 0) {
						i = -i;
						s = "-";
				}
				// When the remainder is non-zero but below one tenth of the unit, the decimal
				// printed is 0, so 1050 gives "1,0K" while 1000 gives "1K".
				if (i > 999999999) {
						s = s + i / 1000000000;
						i = i % 1000000000;
						if (i > 0)
								return s = s + "," + i / 100000000 + "B";
						return s = s + "B";
				} else if (i > 999999) {
						s = s + i / 1000000;
						i = i % 1000000;
						if (i > 0)
								return s = s + "," + i / 100000 + "M";
						return s = s + "M";
				} else if (i > 999) {
						s = s + i / 1000;
						i = i % 1000;
						if (i > 0)
								return s = s + "," + i / 100 + "K";
						return s = s + "K";
				}
				// Values from 1 to 999 print unchanged; zero was already returned at the top, so a
				// lone minus sign can't be produced here.
				if (i > 0)
						s = s + string.Empty + i;
				return s;
		}

		/// <summary>
		/// Same shortening as the int overload, done in long arithmetic so amounts past the int
		/// range still print with a B suffix.
		/// </summary>
		public static string ConvertAmountToShortText (long amount)
		{
				if (amount == 0)
						return "0";
				string s = string.Empty;
				long i = amount;
				if (i < 0) {
						i = -i;
						s = "-";
				}
				if (i > 999999999) {
						s = s + i / 1000000000;
						i = i % 1000000000;
						if (i > 0)
								return s = s + "," + i / 100000000 + "B";
						return s = s + "B";
				} else if (i > 999999) {
						s = s + i / 1000000;
						i = i % 1000000;
						if (i > 0)
								return s = s + "," + i / 100000 + "M";
						return s = s + "M";
				} else if (i > 999) {
						s = s + i / 1000;
						i = i % 1000;
						if (i > 0)
								return s = s + "," + i / 100 + "K";
						return s = s + "K";
				}
				if (i > 0)
						s = s + string.Empty + i;
				return s;
		}

		/// <summary>
		/// Left-pads a digit string with zeros to the given length; a longer string is returned
		/// unchanged.
		/// </summary>
		private static string fixStringNumberLength (string number, int length)
		{
				string s = number;
				for (; s.Length < length; s = "0" + s) {
				}
				return s;
		}

		/// <summary>
		/// Groups digits in threes with dots, falling back to the short K/M/B form when the
		/// magnitude exceeds 999,999,999.
		/// </summary>
		public static string ConvertAmoutToTextWithSeparator (int amount)
		{
				if (System.Math.Abs (amount) > 999999999)
						return ConvertAmountToShortText (amount);
				if (amount == 0)
						return "0";
				string s = string.Empty;
				string s1 = string.Empty;
				long i = amount;
				if (i < 0) {
						i = -i;
						s = "-";
				}
				// Builds groups from the lowest digits upward, each padded to three digits:
				// 1,234,567 gives "567", then "234.567", then "001.234.567".
				s1 = fixStringNumberLength (i % 1000 + string.Empty, 3);
				i = i / 1000;
				for (; i > 0; i = i / 1000) {
						s1 = fixStringNumberLength (i % 1000 + string.Empty, 3) + "." + s1;
				}
				// Strips the leading zeros left by padding the top group, so "001.234.567" becomes
				// "1.234.567" and "042" becomes "42"; zero was returned earlier because stripping
				// would empty the string.
				for (; s1 [0] == '0'; s1 = s1.Substring (1, s1.Length - 1)) {
				}
				return s + s1;
		}

		/// <summary>
		/// Same dot grouping in long arithmetic, but any magnitude above 9,999,999 already switches
		/// to the short K/M/B form.
		/// </summary>
		public static string ConvertAmoutToTextWithSeparator (long amount)
		{
				if (System.Math.Abs (amount) > 9999999)
						return ConvertAmountToShortText (amount);
				if (amount == 0)
						return "0";
				string s = string.Empty;
				string s1 = string.Empty;
				long i = amount;
				if (i < 0) {
						i = -i;
						s = "-";
				}
				s1 = fixStringNumberLength (i % 1000 + string.Empty, 3);
				i = i / 1000;
				for (; i > 0; i = i / 1000) {
						s1 = fixStringNumberLength (i % 1000 + string.Empty, 3) + "." + s1;
				}
				for (; s1 [0] == '0'; s1 = s1.Substring (1, s1.Length - 1)) {
				}
				return s + s1;
		}

		/// <summary>
		/// Maps a game code to an index from 1 to 5; unknown codes get 1, the same as "tlmn".
		/// </summary>
		public static int getIndexFavoriteGame (string nameGame)
		{
				int index = 1;
				if (nameGame.Equals ("tlmn")) {
						index = 1;
				} else if (nameGame.Equals ("tldl")) {
						index = 2;
				} else if (nameGame.Equals ("tlmb")) {
						index = 3;
				} else if (nameGame.Equals ("xam")) {
						index = 4;
				} else if (nameGame.Equals ("binh")) {
						index = 5;
				}
				return index;
		}

		/// <summary>
		/// Formats seconds as hh:mm:ss with two-digit fields and no wrap at 24 hours; the seconds
		/// are what remains after hours and minutes, so 3725 gives "01:02:05".
		/// </summary>
		public static string formatTime (int time)
		{
				string timeText = string.Empty;
				int hour = time / 3600;
				int min = (time % 3600) / 60;
				int sec = time - 3600 * hour - 60 * min;
				timeText = string.Format ("{0:00}", hour) + ":" + string.Format ("{0:00}", min) + ":" + string.Format ("{0:00}", sec);
				return timeText;
		}

		/// <summary>
		/// Long version of formatTime for durations past the int range, with the same hh:mm:ss
		/// layout.
		/// </summary>
		public static string formatTimeLong (long time)
		{
				string timeText = string.Empty;
				long hour = time / 3600;
				long min = (time % 3600) / 60;
				long sec = time - 3600 * hour - 60 * min;
				timeText = string.Format ("{0:00}", hour) + ":" + string.Format ("{0:00}", min) + ":" + string.Format ("{0:00}", sec);
				return timeText;
		}

		/// <summary>
		/// Returns false at the first character not in validInput; an empty string passes.
		/// </summary>
		public static bool checkInput (string inputString)
		{
				for (int i = 0; i < inputString.Length; i++) {
						if (validInput.Contains (string.Empty + inputString [i])) {
						} else
								return false;
				}

				return true;
		}

		/// <summary>
		/// Accepts only ASCII digits 0 to 9, so signs, separators and spaces fail; an empty string
		/// passes.
		/// </summary>
		public static bool checkNumberInput (string inputString)
		{
				for (int i = 0; i < inputString.Length; i++) {
						if (validNumberInput.Contains (string.Empty + inputString [i])) {
						} else
								return false;
				}
				
				return true;
		}

		/// <summary>
		/// Returns false all day when TAT_THONG_BAO holds today's date string, as produced by
		/// DateTime.Today.ToString(); any other stored date is deleted, so the notification shows
		/// again.
		/// </summary>
		public static bool isShowThongBao ()
		{
				bool isShow = true;
				if (showNotification) {
						if (PlayerPrefs.HasKey (TAT_THONG_BAO)) {
								string dateTat = PlayerPrefs.GetString (TAT_THONG_BAO);
								// The comparison is an exact string match, so the stored value
								// must be written with the same DateTime.Today.ToString() format
								// and culture.
								isShow = !dateTat.Equals (DateTime.Today.ToString ());
						}
						if (isShow) {
								PlayerPrefs.DeleteKey (TAT_THONG_BAO);
								PlayerPrefs.Save ();
						}
				} else {
								isShow = false;
				}
			return isShow;	
		}
		
		/// <summary>
		/// Wipes everything the client stores: every directory and file under ConfigSQL.path,
		/// Unity's asset bundle cache and all PlayerPrefs, including quick config, tutorial and
		/// play counts.
		/// </summary>
		public static void DeleteAll ()
		{
			string[] getDirectories = ConfigPlatform.GetDirectories(ConfigSQL.path);
			foreach (string dir in getDirectories)
			{
				ConfigPlatform.DirectoryDelete(dir);
			}
			string[] getFiles = ConfigPlatform.GetFiles(ConfigSQL.path);
			foreach (string file in getFiles)
			{
				if (ConfigPlatform.Exists(file))
				{
					ConfigPlatform.FileDelete(file);
				}
				
			}
			
			// Clears cached asset bundles, so they are downloaded again the next time they are
			// needed.
			Caching.CleanCache ();

			PlayerPrefs.DeleteAll ();
		}

		/// <summary>
		/// xóa tất cả các file config trong bọ nhớ
		/// </summary>
		public static void DeleteDataConfig()
		{
			// Removes every subdirectory under ConfigSQL.path and every file except those whose
			// path contains the three version and link file names; PlayerPrefs and the bundle
			// cache are kept.
			string[] getDirectories = ConfigPlatform.GetDirectories(ConfigSQL.path);
			foreach(string dir in getDirectories)
			{
				ConfigPlatform.DirectoryDelete(dir);
			}
			
			string[] getFiles = ConfigPlatform.GetFiles(ConfigSQL.path);
			foreach (string file in getFiles) {
				// Contains is case-sensitive and matches anywhere in the path, so any file whose
				// path includes one of these names is also kept.
				if (ConfigPlatform.Exists (file) && !file.Contains ("bundleVersion.bytes") && !file.Contains ("version.bytes") && !file.Contains ("link.bytes")) {
							ConfigPlatform.FileDelete (file);
				}
					
			}
		}

		/// <summary>
		/// Clears only Unity's asset bundle cache and leaves files and PlayerPrefs as they are.
		/// </summary>
		public static void DeleteBundle ()
		{
				Caching.CleanCache ();
		}
		
		#region NetWork
		/// <summary>
		/// Coroutine that downloads each URL one after another into the notifications image folder
		/// under ConfigSQL.path, then starts login on the splash screen.
		/// </summary>
		public static IEnumerator DownloadImageEvent(string[] listURL) {
			string path = ConfigSQL.path + "/" + Notifications.IMAGE_FOLDER + "/";
			bool folderExists = ConfigPlatform.DirectoryExists (path);
			if (!folderExists) {
				ConfigPlatform.CreateDirectory (path);
			}
			// Each request is awaited before the next begins, so the downloads run strictly in
			// order.
			for ( int i = 0; i < listURL.Length; i++ ) {
					WWW www = new WWW( listURL[i] );
					yield return www;
					
					// The file name is everything after the last '/': "a/b.png" has length 7 and
					// last slash at 1, giving 5 characters, "b.png"; a URL with no slash keeps its
					// whole text.
					int lengthName = listURL[i].Length - 1 - listURL[i].LastIndexOf ('/');
					string namefile = listURL[i].Substring( listURL[i].LastIndexOf('/') + 1 , lengthName); //realName

					string filePath = path + namefile;

					Debug.Log("Download ImageEvent, url = " + listURL[i] + "\nSave file : " + filePath);
					if (www.error == null)
						ConfigPlatform.WriteAllBytes ( filePath, www.bytes );
			}

			// Login starts only after the loop ends, so a slow download delays it.
			MSplash.instance.StartLogin ();
		}

		/// <summary>
		/// Coroutine that shows a built-in default avatar at once, then swaps in either a numbered
		/// resource avatar or a downloaded texture, and finally crops the result to a centered
		/// square.
		/// </summary>
		public static IEnumerator LoadAvatarURL (	Renderer avatar, string URL	) {
				Texture2D texture = Resources.Load ("DefaultAvatar/1", typeof(Texture2D)) as Texture2D;
				// Each assignment uses a fresh copy of the material, so the texture, scale and
				// offset changes stay on this renderer.
				avatar.material = new Material (avatar.material);
				avatar.material.mainTexture = texture;
				avatar.material.mainTextureScale = new Vector2 (1.0f, 1.0f);
				avatar.material.mainTextureOffset = new Vector2 (0.0f, 0.0f);

				// An empty URL keeps the default avatar and also skips the rotation below.
				if( !URL.Equals(string.Empty) ) {
						// URLs with this marker name a built-in avatar: the text after the
						// seven-character prefix must be an integer, since int.Parse throws
						// otherwise, and selects DefaultAvatar/<n>.
						if( URL.Contains("tttp://") ) {
								string indexAvatar = URL.Substring(7, URL.Length-7);
								Debug.Log ("indexAvatar:" + indexAvatar);
								int iAvatar = int.Parse( indexAvatar );
								texture = Resources.Load ("DefaultAvatar/"+iAvatar, typeof(Texture2D)) as Texture2D;
								avatar.material = new Material (avatar.material);
								avatar.material.mainTexture = texture;
						}
						else {
								WWW www = new WWW( URL );
								yield return www;
								if( www.error == null ) {
										Debug.Log ("URL:" + URL);
										texture = www.textureNonReadable;
										avatar.material = new Material(avatar.material);
										avatar.material.mainTexture = texture;
								}
						}

						// The quad is turned to 90, 180, 0, which the swapped width and height in
						// the scale below are paired with.
						avatar.gameObject.transform.rotation = Quaternion.Euler (new Vector3 (90f, 180f, 0f));
				}

				// The longer side sets max, and the shorter side is scaled down and centered: a
				// 200 by 100 texture gives scale (0.5, 1) and offset (0.25, 0).
				float max;
				if (texture.width > texture.height)
						max = texture.width;
				else
						max = texture.height;
				// The variable texture is still the default one when the download failed, so the
				// default avatar's size is used then.
				avatar.material.mainTextureScale = new Vector2 (texture.height / max, texture.width / max);
				avatar.material.mainTextureOffset = new Vector2 ((max - texture.height) / (2.0f * max), (max - texture.width) / (2.0f * max));
		}

		/// <summary>
		/// Like the two-argument overload, but for the local player it first reuses the cached
		/// avatar texture and stores any newly loaded texture in it.
		/// </summary>
		public static IEnumerator LoadAvatarURL (	Renderer avatar, string URL ,bool itsMe ) {
				Texture2D texture = Resources.Load ("DefaultAvatar/1", typeof(Texture2D)) as Texture2D;
				avatar.material = new Material (avatar.material);
				avatar.material.mainTexture = texture;
				avatar.material.mainTextureScale = new Vector2 (1.0f, 1.0f);
				avatar.material.mainTextureOffset = new Vector2 (0.0f, 0.0f);

				// For the local player a cached avatar wins over the URL, so the URL is only used
				// on the first load after the cache is cleared.
				if( itsMe ) {
						if( Config.avatar != null ) {
								avatar.material = new Material (avatar.material);
								avatar.material.mainTexture = Config.avatar;
						}
						else if( !URL.Equals(string.Empty) ) {
								if( URL.Contains("tttp://") ) {
										string indexAvatar = URL.Substring(7, URL.Length-7);
										int iAvatar = int.Parse( indexAvatar );
										texture = Resources.Load ("DefaultAvatar/"+iAvatar, typeof(Texture2D)) as Texture2D;
										avatar.material = new Material (avatar.material);
										avatar.material.mainTexture = texture;
										Config.avatar = texture;
								}
								else {
										WWW www = new WWW( URL );
										yield return www;
										if( www.error == null ) {
												texture = www.textureNonReadable;
												avatar.material = new Material(avatar.material);
												avatar.material.mainTexture = texture;
												Config.avatar = texture;
										}
								}
						}

						avatar.gameObject.transform.rotation = Quaternion.Euler (new Vector3 (90f, 180f, 0f));
				}
				else {
						// For other players the URL is not checked for empty, and a non-marker URL
						// is always requested.
						if( URL.Contains("tttp://") ) {
								string indexAvatar = URL.Substring(7, URL.Length-7);
								int iAvatar = int.Parse( indexAvatar );
								texture = Resources.Load ("DefaultAvatar/"+iAvatar, typeof(Texture2D)) as Texture2D;
								avatar.material = new Material (avatar.material);
								avatar.material.mainTexture = texture;
						}
						else {
								WWW www = new WWW( URL );
								yield return www;
								if( www.error == null ) {
										texture = www.textureNonReadable;
										avatar.material = new Material(avatar.material);
										avatar.material.mainTexture = texture;
								}
						}

						avatar.gameObject.transform.rotation = Quaternion.Euler (new Vector3 (90f, 180f, 0f));
				}

				// Sizing reads the material's texture rather than the local variable, so a cached
				// avatar is measured by its own size.
				Texture mainTexture = avatar.material.mainTexture;
				float max;
				if (mainTexture.width > mainTexture.height)
						max = mainTexture.width;
				else
						max = mainTexture.height;
				avatar.material.mainTextureScale = new Vector2 (mainTexture.height / max, mainTexture.width / max);
				avatar.material.mainTextureOffset = new Vector2 ((max - mainTexture.height) / (2.0f * max), (max - mainTexture.width) / (2.0f * max));
		}

		/// <summary>
		/// Coroutine that fills the avatar cache from a URL, using the same marker rule for
		/// built-in avatars as LoadAvatarURL.
		/// </summary>
		public static IEnumerator LoadConfigAvatarURL( string URL ) {
				if( URL.Equals(string.Empty) ) {
						// Do Nothing
				}
				else {
						if( URL.Contains("tttp://") ) {
								string indexAvatar = URL.Substring(7, URL.Length-7);
								int iAvatar = int.Parse( indexAvatar );
								avatar = Resources.Load ("DefaultAvatar/"+iAvatar, typeof(Texture2D)) as Texture2D;
						}
						else {
								WWW www = new WWW( URL );
								yield return www;
								if( www.error == null ) {
										avatar = www.textureNonReadable;
								}
						}
				}
				// The flag is set even when the URL was empty or the download failed, so it means
				// the attempt has finished, not that avatar holds a texture.
				loadConfigAvatarSuccess = true;
				yield return null;
		}

		/// <summary>
		/// Puts the cached avatar on a renderer with the same rotation and square crop as
		/// LoadAvatarURL; avatar must already be set, because its width and height are read.
		/// </summary>
		public static void ApplyConfigAvatar( Renderer ava ) {
				ava.material = new Material (ava.material);
				ava.material.mainTexture = avatar;
				ava.gameObject.transform.rotation = Quaternion.Euler (new Vector3 (90f, 180f, 0f));
				Texture texture = ava.material.mainTexture;
				float max;
				if (texture.width > texture.height)
						max = texture.width;
				else
						max = texture.height;
				ava.material.mainTextureScale = new Vector2 (texture.height / max, texture.width / max);
				ava.material.mainTextureOffset = new Vector2 ((max - texture.height) / (2.0f * max), (max - texture.width) / (2.0f * max));

		}
		#endregion

		/// <summary>
		/// Up to 200,000,000 the full amount is grouped by vi-VN rules; larger amounts are shown in
		/// millions or billions with two decimals, using the fr-FR comma as decimal separator.
		/// </summary>
		public static string FormatGold (long gold)
		{
				String formatGold = String.Empty;
				if (gold <= 200000000) {
						formatGold = gold.ToString ("N0", new CultureInfo ("vi-VN"));
				} else if (gold <= 1000000000) {
						int number = (int)(gold / 10000);
						double customNumber = number / 100.0;
						double roundNumber = Math.Round (customNumber, 2, MidpointRounding.AwayFromZero);
						Debug.Log ("FormatGold" + roundNumber);
						formatGold = roundNumber.ToString ("F", new CultureInfo ("fr-FR")) + " M";
				} else {
						int number = (int)(gold / 10000000);
						double customNumber = number / 100.0;
						formatGold =  Math.Round (customNumber, 2, MidpointRounding.AwayFromZero).ToString ("F", new CultureInfo ("fr-FR")) + " B";
				}
				return formatGold;
		}

		/// <summary>
		/// Float overload with the same bands and truncation as the long version; the float is cast
		/// to int after dividing, so only the digits a float keeps count.
		/// </summary>
		public static string FormatGold (float gold)
		{
				String formatGold = String.Empty;
				if (gold <= 200000000) {
						formatGold = gold.ToString ("N0", new CultureInfo ("vi-VN"));
				} else if (gold <= 1000000000) {
						int number = (int)(gold / 10000);
						double customNumber = number / 100.0;
						double roundNumber = Math.Round (customNumber, 2, MidpointRounding.AwayFromZero);
						Debug.Log ("FormatGold" + roundNumber);
						formatGold = roundNumber.ToString ("F", new CultureInfo ("fr-FR")) + " M";
				} else {
						int number = (int)(gold / 10000000);
						double customNumber = number / 100.0;
						formatGold =  Math.Round (customNumber, 2, MidpointRounding.AwayFromZero).ToString ("F", new CultureInfo ("fr-FR")) + " B";
				}
				return formatGold;
		}

		/// <summary>
		/// Int overload that rounds instead of truncating: 345,678,900 becomes 345.6789, rounded to
		/// "345,68 M"; since int tops out near 2.1 billion, the B band only covers 1,000,000,001
		/// and up.
		/// </summary>
		public static string FormatGold (int gold)
		{
				String formatGold = String.Empty;
				if (gold <= 200000000) {
						formatGold = gold.ToString ("N0", new CultureInfo ("vi-VN"));
				} else if (gold <= 1000000000) {
						// Math.Round without a midpoint mode rounds halves to even, unlike the
						// billions branch, which rounds them away from zero.
						double convert = gold/1000000.0;
						double result = Math.Round(convert, 2);
						formatGold = result.ToString ("F", new CultureInfo ("fr-FR")) + " M";
				} else {
						double convert = gold/1000000000.0;
						formatGold =  Math.Round (convert, 2, MidpointRounding.AwayFromZero).ToString ("F", new CultureInfo ("fr-FR")) + " B";
				}
				return formatGold;
		}
		/// <summary>
		/// Always prints the full amount grouped by vi-VN rules, with no M or B shortening.
		/// </summary>
		public static string FormatDailyGold (long gold)
		{
				String formatGold = String.Empty;
					formatGold = gold.ToString ("N0", new CultureInfo ("vi-VN"));
				return formatGold;
		}

		/// <summary>
		/// Sets the tutorial flag to 1 without calling PlayerPrefs.Save.
		/// </summary>
		public static void SetTutorial () {
				PlayerPrefs.SetInt (Config.TUTORIAL, 1);
		}

		/// <summary>
		/// Returns 0 until SetTutorial has run.
		/// </summary>
		public static int GetTutorial () {
				return PlayerPrefs.GetInt (Config.TUTORIAL, 0);
		}

		/// <summary>
		/// Shortens a team name longer than 15 characters by collapsing its first word to the first
		/// letter and a dot, repeating until it fits or no space is left: "Alpha Beta Gamma" has 16
		/// characters, "lpha " is replaced, giving "A.Beta Gamma".
		/// </summary>
		public static string ChangeFootballTeamName (string name)
		{
				if (name.Length <= 15)
						return name;
				if (!name.Contains (" "))
						return name;
				string text = string.Empty;
				char[] array = name.ToCharArray ();
				// Collection starts at index 1, so the first character is kept and the run goes up
				// to and including the first whitespace.
				for (int i = 1; i < array.Length; i++) {
						text += array [i].ToString ();
						if (char.IsWhiteSpace (array [i]))
								break;
				}
				// Replace acts on every occurrence of the run in the name, not only the first
				// word.
				name = name.Replace (text, ".");
				// Gọi hàm đệ quy cho đến khi trả ra kết quả
				return ChangeFootballTeamName (name);
		}

		/// <summary>
		/// ----1--------2----------3---------4---------5--------6---------7----------8
		/// 12321	7237	58185	54722	90205	39477	22579	10883	31739	26411
		///</summary>
		// Chuyển dữ liệu trả ra loại JSON
		public static KQXoSo GetKQXoSo (string jsonKQXoSo)
		{
				// Reads the arrays under keys "1" to "8", joins each with " - " and passes them to
				// KQXoSo with the "8" array first, then "1" to "7" in order.
				JSONNode jsonNode = JSON.Parse (jsonKQXoSo);
				var jsonArr8 = jsonNode ["8"].AsArray;
				string rs8 = JsonArrayToString (jsonArr8);
				var jsonArr1 = jsonNode ["1"].AsArray;
				string rs1 = JsonArrayToString (jsonArr1);
				var jsonArr2 = jsonNode ["2"].AsArray;
				string rs2 = JsonArrayToString (jsonArr2);
				var jsonArr3 = jsonNode ["3"].AsArray;
				string rs3 = JsonArrayToString (jsonArr3);
				var jsonArr4 = jsonNode ["4"].AsArray;
				string rs4 = JsonArrayToString (jsonArr4);
				var jsonArr5 = jsonNode ["5"].AsArray;
				string rs5 = JsonArrayToString (jsonArr5);
				var jsonArr6 = jsonNode ["6"].AsArray;
				string rs6 = JsonArrayToString (jsonArr6);
				var jsonArr7 = jsonNode ["7"].AsArray;
				string rs7 = JsonArrayToString (jsonArr7);
				KQXoSo kqxs = new KQXoSo (rs8, rs1, rs2, rs3, rs4, rs5, rs6, rs7);
				return kqxs;
		}

		// Chuyển dữ liệu từ JSON sang String
		public static string JsonArrayToString (JSONArray arr)
		{
				// Joins the array's values as strings separated by " - ", so ["12","34"] gives "12
				// - 34".
				string result = string.Empty;
				for (int i=0; i<arr.Count; i++) {
						result += " - " + (string)arr [i];
				}
				// Removes the separator placed before the first value; an empty array leaves an
				// empty string, which is returned as it is.
				if (result.Length > 0)
					result = result.Remove (0, 3); 
				return result;
		}

		/// <summary>
		/// Writes the bytes only when no file exists at the path; an existing file is left
		/// unchanged and the method returns.
		/// </summary>
		public static void SaveImageToDisk (byte[] bytes, string url)
		{
				FileStream fr = null;
				
				// The file is created and closed first, then filled by WriteAllBytes.
				if (!ConfigPlatform.Exists (url)) {
						fr = ConfigPlatform.Create (url);
						if (fr != null)
							fr.Close ();
						ConfigPlatform.WriteAllBytes (url, bytes);
				} else {
						return;
				}
				
		}

		/// <summary>
		/// Expects a JSON array whose objects have id, name, time, value, money and type, and
		/// builds one XoSoBet per element in array order.
		/// </summary>
		public static List<XoSoBet> GetListXoSoBet (string jsonXoSoBet)
		{
				List<XoSoBet> listXSB = new List<XoSoBet> ();
				listXSB.Clear ();
				JSONNode jsonNode = JSON.Parse (jsonXoSoBet);
				var jsonArr = jsonNode.AsArray;
				for (int i = 0; i < jsonArr.Count; i++) {
						int id = jsonArr [i] ["id"].AsInt;
						string name = jsonArr [i] ["name"];
						// Time and money are read as doubles and then cast to long, so values
						// beyond the int range survive.
						long time = (long) jsonArr [i] ["time"].AsDouble;
						string value = jsonArr [i] ["value"];
						long money = (long) jsonArr [i] ["money"].AsDouble;
						int type = jsonArr [i] ["type"].AsInt;
						XoSoBet xsb = new XoSoBet (id, name, time, value, money, type);
						listXSB.Add (xsb);
				}
				return listXSB;
		}

		/// <summary>
		/// Shows the VIP icon when the vip level is positive or the title contains "vip", otherwise
		/// hides it; the sprite checks are separate ifs, so when several match, the last one wins.
		/// </summary>
		public static void SetVipIcon (User user, tk2dSprite iconVip)
		{
			if (user.vip > 0 || user.taiphuTitle.ToLower().Contains("vip")) {		
				iconVip.gameObject.SetActive (true);
				// The level number and the lowercased title are both checked, so either one can
				// choose the sprite.
				if (user.vip == 1 || user.taiphuTitle.ToLower().Equals("vip bạc"))
					iconVip.SetSprite ("vip bạc");
				if (user.vip == 2 || user.taiphuTitle.ToLower().Equals("vip vàng"))
					iconVip.SetSprite ("vip vàng");
				if (user.vip == 3 || user.taiphuTitle.ToLower().Equals("vip kim cương"))
					iconVip.SetSprite ("vip kim cương");
				} else {
					iconVip.gameObject.SetActive (false);
			}
		}

		/// <summary>
		/// Same rules as the two-argument overload, but also shows or hides the container object
		/// together with the icon.
		/// </summary>
		public static void SetVipIcon (User user, tk2dSprite iconVip, GameObject vipObj)
		{
				if (user.vip > 0 || user.taiphuTitle.ToLower().Contains("vip")) {
						vipObj.gameObject.SetActive (true);
						iconVip.gameObject.SetActive (true);
						if (user.vip == 1 || user.taiphuTitle.ToLower().Equals("vip bạc"))
								iconVip.SetSprite ("vip bạc");
						if (user.vip == 2 || user.taiphuTitle.ToLower().Equals("vip vàng"))
								iconVip.SetSprite ("vip vàng");
						if (user.vip == 3 || user.taiphuTitle.ToLower().Equals("vip kim cương"))
								iconVip.SetSprite ("vip kim cương");
				} else {
						vipObj.gameObject.SetActive (false);
						iconVip.gameObject.SetActive (false);
				}
		}
}
