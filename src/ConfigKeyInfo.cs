/*
 * Reads values from Config.listConfigInfos by key. GetConfigByKey returns the first matching value
 * or an empty string. Each getter builds its key, some with a domain suffix, and returns text, an
 * int or a bool.
 */
using System.Collections.Generic;

/// <summary>
/// Getters over the setup-config pairs (Config.listConfigInfos). Keys, with sample values:
/// iosLockVersion "0" ('#' list of locked client versions), per game domain listBetChip_/listBetMega_
/// "100#500#1000", maxChip_/maxMega_ "10", rangeChip_/rangeMega_ "2", onOffChip_/onOffMega_ "true",
/// bauCuaReq/xocDiaReq/baCayReq "5", agentPopup "1000", taiXiuActive "false", liengMaxCountTo "3",
/// registerPolicyUrl, hotLine, rankPacket "79", rankTitle, questFriendInfo, questFriendValue,
/// fbLoginBonus/megaLoginBonus/ggLoginBonus "1000", mamoi "true", fanPageUrl/voteUrl/shareUrl (the mission pages,
/// read by PluginAPI). A missing number reads as 0.
/// </summary>
public class ConfigKeyInfo {

	public static string GetConfigByKey (string key) {
		foreach (ConfigInfo info in Config.listConfigInfos) {
			// Key matching is exact and case-sensitive; with duplicate keys the first entry wins.
			if (info.k.Equals (key)) {
				return info.v;
			}
		}
		return string.Empty;
	}

	private static int GetInt (string key) {
		int value;
		// TryParse leaves 0 on failure, so text like "abc" or "3.5" also reads as 0.
		int.TryParse (GetConfigByKey (key), out value);
		return value;
	}

	public static List<int> getIOSLockVersion () {
		List<int> list = new List<int> ();
		// Pieces that don't parse are dropped: "3#x#7" gives [3, 7], and a missing key splits into
		// one empty piece, giving an empty list.
		foreach (string s in GetConfigByKey ("iosLockVersion").Split ('#')) {
			int version;
			if (int.TryParse (s, out version)) {
				list.Add (version);
			}
		}
		return list;
	}

	public static string getListBetChip (string domain) {
		// Builds the key from the domain, e.g. domain "x" reads listBetChip_x; the '#' list comes
		// back unsplit.
		return GetConfigByKey ("listBetChip_" + domain);
	}

	public static string getListBetMega (string domain) {
		return GetConfigByKey ("listBetMega_" + domain);
	}

	public static int getMaxChip (string domain) {
		return GetInt ("maxChip_" + domain);
	}

	public static int getMaxMega (string domain) {
		return GetInt ("maxMega_" + domain);
	}

	public static int getRangeChip (string domain) {
		return GetInt ("rangeChip_" + domain);
	}

	public static int getRangeMega (string domain) {
		return GetInt ("rangeMega_" + domain);
	}

	public static bool getOnOffChip (string domain) {
		// Only the exact text "true" counts as on; "True", "1" or a missing key read false.
		return GetConfigByKey ("onOffChip_" + domain).Equals ("true");
	}

	public static bool getOnOffMega (string domain) {
		return GetConfigByKey ("onOffMega_" + domain).Equals ("true");
	}

	public static int getBauCuaReq () {
		return GetInt ("bauCuaReq");
	}

	public static int getXocDiaReq () {
		return GetInt ("xocDiaReq");
	}

	public static int getBaCayReq () {
		return GetInt ("baCayReq");
	}

	public static int getAgentPopup () {
		return GetInt ("agentPopup");
	}

	public static bool checkTaiXiuActive () {
		// Uses the same exact "true" test as the on/off getters.
		return GetConfigByKey ("taiXiuActive").Equals ("true");
	}

	public static int getLiengMaxCountTo () {
		return GetInt ("liengMaxCountTo");
	}

	public static string getRegisterPolicyUrl () {
		return GetConfigByKey ("registerPolicyUrl");
	}

	public static string getHotLineInfo () {
		return GetConfigByKey ("hotLine");
	}

	public static int getRankPacket () {
		return GetInt ("rankPacket");
	}

	public static string getRankTitle () {
		return GetConfigByKey ("rankTitle");
	}

	public static string getQuestFriendInfo () {
		return GetConfigByKey ("questFriendInfo");
	}

	public static string getQuestFriendValue () {
		return GetConfigByKey ("questFriendValue");
	}

	public static int getFbLoginBonus () {
		return GetInt ("fbLoginBonus");
	}

	public static int getMegaLoginBonus () {
		return GetInt ("megaLoginBonus");
	}

	public static int getGGLoginBonus () {
		return GetInt ("ggLoginBonus");
	}
}
