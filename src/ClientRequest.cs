using System;
using System.IO;

using System.Collections.Generic;
using tofu.god.util;

using tofu.god.serialization;
using tofu.god.model;
using UnityEngine;
using TCP;
#if UNITY_WP8
using WP8Native;
#endif

public class ClientRequest
{
	public ClientRequest ()
	{

	}
	public static void Connect()
	{
		MemoryStream ms = new MemoryStream (); 
		BinaryWriter bw = new BinaryWriter((Stream) ms); 
		if (Config.user == null) {
			ClientConnection.writeMessage (10, ms.ToArray (), null, null);
		} else {
			ClientConnection.writeMessage (10, ms.ToArray (), Config.user.tid, null);
		}
		Debug.Log ("Config.sessionId " + Config.sessionId);
		Config.connectCount = 1;
	}

	public static void userLogin(string username, string password) {
		MemoryStream ms = new MemoryStream();
		BinaryWriter bw = new BinaryWriter((Stream)ms);
		SerializationUtil.WriteString (bw, username);
		SerializationUtil.WriteString (bw, password);
		Debug.Log ("name:" + username);
		if (Config.language == Language.English)
			SerializationUtil.WriteString (bw, "en");
		else if (Config.language == Language.Vietnamese)
			SerializationUtil.WriteString (bw, "vi");
		ClientConnection.writeMessage (30, ms.ToArray (), null, null);
	}

	public static void RequestBundleLink(string version) {
		MemoryStream ms = new MemoryStream (); 
		BinaryWriter bw = new BinaryWriter((Stream) ms); 
	
		if (Application.platform == RuntimePlatform.Android)
			SerializationUtil.WriteInt (bw, 1);
		else if (Application.platform == RuntimePlatform.IPhonePlayer)
			SerializationUtil.WriteInt (bw, 2);
		else
			SerializationUtil.WriteInt (bw, 0);
		SerializationUtil.WriteString (bw, version);
		ClientConnection.writeMessage (-100, ms.ToArray (), null, null);
	}

	public static void Ping2(int count)
	{
		MemoryStream ms = new MemoryStream (); 
		BinaryWriter bw = new BinaryWriter((Stream) ms); 
		
		ClientConnection.writeMessage (3, ms.ToArray (), null, null,count);
	}
	public static void GetVersion(int version)
	{
		MemoryStream ms = new MemoryStream (); 
		BinaryWriter bw = new BinaryWriter((Stream) ms); 
		SerializationUtil.WriteInt(bw, version);
		ClientConnection.writeMessage (-300, ms.ToArray (), null, null);
	}

	public static void changeLanguage(string language) {
		MemoryStream ms = new MemoryStream (); 
		BinaryWriter bw = new BinaryWriter((Stream) ms); 
		SerializationUtil.WriteString(bw, language);
		ClientConnection.writeMessage (-400, ms.ToArray (), null, null);
	}

	public static void GuestUesrLinkSuccess(string LANVANIAUserId) {
		MemoryStream ms = new MemoryStream (); 
		BinaryWriter bw = new BinaryWriter((Stream) ms); 
		ClientConnection.writeMessage (-500, ms.ToArray (), Config.user.tid, null);
	}

	public static void TableJoin(TableInfo table) {
		MemoryStream ms = new MemoryStream (); 
		BinaryWriter bw = new BinaryWriter((Stream) ms); 
		SerializationUtil.WriteInt(bw,table.id);
		ClientConnection.writeMessage (10803, ms.ToArray (), Config.user.tid, table.tid);
	}

	public static void TableReset() {
		MemoryStream ms = new MemoryStream (); 
		BinaryWriter bw = new BinaryWriter((Stream) ms); 
		ClientConnection.writeMessage (1004, ms.ToArray (), Config.user.tid, null);
	}

	public static void MatchXam()
	{
		MemoryStream ms = new MemoryStream (); 
		BinaryWriter bw = new BinaryWriter((Stream) ms); 
		ClientConnection.writeMessage (1029, ms.ToArray (), Config.user.tid, new TID(0, 3, Config.gameTID.domain));
	}

	public static void CancelXam()
	{
		MemoryStream ms = new MemoryStream (); 
		BinaryWriter bw = new BinaryWriter((Stream) ms); 
		ClientConnection.writeMessage (1031, ms.ToArray (), Config.user.tid, new TID(0, 3, Config.gameTID.domain));
	}

	public static void MatchStart(TID tableTID)
	{
		MemoryStream ms = new MemoryStream (); 
		BinaryWriter bw = new BinaryWriter((Stream) ms); 
		bw.Write(SerializationUtil.Serialize(tableTID));
		ClientConnection.writeMessage (1020, ms.ToArray (), Config.user.tid, new TID(0, 3, Config.gameTID.domain));
	}

	public static void MatchSkip()
	{
		MemoryStream ms = new MemoryStream (); 
		BinaryWriter bw = new BinaryWriter((Stream) ms); 
		ClientConnection.writeMessage (1024, ms.ToArray (), Config.user.tid, new TID(0, 3, Config.gameTID.domain));
	}
	
	public static void MatchCast(Card[] listCardCast)
	{
		MemoryStream ms = new MemoryStream (); 
		BinaryWriter bw = new BinaryWriter((Stream) ms); 
		bw.Write(SerializationUtil.SerializeArray(listCardCast));
		
		ClientConnection.writeMessage (1025, ms.ToArray (), Config.user.tid, new TID(0, 3, Config.gameTID.domain));
	}
	public static void TLMatchCast(Card cardcast)
	{
		MemoryStream ms = new MemoryStream (); 
		BinaryWriter bw = new BinaryWriter((Stream) ms); 
		bw.Write(SerializationUtil.Serialize(cardcast));
		ClientConnection.writeMessage (1025, ms.ToArray (), Config.user.tid, new TID(0, 3, Config.gameTID.domain));
	}
	public static void BinhMatchCast(BinhChi chi1, BinhChi chi2, BinhChi chi3, int type)
	{
		MemoryStream ms = new MemoryStream (); 
		BinaryWriter bw = new BinaryWriter((Stream) ms); 
		bw.Write(SerializationUtil.Serialize(chi1));
		bw.Write(SerializationUtil.Serialize(chi2));
		bw.Write(SerializationUtil.Serialize(chi3));
		SerializationUtil.WriteInt(bw, type);
		ClientConnection.writeMessage (1025, ms.ToArray (), Config.user.tid, new TID(0, 3, Config.gameTID.domain));
	}
	public static void LiengMatchCast(int typeBet)
	{
		MemoryStream ms = new MemoryStream (); 
		BinaryWriter bw = new BinaryWriter((Stream) ms); 
		SerializationUtil.WriteInt(bw,typeBet);
		ClientConnection.writeMessage (1025, ms.ToArray (), Config.user.tid, new TID(0, 3, Config.gameTID.domain));
	}
	public static void TableQuit()
	{
		MemoryStream ms = new MemoryStream (); 
		BinaryWriter bw = new BinaryWriter((Stream) ms); 
		
		ClientConnection.writeMessage (1012, ms.ToArray (), Config.user.tid, new TID(0, 3, Config.gameTID.domain));
	}

	public static void PlayNow(long bet, int currentMoney, int type, int size)
	{
		MemoryStream ms = new MemoryStream (); 
		BinaryWriter bw = new BinaryWriter((Stream) ms); 
		SerializationUtil.WriteLong(bw, bet);
		SerializationUtil.WriteInt(bw,currentMoney);
		SerializationUtil.WriteInt(bw,type);
		SerializationUtil.WriteInt(bw,size);
		ClientConnection.writeMessage (10801, ms.ToArray (), Config.user.tid, new TID(0, 2, Config.gameTID.domain));
	}

	public static void TableTLBaseCreate(long bet, int currentMoney, int size)
	{
		MemoryStream ms = new MemoryStream (); 
		BinaryWriter bw = new BinaryWriter((Stream) ms); 
		SerializationUtil.WriteLong(bw, bet);
		SerializationUtil.WriteInt(bw, currentMoney);
		SerializationUtil.WriteInt(bw, size);
		ClientConnection.writeMessage (10800, ms.ToArray (), Config.user.tid, new TID(0, 2, Config.gameTID.domain));
	}

	public static void TableMBCreate(long bet, int chiAt, int currentMoney)
	{
		MemoryStream ms = new MemoryStream (); 
		BinaryWriter bw = new BinaryWriter((Stream) ms); 
		SerializationUtil.WriteLong(bw, bet);
		SerializationUtil.WriteInt(bw, chiAt);
		SerializationUtil.WriteInt(bw, currentMoney);
		ClientConnection.writeMessage (10800, ms.ToArray (), Config.user.tid, new TID(0, 2, Config.gameTID.domain));
	}
	public static void TablePHOMCreate(long bet, int cuocLon, int currentMoney)
	{
		MemoryStream ms = new MemoryStream (); 
		BinaryWriter bw = new BinaryWriter((Stream) ms); 
		SerializationUtil.WriteLong(bw, bet);
		SerializationUtil.WriteInt(bw, cuocLon);
		SerializationUtil.WriteInt(bw, currentMoney);
		ClientConnection.writeMessage (10800, ms.ToArray (), Config.user.tid, new TID(0, 2, Config.gameTID.domain));
	}
	public static void SendMoiNhanh(TableInfo table)
	{
		MemoryStream ms = new MemoryStream (); 
		BinaryWriter bw = new BinaryWriter((Stream) ms); 
		bw.Write(SerializationUtil.Serialize(table));
		ClientConnection.writeMessage (10802, ms.ToArray (), Config.user.tid, new TID(0, 3, Config.gameTID.domain));
	}

	public static void UpdateUserInfo(string status, int gender, string sdt)
	{
		MemoryStream ms = new MemoryStream (); 
		BinaryWriter bw = new BinaryWriter((Stream) ms); 
		SerializationUtil.WriteString(bw, status);
		SerializationUtil.WriteInt(bw, gender);
		SerializationUtil.WriteString(bw, sdt);

		
		ClientConnection.writeMessage (42, ms.ToArray (), Config.user.tid, null);
	}
	
	public static void requestUserGameStat()
	{
		MemoryStream ms = new MemoryStream (); 
		BinaryWriter bw = new BinaryWriter((Stream) ms); 
		
		
		ClientConnection.writeMessage (46, ms.ToArray (), Config.user.tid, null);
	}
	public static void sendChat(string chat, int emotionID)
	{
		MemoryStream ms = new MemoryStream (); 
		BinaryWriter bw = new BinaryWriter((Stream) ms); 
		SerializationUtil.WriteString(bw, chat);
		SerializationUtil.WriteInt(bw, emotionID);
		ClientConnection.writeMessage (67, ms.ToArray (), Config.user.tid, Config.currentTable.info.tid);
	}
	public static void sendUserMail()
	{
		MemoryStream ms = new MemoryStream (); 
		BinaryWriter bw = new BinaryWriter((Stream) ms); 
		
		
		ClientConnection.writeMessage (45, ms.ToArray (), Config.user.tid, null);
	}
	public static void sendUserReadMail(int mailId)
	{
		MemoryStream ms = new MemoryStream (); 
		BinaryWriter bw = new BinaryWriter((Stream) ms); 
		SerializationUtil.WriteInt(bw, mailId);
		SerializationUtil.WriteInt(bw, 1);
		
		ClientConnection.writeMessage (48, ms.ToArray (), Config.user.tid, null);
	}
	public static void sendUserUnReadMail()
	{
		MemoryStream ms = new MemoryStream (); 
		BinaryWriter bw = new BinaryWriter((Stream) ms); 
		
		
		ClientConnection.writeMessage (49, ms.ToArray (), Config.user.tid, null);
	}
	public static void sendUserDeleteMail(int mailId)
	{
		MemoryStream ms = new MemoryStream (); 
		BinaryWriter bw = new BinaryWriter((Stream) ms); 
		SerializationUtil.WriteInt(bw, mailId);
		SerializationUtil.WriteInt(bw, 2);
		
		ClientConnection.writeMessage (48, ms.ToArray (), Config.user.tid, null);
	}
	public static void sendUserReceiveMail(int mailId)
	{
		MemoryStream ms = new MemoryStream (); 
		BinaryWriter bw = new BinaryWriter((Stream) ms); 
		SerializationUtil.WriteInt(bw, mailId);
		SerializationUtil.WriteInt(bw, 3);
		
		ClientConnection.writeMessage (48, ms.ToArray (), Config.user.tid, null);
	}
	public static void sendMoneyExChange(int id)
	{
		MemoryStream ms = new MemoryStream ();
		BinaryWriter bw = new BinaryWriter((Stream) ms); 
		SerializationUtil.WriteInt(bw, id);
	
		ClientConnection.writeMessage (51, ms.ToArray (), Config.user.tid, null);
	}
	public static void sendlistVipRegister(int indexVip)
	{
		MemoryStream ms = new MemoryStream ();
		BinaryWriter bw = new BinaryWriter((Stream) ms); 
		SerializationUtil.WriteInt(bw, indexVip);
		
		ClientConnection.writeMessage (53, ms.ToArray (), Config.user.tid, null);
	}
	public static void sendChipBonus()
	{
		MemoryStream ms = new MemoryStream ();
		BinaryWriter bw = new BinaryWriter((Stream) ms); 
		
		ClientConnection.writeMessage (56, ms.ToArray (), Config.user.tid, null);
	}

	public static void sendClientVersion()
	{
		MemoryStream ms = new MemoryStream ();
		BinaryWriter bw = new BinaryWriter((Stream) ms); 

		string[] list = Config.ClientInfo.Split ('@');
		for(int i = 0; i < 9 ; i ++){
			if(i == 2){
				SerializationUtil.WriteInt(bw, int.Parse(list[i]));
			}else{
				SerializationUtil.WriteString(bw, list[i].Trim());
			}
		}
		
		ClientConnection.writeMessage (70, ms.ToArray (), null, null);
	}
	
	public static void AuthenticateMega(int type,string openId , string name, int userId, string username, string password, string avatarURL, string appId, string accessToken, string email)
	{
		MemoryStream ms = new MemoryStream (); 
		BinaryWriter bw = new BinaryWriter((Stream) ms); 
		SerializationUtil.WriteInt (bw, type);
		SerializationUtil.WriteString (bw, openId);
		SerializationUtil.WriteString (bw, name);
		SerializationUtil.WriteInt (bw, userId);
		SerializationUtil.WriteString (bw, username);
		SerializationUtil.WriteString (bw, password);
		SerializationUtil.WriteString (bw, avatarURL);
		SerializationUtil.WriteString (bw, appId);

		SerializationUtil.WriteString (bw, accessToken);
		SerializationUtil.WriteString (bw, email);
		ClientConnection.writeMessage (10004, ms.ToArray (), null, null);
	}
	public static void Register(string username, string password, string phone) {
		MemoryStream ms = new MemoryStream (); 
		BinaryWriter bw = new BinaryWriter((Stream) ms); 
		SerializationUtil.WriteString (bw, username);
		SerializationUtil.WriteString (bw, password);
		SerializationUtil.WriteString (bw, phone);
		ClientConnection.writeMessage (10006, ms.ToArray (), null, null);
	}

	public static void sendSetupConfig(String platform, int version, int versionConfig){
		MemoryStream ms = new MemoryStream (); 
		BinaryWriter bw = new BinaryWriter((Stream) ms); 
		SerializationUtil.WriteString (bw, platform);
		SerializationUtil.WriteString (bw, "" + version);
		SerializationUtil.WriteInt (bw, versionConfig);
		ClientConnection.writeMessage (71, ms.ToArray (), null, null);
	}
	
	public static void requestShopGem(string shop)
	{
		MemoryStream ms = new MemoryStream (); 
		BinaryWriter bw = new BinaryWriter((Stream) ms); 
		SerializationUtil.WriteString (bw, shop);
		ClientConnection.writeMessage (85, ms.ToArray (), null, null);
	}
	public static void requestShopVip()
	{
		MemoryStream ms = new MemoryStream (); 
		BinaryWriter bw = new BinaryWriter((Stream) ms); 
		ClientConnection.writeMessage (88, ms.ToArray (), null, null);
	}
	public static void requestAgent()
	{
		MemoryStream ms = new MemoryStream (); 
		BinaryWriter bw = new BinaryWriter((Stream) ms); 
		ClientConnection.writeMessage (99, ms.ToArray (), null, null);
	}
	public static void requestShopTaiPhu()
	{
		MemoryStream ms = new MemoryStream (); 
		BinaryWriter bw = new BinaryWriter((Stream) ms); 
		ClientConnection.writeMessage (84, ms.ToArray (), null, null);
	}

	public static void requestQuickShop()
	{
		MemoryStream ms = new MemoryStream (); 
		BinaryWriter bw = new BinaryWriter((Stream) ms); 
		ClientConnection.writeMessage (91, ms.ToArray (), null, null);
	}

	public static void BuyVip(string method)
	{
		MemoryStream ms = new MemoryStream (); 
		BinaryWriter bw = new BinaryWriter((Stream) ms); 
		SerializationUtil.WriteString (bw, method);
		ClientConnection.writeMessage (83, ms.ToArray (), null, null);
	}
	
	public static void requestShopChip(string shop)
	{
		MemoryStream ms = new MemoryStream (); 
		BinaryWriter bw = new BinaryWriter((Stream) ms); 
		SerializationUtil.WriteString (bw, shop);
		ClientConnection.writeMessage (86, ms.ToArray (), null, null);
	}
	public static void sendIAPPaymentInfo(String platform, String data, String signature, int shopid)
	{
		MemoryStream ms = new MemoryStream (); 
		BinaryWriter bw = new BinaryWriter((Stream) ms); 
		SerializationUtil.WriteString (bw, platform);
		SerializationUtil.WriteString (bw, data);
		SerializationUtil.WriteString (bw, signature);
		SerializationUtil.WriteInt (bw, shopid);
		ClientConnection.writeMessage (59, ms.ToArray (), null, null);
	}
	public static void sendCardPaymentInfo(String type, String pin, string serial, int shopid)
	{
		MemoryStream ms = new MemoryStream (); 
		BinaryWriter bw = new BinaryWriter((Stream) ms); 
		SerializationUtil.WriteString (bw, type);
		SerializationUtil.WriteString (bw, pin);
		SerializationUtil.WriteString (bw, serial);
		SerializationUtil.WriteInt (bw, shopid);
		ClientConnection.writeMessage (58, ms.ToArray (), null, null);
	}

	public static void exchangeGem(int numGem, int shopId)
	{
		MemoryStream ms = new MemoryStream (); 
		BinaryWriter bw = new BinaryWriter((Stream) ms); 
		SerializationUtil.WriteInt (bw, numGem);
		SerializationUtil.WriteInt (bw, shopId);
		ClientConnection.writeMessage (81, ms.ToArray (), null, null);
	}
	
	public static void requestSMSMethodCode(String nhamang, int price, int shopid)
	{
		MemoryStream ms = new MemoryStream (); 
		BinaryWriter bw = new BinaryWriter((Stream) ms); 
		SerializationUtil.WriteString (bw, nhamang);
		SerializationUtil.WriteInt(bw, price);
		SerializationUtil.WriteInt (bw, shopid);
		ClientConnection.writeMessage (55, ms.ToArray (), null, null);
	}
	
	public static void requestURLBank(int price, int shopid)
	{
		MemoryStream ms = new MemoryStream (); 
		BinaryWriter bw = new BinaryWriter((Stream) ms); 
		SerializationUtil.WriteInt(bw, price);
		SerializationUtil.WriteInt (bw, shopid);
		ClientConnection.writeMessage (54, ms.ToArray (), null, null);
	}
	
	public static void requestSpecialOfferInfo()
	{
		MemoryStream ms = new MemoryStream (); 
		BinaryWriter bw = new BinaryWriter((Stream) ms); 
		ClientConnection.writeMessage (90, ms.ToArray (), null, null);
	}
	public static void requestShopOfferList()
	{
		MemoryStream ms = new MemoryStream (); 
		BinaryWriter bw = new BinaryWriter((Stream) ms); 
		ClientConnection.writeMessage (89, ms.ToArray (), null, null);
	}
	
	public static void creditQuestCollect()
	{
		MemoryStream ms = new MemoryStream (); 
		BinaryWriter bw = new BinaryWriter((Stream) ms); 
		ClientConnection.writeMessage (94, ms.ToArray (), null, null);
	}
	
	
	public static void sendMainRequestInfo()
	{
		MemoryStream ms = new MemoryStream (); 
		BinaryWriter bw = new BinaryWriter((Stream) ms); 

		ClientConnection.writeMessage (10200, ms.ToArray (), null, null);
	}

	public static void requestNotification()
	{
		MemoryStream ms = new MemoryStream (); 
		BinaryWriter bw = new BinaryWriter((Stream) ms); 
		ClientConnection.writeMessage (2, ms.ToArray (), null, null);
	}

	public static void requestUserStat(int userId)
	{
		MemoryStream ms = new MemoryStream (); 
		BinaryWriter bw = new BinaryWriter((Stream) ms); 
		SerializationUtil.WriteInt (bw, userId);
		ClientConnection.writeMessage (35, ms.ToArray (), null, null);
	}

	public static void sendLinkInfo(int type,string openId , string openName, string openAvatar, string username, string pass, string appId, string accessToken, string email)
	{
		MemoryStream ms = new MemoryStream (); 
		BinaryWriter bw = new BinaryWriter((Stream) ms); 
		SerializationUtil.WriteInt (bw, type);
		SerializationUtil.WriteString (bw, openId);
		SerializationUtil.WriteString (bw, openName);
		SerializationUtil.WriteString (bw, openAvatar);
		SerializationUtil.WriteString (bw, username);
		SerializationUtil.WriteString (bw, pass);
		SerializationUtil.WriteString (bw, appId);
		SerializationUtil.WriteString (bw, accessToken);
		SerializationUtil.WriteString (bw, email);
		ClientConnection.writeMessage(10007, ms.ToArray(), null, null);
	}

	public static void choseLinkAccount(int userId, int type, string openId , string openName, string openAvatar, string username, string pass, string appId, string accessToken, string email)
	{
		MemoryStream ms = new MemoryStream(); 
		BinaryWriter bw = new BinaryWriter((Stream)ms); 
		SerializationUtil.WriteInt (bw, userId);
		SerializationUtil.WriteInt (bw, type);
		SerializationUtil.WriteString (bw, openId);
		SerializationUtil.WriteString (bw, openName);
		SerializationUtil.WriteString (bw, openAvatar);
		SerializationUtil.WriteString (bw, username);
		SerializationUtil.WriteString (bw, pass);
		SerializationUtil.WriteString (bw, appId);
		SerializationUtil.WriteString (bw, accessToken);
		SerializationUtil.WriteString (bw, email);
		ClientConnection.writeMessage (10008, ms.ToArray (), null, null);
	}

	public static void sendGetListMission()
	{
		MemoryStream ms = new MemoryStream (); 
		BinaryWriter bw = new BinaryWriter((Stream) ms); 
		
		ClientConnection.writeMessage (10100, ms.ToArray (), null, null);
	}

	public static void TickMission(int missionId)
	{
		MemoryStream ms = new MemoryStream (); 
		BinaryWriter bw = new BinaryWriter((Stream) ms); 
		SerializationUtil.WriteInt (bw, missionId);
	}

	public static void GetMissionRewards(int missionId)
	{
		MemoryStream ms = new MemoryStream (); 
		BinaryWriter bw = new BinaryWriter((Stream) ms); 
		SerializationUtil.WriteInt (bw, missionId);
	}

	public static void sendUserRank(string rankString,int isFriend)
	{
		MemoryStream ms = new MemoryStream (); 
		BinaryWriter bw = new BinaryWriter((Stream) ms); 
		SerializationUtil.WriteString (bw, rankString);
		SerializationUtil.WriteInt (bw, isFriend);
		ClientConnection.writeMessage (ConfigKeyInfo.getRankPacket(), ms.ToArray (), null, null);
	}

	public static void sendUserRankTable()
	{
		MemoryStream ms = new MemoryStream (); 
		BinaryWriter bw = new BinaryWriter((Stream) ms); 
		ClientConnection.writeMessage (200, ms.ToArray (), null, null);
	}

	public static void sendFriendUpdate(int requestFrinedId, int isAccept)
	{
		MemoryStream ms = new MemoryStream (); 
		BinaryWriter bw = new BinaryWriter((Stream) ms); 
		SerializationUtil.WriteInt(bw, requestFrinedId);
		SerializationUtil.WriteInt(bw, isAccept);
		ClientConnection.writeMessage(62, ms.ToArray(), null, null);
	}

	public static void sendFriendRemove(int requestFriendId)
	{
		MemoryStream ms = new MemoryStream (); 
		BinaryWriter bw = new BinaryWriter((Stream) ms); 
		SerializationUtil.WriteInt(bw, requestFriendId);
		ClientConnection.writeMessage(66, ms.ToArray(), null, null);
	}

	public static void sendSupportList()
	{
		MemoryStream ms = new MemoryStream (); 
		BinaryWriter bw = new BinaryWriter((Stream) ms); 
		ClientConnection.writeMessage (10400, ms.ToArray (), null, null);
	}

	public static void sendAddFriend(int UID)
	{
		MemoryStream ms = new MemoryStream (); 
		BinaryWriter bw = new BinaryWriter((Stream) ms); 
		SerializationUtil.WriteInt(bw, UID);
		ClientConnection.writeMessage(61, ms.ToArray(), null, null);
	}

	public static void requestListFriend()
	{
		MemoryStream ms = new MemoryStream (); 
		BinaryWriter bw = new BinaryWriter((Stream) ms); 
		ClientConnection.writeMessage (63, ms.ToArray (), null, null);
	}

	public static void SendGetBundleInfo(){
		MemoryStream ms = new MemoryStream (); 
		BinaryWriter bw = new BinaryWriter((Stream) ms); 
		ClientConnection.writeMessage (100, ms.ToArray (), null, null);
	}

	public static void sendCreateSupport(string title, string phone, string content)
	{
		MemoryStream ms = new MemoryStream (); 
		BinaryWriter bw = new BinaryWriter((Stream) ms); 
		SerializationUtil.WriteString (bw, title);
		SerializationUtil.WriteString (bw, phone);
		SerializationUtil.WriteString (bw, content);
		ClientConnection.writeMessage (10401, ms.ToArray (), null, null);
	}
	public static void sendSupportMessage(int id, string content){
		MemoryStream ms = new MemoryStream (); 
		BinaryWriter bw = new BinaryWriter((Stream) ms); 
		SerializationUtil.WriteInt (bw, id);
		SerializationUtil.WriteString (bw, content);
		ClientConnection.writeMessage (10402, ms.ToArray (), null, null);
	}

	public static void sendSupportMessageView(int id){
		MemoryStream ms = new MemoryStream (); 
		BinaryWriter bw = new BinaryWriter((Stream) ms); 
		SerializationUtil.WriteInt (bw, id);
		ClientConnection.writeMessage (10403, ms.ToArray (), null, null);
	}

	public static void sendGuide()
	{
		MemoryStream ms = new MemoryStream (); 
		BinaryWriter bw = new BinaryWriter((Stream) ms); 
		
		ClientConnection.writeMessage (64, ms.ToArray (), null, null);
	}

	public static void sendConfigRankReward()
	{
		MemoryStream ms = new MemoryStream (); 
		BinaryWriter bw = new BinaryWriter((Stream) ms); 
		ClientConnection.writeMessage (65, ms.ToArray (), null, null);
	}

	public static void sendQuestInviteFriend(string[] listFriend)
	{
		MemoryStream ms = new MemoryStream(); 
		BinaryWriter bw = new BinaryWriter((Stream)ms); 
		
		bw.Write(SerializationUtil.SerializeStringArray(listFriend));
		ClientConnection.writeMessage (10102, ms.ToArray (), null, null);
	}

	public static void changePassword(string oldPass, string newPass)
	{
		MemoryStream ms = new MemoryStream(); 
		BinaryWriter bw = new BinaryWriter((Stream)ms); 
		
		SerializationUtil.WriteString (bw, oldPass);
		SerializationUtil.WriteString (bw, newPass);
		
		ClientConnection.writeMessage(10012, ms.ToArray(), null, null);
	}

	public static void sendGetMissionReward (int missionId){
		MemoryStream ms = new MemoryStream(); 
		BinaryWriter bw = new BinaryWriter((Stream)ms); 
		SerializationUtil.WriteInt(bw, missionId);
		ClientConnection.writeMessage(10101, ms.ToArray(), null, null);
	}

	public static void requestMyGiftCode()
	{
		MemoryStream ms = new MemoryStream();
		BinaryWriter bw = new BinaryWriter((Stream)ms); 
		ClientConnection.writeMessage(10202, ms.ToArray(), null, null);
	}
	public static void sendGiftCode (string code) {
		MemoryStream ms = new MemoryStream(); 
		BinaryWriter bw = new BinaryWriter((Stream)ms); 
		SerializationUtil.WriteString(bw, code);
		ClientConnection.writeMessage(10201, ms.ToArray(), null, null);
	}

	public static void cancelQuickShop()
	{
		MemoryStream ms = new MemoryStream(); 
		BinaryWriter bw = new BinaryWriter((Stream)ms); 
		ClientConnection.writeMessage(95, ms.ToArray(), null, null);
	}

	public static void SendLuckySpinList(){
		MemoryStream ms = new MemoryStream(); 
		BinaryWriter bw = new BinaryWriter((Stream)ms); 
		ClientConnection.writeMessage(10500, ms.ToArray(), null, null);
	}

	public static void SendLuckySpin(){
		MemoryStream ms = new MemoryStream(); 
		BinaryWriter bw = new BinaryWriter((Stream)ms); 
		ClientConnection.writeMessage(10501, ms.ToArray(), null, null);
	}

	public static void RequestGameHistory(string gameDomain){
		MemoryStream ms = new MemoryStream(); 
		BinaryWriter bw = new BinaryWriter((Stream)ms); 
		SerializationUtil.WriteString(bw, gameDomain);
		ClientConnection.writeMessage(1050, ms.ToArray(), null, null);
	}

	public static void sendReditRequest(){
		MemoryStream ms = new MemoryStream(); 
		BinaryWriter bw = new BinaryWriter((Stream)ms); 
		ClientConnection.writeMessage(92, ms.ToArray(), null, null);
		
	}
	public static void sendTrano() {
		MemoryStream ms = new MemoryStream(); 
		BinaryWriter bw = new BinaryWriter((Stream)ms); 
		ClientConnection.writeMessage(93, ms.ToArray(), null, null);
	}
	public static void offerCancel() {
		MemoryStream ms = new MemoryStream(); 
		BinaryWriter bw = new BinaryWriter((Stream)ms); 
		ClientConnection.writeMessage(97, ms.ToArray(), null, null);
	}
	public static void SendEventBatChuInfo()
	{
		MemoryStream ms = new MemoryStream(); 
		BinaryWriter bw = new BinaryWriter((Stream)ms); 
		ClientConnection.writeMessage(10600, ms.ToArray(), null, null);
	}

	public static void SendEventBatChuXepHang(){
		MemoryStream ms = new MemoryStream(); 
		BinaryWriter bw = new BinaryWriter((Stream)ms); 
		ClientConnection.writeMessage(10601, ms.ToArray(), null, null);
	}

	public static void SendNruInfo (string platform, string id, string adsId, string imei)
	{
		MemoryStream ms = new MemoryStream(); 
		BinaryWriter bw = new BinaryWriter((Stream)ms); 
		SerializationUtil.WriteString(bw, platform);
		SerializationUtil.WriteString(bw, id);
		SerializationUtil.WriteString(bw, adsId);
		SerializationUtil.WriteString(bw, imei);
		ClientConnection.writeMessage (69, ms.ToArray (), null, null);
	}

	public static void SendNewName (string Id, string newName)
	{
		MemoryStream ms = new MemoryStream(); 
		BinaryWriter bw = new BinaryWriter((Stream)ms); 
		
		SerializationUtil.WriteString(bw, Id);
		SerializationUtil.WriteString(bw, newName);
		ClientConnection.writeMessage(10014, ms.ToArray(), null, null);
	}
	public static void sendPhom_an(Card card_an){
		MemoryStream ms = new MemoryStream (); 
		BinaryWriter bw = new BinaryWriter ((Stream)ms);
		bw.Write(SerializationUtil.Serialize(card_an));
		ClientConnection.writeMessage (1060, ms.ToArray(), null, new TID(0, 3, Config.gameTID.domain));
	}

	public static void SendShopTopupMail (int mailId, string type){
		MemoryStream ms = new MemoryStream (); 
		BinaryWriter bw = new BinaryWriter((Stream)ms); 
		SerializationUtil.WriteInt (bw, mailId);
		SerializationUtil.WriteString (bw, type);
		ClientConnection.writeMessage (98, ms.ToArray (), null, null);
	}

	public static void SendXocDiaRegisterBoss()
	{
		MemoryStream ms = new MemoryStream (); 
		BinaryWriter bw = new BinaryWriter((Stream)ms); 
		ClientConnection.writeMessage(3004, ms.ToArray(), null, null);
	}
	
	public static void SendXocDiaUnRegisBoss()
	{
		MemoryStream ms = new MemoryStream (); 
		BinaryWriter bw = new BinaryWriter((Stream)ms);
		SerializationUtil.WriteInt (bw, 0);
		ClientConnection.writeMessage(3004, ms.ToArray(), null, null);
	}
	
	public static void SendXocDiaRemoveBoss()
	{
		MemoryStream ms = new MemoryStream (); 
		BinaryWriter bw = new BinaryWriter((Stream)ms); 
		ClientConnection.writeMessage(3005, ms.ToArray(), null, null);
	}
	
	public static void SendXocDiaStartBet()
	{
		MemoryStream ms = new MemoryStream (); 
		BinaryWriter bw = new BinaryWriter((Stream)ms); 
		ClientConnection.writeMessage(3000, ms.ToArray(), null, null);
	}
	
	public static void SendXocDiaBet(long[] bets)
	{
		MemoryStream ms = new MemoryStream (); 
		BinaryWriter bw = new BinaryWriter((Stream)ms);
		bw.Write (SerializationUtil.SerializeLongArray (bets));
		ClientConnection.writeMessage(3001, ms.ToArray(), null, null);
	}
	
	public static void SendBaCayBet(int typeCuoc, long bet, int autoCuoc)
	{
		MemoryStream ms = new MemoryStream (); 
		BinaryWriter bw = new BinaryWriter((Stream)ms);
		SerializationUtil.WriteInt (bw, typeCuoc);
		SerializationUtil.WriteLong (bw, bet);
		SerializationUtil.WriteInt (bw, autoCuoc);
		Debug.Log (" send ba cay bet: typeCuoc: "+typeCuoc+ " , amount: " + bet+" auto cuoc: "+autoCuoc);
		ClientConnection.writeMessage(3200, ms.ToArray(), null, null);
	}
	
	public static void SendXocDiaCancelBet()
	{
		MemoryStream ms = new MemoryStream (); 
		BinaryWriter bw = new BinaryWriter((Stream)ms); 
		ClientConnection.writeMessage(3003, ms.ToArray(), null, null);
	}
	
	public static void SendXocDiaRevertBet()
	{
		MemoryStream ms = new MemoryStream (); 
		BinaryWriter bw = new BinaryWriter((Stream)ms); 
		ClientConnection.writeMessage(3002, ms.ToArray(), null, null);
	}
	
	public static void SendXocDiaDoubleBet()
	{
		MemoryStream ms = new MemoryStream (); 
		BinaryWriter bw = new BinaryWriter((Stream)ms); 
		ClientConnection.writeMessage(3006, ms.ToArray(), null, null);
	}
	
	public static void RequestPause()
	{
		MemoryStream ms = new MemoryStream(); 
		BinaryWriter bw = new BinaryWriter((Stream)ms); 
		ClientConnection.writeMessage(14, ms.ToArray(), null, null);
	}
	
	public static void RequestUnPause()
	{
		MemoryStream ms = new MemoryStream(); 
		BinaryWriter bw = new BinaryWriter((Stream)ms); 
		ClientConnection.writeMessage(15, ms.ToArray(), null, null);
	}
	
	public static void SendNotAFK()
	{
		MemoryStream ms = new MemoryStream(); 
		BinaryWriter bw = new BinaryWriter((Stream)ms); 
		ClientConnection.writeMessage(1051, ms.ToArray(), null,new TID(0, 3, Config.gameTID.domain));
	}

	public static void sendHa(HandPhom[] listPhom){
		MemoryStream ms = new MemoryStream (); 
		BinaryWriter bw = new BinaryWriter((Stream)ms); 
		
		bw.Write(SerializationUtil.SerializeArray(listPhom));
		
		ClientConnection.writeMessage (1064, ms.ToArray(), null, new TID(0, 3, Config.gameTID.domain));
	}

	public static void sendGui(Card[] listPhom){
		MemoryStream ms = new MemoryStream (); 
		BinaryWriter bw = new BinaryWriter((Stream)ms); 
		
		bw.Write(SerializationUtil.SerializeArray(listPhom));
		
		ClientConnection.writeMessage (1061, ms.ToArray(), null, new TID(0, 3, Config.gameTID.domain));
	}

	public static void sendGCM(string gcmid){
		MemoryStream ms = new MemoryStream (); 
		BinaryWriter bw = new BinaryWriter((Stream)ms); 
		SerializationUtil.WriteString (bw, gcmid);
		ClientConnection.writeMessage (10702, ms.ToArray(), null, null);
	}

	public static void RequestBingoList()
	{
		MemoryStream ms = new MemoryStream(); 
		BinaryWriter bw = new BinaryWriter((Stream)ms); 
		ClientConnection.writeMessage(10510, ms.ToArray(), null,null);
	}

	public static void RequestBingoHistoryBetOfUser()
	{
		MemoryStream ms = new MemoryStream(); 
		BinaryWriter bw = new BinaryWriter((Stream)ms);
		SerializationUtil.WriteInt (bw, Config.user.id);
		ClientConnection.writeMessage(10514, ms.ToArray(), null,null);
	}

	public static void RequestBingoDetail(int id){
		MemoryStream ms = new MemoryStream(); 
		BinaryWriter bw = new BinaryWriter((Stream)ms); 
		SerializationUtil.WriteInt(bw, id);
		ClientConnection.writeMessage(10511, ms.ToArray(), null,null);
	}

	public static void RequestUserInfoWithParams(int[] userIdList)
	{
		MemoryStream ms = new MemoryStream(); 
		BinaryWriter bw = new BinaryWriter((Stream)ms); 
		int[] type = new int[]{1,2};
		
		bw.Write(SerializationUtil.SerializeIntArray(userIdList));
		bw.Write(SerializationUtil.SerializeIntArray(type));
		ClientConnection.writeMessage(77, ms.ToArray(), null, null);
	}

	public static void SendBetBingoList(int idBingo, List<int> bestList)
	{
		MemoryStream ms = new MemoryStream(); 
		BinaryWriter bw = new BinaryWriter((Stream)ms); 
		SerializationUtil.WriteInt(bw, idBingo);
		bw.Write(SerializationUtil.SerializeIntArray(bestList.ToArray()));
		ClientConnection.writeMessage(10512, ms.ToArray(), Config.user.tid,null);
	}

	public static void SendBingoQuit(int id)
	{
		MemoryStream ms = new MemoryStream(); 
		BinaryWriter bw = new BinaryWriter((Stream)ms); 
		SerializationUtil.WriteInt(bw, id);
		ClientConnection.writeMessage(10515, ms.ToArray(), null,null);
	}

	public static void UploadAvatar (byte[] ava){
		MemoryStream ms = new MemoryStream(); 
		BinaryWriter bw = new BinaryWriter((Stream)ms); 
		bw.Write (ava);
		ClientConnection.writeMessage (38, ms.ToArray (), null, null);
	}

	public static void SendXocdiaSolo(XocDiaDatBienModel model)
	{
		MemoryStream ms = new MemoryStream(); 
		BinaryWriter bw = new BinaryWriter((Stream)ms); 
		
		SerializationUtil.WriteInt (bw, model.idTo);
		SerializationUtil.WriteInt (bw, model.soloType);
		SerializationUtil.WriteLong (bw, model.amount);


		Debug.Log ("send xoc dia solo: tidFrom:"+model.tidFrom.id+" ,tidTo: "+ model.tidTo.id);
		ClientConnection.writeMessage (3009, ms.ToArray (), model.tidFrom, model.tidTo);
	}

	public static void SendXocdiaResponse(XocDiaDatBienModel model, int accept)
	{
		MemoryStream ms = new MemoryStream(); 
		BinaryWriter bw = new BinaryWriter((Stream)ms); 
		
		SerializationUtil.WriteInt (bw, 1 - model.soloType);
		SerializationUtil.WriteLong (bw, model.amount);
		SerializationUtil.WriteInt (bw, accept);
		Debug.Log ("accept: "+accept);

		Debug.Log ("send xoc dia solo response: tidFrom:"+model.tidFrom.id+" ,tidTo: "+ model.tidTo.id);
		ClientConnection.writeMessage (3010, ms.ToArray (), model.tidTo, model.tidFrom);
	}

	public static void SendXocDiaWaitBossRejectBet(int type)
	{
		MemoryStream ms = new MemoryStream ();
		BinaryWriter bw = new BinaryWriter ((Stream)ms);
		SerializationUtil.WriteInt (bw, type);
	
		ClientConnection.writeMessage (3007, ms.ToArray (), null, null);
	}

	public static void RequestListMatch()
	{
		MemoryStream ms = new MemoryStream();
		BinaryWriter bw = new BinaryWriter ((Stream)ms);
		
		ClientConnection.writeMessage (11000, ms.ToArray (), null, null);
	}

	public static void RequestListMatchResult()
	{
		MemoryStream ms = new MemoryStream();
		BinaryWriter bw = new BinaryWriter ((Stream)ms);
		
		ClientConnection.writeMessage (11004, ms.ToArray (), null, null);
	}

	public static void RequestListMatchHistory()
	{
		MemoryStream ms = new MemoryStream();
		BinaryWriter bw = new BinaryWriter ((Stream)ms);
		
		ClientConnection.writeMessage (11003, ms.ToArray (), null, null);
	}

	public static void sendNormalBet(int matchid, int chose ,long bet)
	{
		MemoryStream ms = new MemoryStream();
		BinaryWriter bw = new BinaryWriter ((Stream)ms);
		SerializationUtil.WriteInt (bw, matchid);
		SerializationUtil.WriteInt (bw, chose);
		SerializationUtil.WriteLong (bw, bet);

		ClientConnection.writeMessage (11001, ms.ToArray (), null, null);
	}

	public static void sendTaiXiuBet(int matchid, int chose ,long bet)
	{
		MemoryStream ms = new MemoryStream();
		BinaryWriter bw = new BinaryWriter ((Stream)ms);
		SerializationUtil.WriteInt (bw, matchid);
		SerializationUtil.WriteInt (bw, chose);
		SerializationUtil.WriteLong (bw, bet);
		
		ClientConnection.writeMessage (11002, ms.ToArray (), null, null);
	}

	public static void sendfootballRecevice(int matchid,int type, int choose)
	{
		MemoryStream ms = new MemoryStream ();
		BinaryWriter bw = new BinaryWriter ((Stream)ms);
		SerializationUtil.WriteInt (bw, matchid);
		SerializationUtil.WriteInt (bw, type);
		SerializationUtil.WriteInt (bw, choose);
		ClientConnection.writeMessage (11005, ms.ToArray (), null, null);
	}

	public static void SendDomainPlaying(string domain)
	{
		MemoryStream ms = new MemoryStream ();
		BinaryWriter bw = new BinaryWriter ((Stream)ms);
		SerializationUtil.WriteString (bw, domain);
		ClientConnection.writeMessage (10804, ms.ToArray (), Config.user.tid, new TID(0, 2, Config.gameTID.domain));


	}

	public static void requestListpresent()
	{
		MemoryStream ms = new MemoryStream ();
		BinaryWriter bw = new BinaryWriter ((Stream)ms);

		ClientConnection.writeMessage (10405, ms.ToArray (), null, null);
	}

	public static void sendPurchaseItem(int id)
	{
		MemoryStream ms = new MemoryStream ();
		BinaryWriter bw = new BinaryWriter ((Stream)ms);
		SerializationUtil.WriteInt (bw, id);
		ClientConnection.writeMessage (10407, ms.ToArray (), null, null);
	}

	public static void requestListDoiThuongHistory()
	{
		MemoryStream ms = new MemoryStream ();
		BinaryWriter bw = new BinaryWriter ((Stream)ms);
		
		ClientConnection.writeMessage (10406, ms.ToArray (), null, null);
	}
	public static void nhanDoiThuong(int id)
	{
		
		MemoryStream ms = new MemoryStream ();
		BinaryWriter bw = new BinaryWriter ((Stream)ms);
		SerializationUtil.WriteInt (bw, id);
		ClientConnection.writeMessage (10409, ms.ToArray (), null, null);
	}

	public static void SendBauCuaRegisterBoss()
	{
		MemoryStream ms = new MemoryStream (); 
		BinaryWriter bw = new BinaryWriter((Stream)ms); 
		ClientConnection.writeMessage(3104, ms.ToArray(), null, null);
	}
	
	public static void SendBauCuaUnRegisBoss()
	{
		MemoryStream ms = new MemoryStream (); 
		BinaryWriter bw = new BinaryWriter((Stream)ms);
		SerializationUtil.WriteInt (bw, 0);
		ClientConnection.writeMessage(3104, ms.ToArray(), null, null);
	}
	
	public static void SendBauCuaRemoveBoss()
	{
		MemoryStream ms = new MemoryStream (); 
		BinaryWriter bw = new BinaryWriter((Stream)ms); 
		ClientConnection.writeMessage(3105, ms.ToArray(), null, null);
	}
	
	public static void SendBauCuaStartBet()
	{
		MemoryStream ms = new MemoryStream (); 
		BinaryWriter bw = new BinaryWriter((Stream)ms); 
		ClientConnection.writeMessage(3100, ms.ToArray(), null, null);
	}
	
	public static void SendBauCuaBet(long[] bets)
	{
		MemoryStream ms = new MemoryStream (); 
		BinaryWriter bw = new BinaryWriter((Stream)ms);
		bw.Write (SerializationUtil.SerializeLongArray (bets));
		ClientConnection.writeMessage(3101, ms.ToArray(), null, null);
	}
	
	public static void SendBauCuaCancelBet()
	{
		MemoryStream ms = new MemoryStream (); 
		BinaryWriter bw = new BinaryWriter((Stream)ms); 
		ClientConnection.writeMessage(3103, ms.ToArray(), null, null);
	}
	
	public static void SendBauCuaRevertBet()
	{
		MemoryStream ms = new MemoryStream (); 
		BinaryWriter bw = new BinaryWriter((Stream)ms); 
		ClientConnection.writeMessage(3102, ms.ToArray(), null, null);
	}
	
	public static void SendBauCuaDoubleBet()
	{
		MemoryStream ms = new MemoryStream (); 
		BinaryWriter bw = new BinaryWriter((Stream)ms); 
		ClientConnection.writeMessage(3106, ms.ToArray(), null, null);
	}
	
	public static void guiCardChonLenServer(int id, string card)
	{
		MemoryStream ms = new MemoryStream (); 
		BinaryWriter bw = new BinaryWriter((Stream)ms); 
		SerializationUtil.WriteInt(bw, id);
		SerializationUtil.WriteString(bw,card);
		ClientConnection.writeMessage(10408, ms.ToArray(), null, null);
	}
	public static void SendXocDiaRejectRegisBoss()
	{
		MemoryStream ms = new MemoryStream (); 
		BinaryWriter bw = new BinaryWriter((Stream)ms);
		SerializationUtil.WriteInt (bw, 0);
		ClientConnection.writeMessage(3008, ms.ToArray(), null, null);
	}
	
	public static void SendXocDiaAcceptRegisBoss()
	{
		MemoryStream ms = new MemoryStream (); 
		BinaryWriter bw = new BinaryWriter((Stream)ms);
		SerializationUtil.WriteInt (bw, 1);
		ClientConnection.writeMessage(3008, ms.ToArray(), null, null);
	}
	
	public static void SendBauCuaRejectRegisBoss()
	{
		MemoryStream ms = new MemoryStream (); 
		BinaryWriter bw = new BinaryWriter((Stream)ms);
		SerializationUtil.WriteInt (bw, 0);
		ClientConnection.writeMessage(3108, ms.ToArray(), null, null);
	}
	
	public static void SendBauCuaAcceptRegisBoss()
	{
		MemoryStream ms = new MemoryStream (); 
		BinaryWriter bw = new BinaryWriter((Stream)ms);
		SerializationUtil.WriteInt (bw, 1);
		ClientConnection.writeMessage(3108, ms.ToArray(), null, null);
	}

	public static void GetXoSoResultList(){
		MemoryStream ms = new MemoryStream (); 
		BinaryWriter bw = new BinaryWriter((Stream)ms); 
		ClientConnection.writeMessage(10901, ms.ToArray(), null, null);
	}

	public static void SendXoSoBoss(long gioihan){
		MemoryStream ms = new MemoryStream (); 
		BinaryWriter bw = new BinaryWriter((Stream)ms); 
		SerializationUtil.WriteLong(bw, gioihan);
		ClientConnection.writeMessage(10904, ms.ToArray(), null, null);
	}

	public static void SendXoSoListBoss(int page)
	{
		MemoryStream ms = new MemoryStream (); 
		BinaryWriter bw = new BinaryWriter((Stream)ms); 
		SerializationUtil.WriteInt(bw, page);
		ClientConnection.writeMessage(10905, ms.ToArray(), null, null);
	}

	public static void SendXoSoBet(int bossId, int type,int[] value, long money)
	{
		MemoryStream ms = new MemoryStream (); 
		BinaryWriter bw = new BinaryWriter((Stream)ms); 
		SerializationUtil.WriteInt(bw, bossId);
		SerializationUtil.WriteInt(bw, type);
		bw.Write (SerializationUtil.SerializeIntArray (value));
		SerializationUtil.WriteLong(bw, money);
		ClientConnection.writeMessage(10902, ms.ToArray(), null, null);
	}

	public static void SendXoSoBossInfo()
	{
		MemoryStream ms = new MemoryStream (); 
		BinaryWriter bw = new BinaryWriter((Stream)ms); 
		ClientConnection.writeMessage(10906, ms.ToArray(), null, null);
	}

	public static void SendXoSoBetApply(int page)
	{
		MemoryStream ms = new MemoryStream (); 
		BinaryWriter bw = new BinaryWriter((Stream)ms); 
		SerializationUtil.WriteInt(bw, page);
		ClientConnection.writeMessage(10907, ms.ToArray(), null, null);
	}

	public static void SendXoSoBetBossReject(int betId, long time)
	{
		MemoryStream ms = new MemoryStream (); 
		BinaryWriter bw = new BinaryWriter((Stream)ms); 
		SerializationUtil.WriteInt(bw, betId);
		SerializationUtil.WriteLong(bw, time);
		ClientConnection.writeMessage(10908, ms.ToArray(), null, null);
	}

	public static void SendXoSoHistory(int page){
		MemoryStream ms = new MemoryStream (); 
		BinaryWriter bw = new BinaryWriter((Stream)ms); 
		SerializationUtil.WriteInt(bw, page);
		ClientConnection.writeMessage(10903, ms.ToArray(), null, null);
	}

	public static void SendXoSoHistoryNow(int page){
		MemoryStream ms = new MemoryStream (); 
		BinaryWriter bw = new BinaryWriter((Stream)ms); 
		SerializationUtil.WriteInt(bw, page);
		ClientConnection.writeMessage(10909, ms.ToArray(), null, null);
	}

	public static void SendMissionLikeFanpage(){
		MemoryStream ms = new MemoryStream (); 
		BinaryWriter bw = new BinaryWriter((Stream)ms); 
		ClientConnection.writeMessage(10103, ms.ToArray(), null, null);
	}

	public static void SendMissionVote(){
		MemoryStream ms = new MemoryStream (); 
		BinaryWriter bw = new BinaryWriter((Stream)ms); 
		ClientConnection.writeMessage(10104, ms.ToArray(), null, null);
	}

	public static void SendMissionShare(){
		MemoryStream ms = new MemoryStream (); 
		BinaryWriter bw = new BinaryWriter((Stream)ms); 
		ClientConnection.writeMessage(10105, ms.ToArray(), null, null);
	}

	public static void requestTaiXiu()
	{
		MemoryStream ms = new MemoryStream ();
		BinaryWriter bw = new BinaryWriter ((Stream)ms);
		ClientConnection.writeMessage (10516, ms.ToArray (), null, null);
	}

	public static void TaiXiuBet(int cuoc, long numcuoc){
		MemoryStream ms = new MemoryStream ();
		BinaryWriter bw = new BinaryWriter ((Stream)ms);
		SerializationUtil.WriteInt(bw,cuoc);
		SerializationUtil.WriteLong(bw, numcuoc);
		ClientConnection.writeMessage (10518, ms.ToArray (), null, null);
	}

	public static void taiXiuRank (){
		MemoryStream ms = new MemoryStream ();
		BinaryWriter bw = new BinaryWriter ((Stream)ms);
		ClientConnection.writeMessage (10531, ms.ToArray (), null, null);
	}

	public static void taiXiuHistory(){
		MemoryStream ms = new MemoryStream ();
		BinaryWriter bw = new BinaryWriter ((Stream)ms);
		ClientConnection.writeMessage (10530, ms.ToArray (), null, null);
	}

	public static void closeTaiXiu(){
		MemoryStream ms = new MemoryStream ();
		BinaryWriter bw = new BinaryWriter ((Stream)ms);
		ClientConnection.writeMessage (10517, ms.ToArray (), null, null);
	}

	public static void retrieveAcc (string s){
		MemoryStream ms = new MemoryStream ();
		BinaryWriter bw = new BinaryWriter ((Stream)ms);
		SerializationUtil.WriteString(bw,s);
		ClientConnection.writeMessage (44, ms.ToArray (), null, null);
	}
	public static void SendPackageName (string name)
	{
		MemoryStream ms = new MemoryStream ();
		BinaryWriter bw = new BinaryWriter ((Stream)ms);
		SerializationUtil.WriteString(bw,name);
		ClientConnection.writeMessage (20001, ms.ToArray (), null, null);
	}
	
	public static void SendBaCayKeCua(int idUserKeCua, long amountKeCua)
	{
		MemoryStream ms = new MemoryStream (); 
		BinaryWriter bw = new BinaryWriter((Stream)ms);
		SerializationUtil.WriteInt (bw, idUserKeCua);
		SerializationUtil.WriteLong (bw, amountKeCua);
		Debug.Log ("send ke cua cho : " + idUserKeCua + " voi muc tien: " + amountKeCua);
		ClientConnection.writeMessage(3203, ms.ToArray(), null, null);
	}

	public static void SendBaCayCatCai()
	{
		MemoryStream ms = new MemoryStream (); 
		BinaryWriter bw = new BinaryWriter((Stream)ms); 
		ClientConnection.writeMessage(3204, ms.ToArray(), null, null);
	}
	
	public static void SendBaCaySolo(BaCayDanhBienModel model)
	{
		MemoryStream ms = new MemoryStream(); 
		BinaryWriter bw = new BinaryWriter((Stream)ms); 
		
		SerializationUtil.WriteInt (bw, model.idTo);
		SerializationUtil.WriteLong (bw, model.amount);
		
		ClientConnection.writeMessage (3201, ms.ToArray (), model.tidFrom, model.tidTo);
	}
	
	public static void SendBaCayResponse(BaCayDanhBienModel model, int accept)
	{
		MemoryStream ms = new MemoryStream(); 
		BinaryWriter bw = new BinaryWriter((Stream)ms); 
		
		SerializationUtil.WriteLong (bw, model.amount);
		SerializationUtil.WriteInt (bw, accept);

		ClientConnection.writeMessage (3202, ms.ToArray (), model.tidTo, model.tidFrom);
	}

	public static void SendBaCayRejectRegisBoss()
	{
		MemoryStream ms = new MemoryStream (); 
		BinaryWriter bw = new BinaryWriter((Stream)ms);
		SerializationUtil.WriteInt (bw, 0);
		ClientConnection.writeMessage(3207, ms.ToArray(), null, null);
	}
	
	public static void SendBaCayAcceptRegisBoss()
	{
		MemoryStream ms = new MemoryStream (); 
		BinaryWriter bw = new BinaryWriter((Stream)ms);
		SerializationUtil.WriteInt (bw, 1);
		ClientConnection.writeMessage(3207, ms.ToArray(), null, null);
	}

	public static void MoneyTransfer (int uid, long amount)
	{
		MemoryStream ms = new MemoryStream ();
		BinaryWriter bw = new BinaryWriter ((Stream)ms);
		SerializationUtil.WriteInt(bw,uid);
		SerializationUtil.WriteLong(bw,amount);
		ClientConnection.writeMessage (52, ms.ToArray (), null, null);
	}

	public static void PaymentHistory()
	{
		MemoryStream ms = new MemoryStream ();
		BinaryWriter bw = new BinaryWriter ((Stream)ms);
		ClientConnection.writeMessage (101, ms.ToArray (), null, null);
	}
 
	public static void TransferHistory()
	{
		MemoryStream ms = new MemoryStream ();
		BinaryWriter bw = new BinaryWriter ((Stream)ms);
		ClientConnection.writeMessage (102, ms.ToArray (), null, null);
	}
}
