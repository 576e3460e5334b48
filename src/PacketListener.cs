/*
 * Dispatches one incoming server packet, by its numeric type, to the client's screens and shared
 * state. packetListened wraps the packet body in a MemoryStream and BinaryReader. It reads fields
 * through SerializationUtil in the exact order the sender wrote them, stores some results on
 * static Config fields, and hands data to scene singletons or to EnergyCount. Much of the UI work
 * is wrapped in ThreadControl.QueueOnMainThread after all reads are done, so those closures hold
 * plain locals rather than the reader, which is closed when the switch ends. Many branches choose
 * a target by comparing LockScene.currentScreen with scene names, so one packet type can carry a
 * different payload shape depending on which scene is open.
 */
using System;
using System.IO;
using System.Globalization;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;
using tofu.god.serialization;
using tofu.god.model;
using PathologicalGames;
/// <summary>
/// A class with only a static method: all state it touches lives in Config, EnergyCount and the
/// scene singletons, so packetListened is called with no instance.
/// </summary>
public class PacketListener
{
    /// <summary>
    /// Handles one packet; a null packet is only logged. The reader and stream are declared here
    /// and set only by branches that parse a body, so the cleanup after the switch closes whichever
    /// ones were created. Branches that never read the body leave both null and skip that cleanup.
    /// A case that returns early bypasses the cleanup, so it must return before it opens a stream,
    /// as the solo request and response cases do.
    /// </summary>
    public static void packetListened(Packet pack)
    {
        if (pack == null)
        {
            Debug.Log("Packet null");
            return;
        }

        MemoryStream memoryStream = null;
        BinaryReader UBus = null;
		// Type 21 is the only packet type left out of the trace line below; every other type is
		// logged with its number.
		if (pack.type == 21){
			
		}else{
			
			Debug.Log("Read <<<<<<< " + (int)pack.type);
		}
	
        // pack.type is copied to an int, so TofuCMD labels must be cast with (int) to match it,
        // and plain numeric labels such as 50000 and -200 can sit beside them.
        int pack_type = pack.type;

        switch (pack_type)
        {
            #region Login

            // Connection handshake. When Config.connectCount is 0, it only tells EnergyCount to
            // connect. On any other count, it saves the raw body to a file under ConfigSQL.path
            // and builds Config.sessionKey from the first six body bytes in a shuffled order.
            case (int)TofuCMD.CMD_CONNECTED:
                {
				
					if (Config.connectCount == 0){
						
						Debug.Log("server connected 1");
						EnergyCount.Instance.Connect();
						
					}else{
						
					
	               		// A fresh six-byte array replaces the old key before it is filled, so no
	               		// bytes from the previous key remain in it.
	               		Config.sessionKey = new byte[6];
	
	                    byte[] inits = pack.getBody();
	                    // The raw body is written to doBietLaGi.bytes before the key is built, so
	                    // the file holds the bytes in wire order, not in the shuffled key order.
	                    string path = ConfigSQL.path + "/doBietLaGi.bytes";
	
	                    ConfigPlatform.WriteAllBytes(path, inits);
	
	                    // Fixed permutation from body positions 0,1,2,3,4,5 to key slots
	                    // 0,3,4,1,5,2. Example: body bytes A B C D E F give key A D F B C E. The
	                    // body must hold at least six bytes, because each index is read directly.
	                    Config.sessionKey[0] = inits[0];
	                    Config.sessionKey[3] = inits[1];
	                    Config.sessionKey[4] = inits[2];
	                    Config.sessionKey[1] = inits[3];
	                    Config.sessionKey[5] = inits[4];
	                    Config.sessionKey[2] = inits[5];
						Debug.Log("server connected 2");
	                    // ConnectServerSuccess runs only after all six key bytes are set.
	                    EnergyCount.Instance.ConnectServerSuccess();
                	}	
                }
                break;
            case (int)TofuCMD.CMD_LOG_IN:
                {

				
                    // The login body is a single serialized User. The session id is taken from the
                    // packet header, not from the body.
                    memoryStream = new MemoryStream(pack.getBody());
                    UBus = new BinaryReader(memoryStream);
                    User user = (User)SerializationUtil.deserialize(UBus, typeof(User));
                    Config.sessionId = pack.sessionId;
                    Config.user = user;
                    Debug.Log("userId = " + Config.user.id + ", username = " + Config.user.name + ", sessionId = " + Config.sessionId);

                    // The reply is routed by the open scene. Each of the five login-type scenes
                    // gets the user id as a string through DataConfig, called directly rather than
                    // queued.
                    if (LockScene.currentScreen.Equals("LoginScreen"))
                    {
                        // Adding string.Empty turns the id into its string form before it is
                        // passed on.
                        LoginScreen.Instance.DataConfig(user.id + string.Empty);
                    }
                    else if (LockScene.currentScreen.Equals("MMainLoginScreen"))
                    {
                        MMainLoginScreen.Instance.DataConfig(user.id + string.Empty);
                    }
                    else if (LockScene.currentScreen.Equals("MSplash"))
                    {
                        MSplash.instance.DataConfig(user.id + string.Empty);
                    }else if (LockScene.currentScreen.Equals("MLoginScreen"))
                    {
                        MLoginScreen.instance.DataConfig(user.id + string.Empty);
                    }else if (LockScene.currentScreen.Equals("MRegisterScreen"))
                    {
                        MRegisterScreen.instance.DataConfig(user.id + string.Empty);
                    }
                    else if (LockScene.currentScreen.Equals("TienLenMienNamScreen")
                        || LockScene.currentScreen.Equals("TienLenMienNamDemLaScreen")
                        || LockScene.currentScreen.Equals("XamScreen")
                        || LockScene.currentScreen.Equals("TienLenMienBacScreen")
                        || LockScene.currentScreen.Equals("MauBinhScreen")
                        || LockScene.currentScreen.Equals("TaLaScreen")
                        || LockScene.currentScreen.Equals("XocDiaScreen")
                        || LockScene.currentScreen.Equals("BauCuaScreen")
                        || LockScene.currentScreen.Equals("LiengScreen") 
                        || LockScene.currentScreen.Equals("BaCayScreen"))
                    {
                        // A login that arrives while one of the ten game table scenes is open
                        // loads ManageTableScreen instead. This load is the only queued step in
                        // the login branch.
                        ThreadControl.QueueOnMainThread(() =>
                        {
                            LockScene.Instance.LoadLevel("ManageTableScreen");
                        });
                    }
                    else
                    {
                        // Any scene not named above, including scenes this chain does not know, is
                        // reloaded in place by a direct call.
                        LockScene.Instance.ReloadLevel();
                    }
                }
                break;
            case (int)TofuCMD.CMD_BALANCE_GET:
                {
                    memoryStream = new MemoryStream(pack.getBody());
                    UBus = new BinaryReader(memoryStream);
                    // The Balance object carries userId, gold, gem and vipPoint. The whole update
                    // below runs inside one queued action.
                    Balance userBalance = (Balance)SerializationUtil.deserialize(UBus, typeof(Balance));
                    Debug.Log("userId: " + userBalance.userId + "gem: " + userBalance.gem + "gold: " + userBalance.gold + "vip: " + userBalance.vipPoint);

                    ThreadControl.QueueOnMainThread(() =>
                    {
                        // The stored balance is replaced only when no user is logged in yet or the
                        // balance belongs to the current user. A balance for another player skips
                        // this block but still reaches the screen updates that follow.
                        if (Config.user == null || (Config.user != null && userBalance.userId == Config.user.id))
						{
							// Both last-gain values are reset on every accepted balance and set
							// only when gold or gem went up. Example: stored gold 1000 and gem 5,
							// new gold 1500 and gem 5, gives lastAddGold 500 and lastAddGem 0.
							// Because both are set together, a gold rise with gem falling from 5
							// to 3 makes lastAddGem -2.
							Config.lastAddGold = 0;
							Config.lastAddGem = 0;
							// While Config.balance is still null there is nothing to compare
							// against, so both gains stay zero.
							if (Config.balance != null)
							{							
								if (userBalance.gold > Config.balance.gold || userBalance.gem > Config.balance.gem)
								{
									Config.lastAddGold = userBalance.gold - Config.balance.gold;
									Config.lastAddGem = userBalance.gem - Config.balance.gem;
								}
							}
                            // The new object replaces the stored one, so the next balance packet
                            // is compared against these values.
                            Config.balance = userBalance;

                        }
                        // TienLenMienNamScreen, TienLenMienNamDemLaScreen, XamScreen and
                        // TienLenMienBacScreen all show the balance through
                        // TienLenBaseScreen.Instance. Each other game scene has its own method.
                        if (LockScene.currentScreen.Equals("TienLenMienNamScreen") || LockScene.currentScreen.Equals("TienLenMienNamDemLaScreen") || LockScene.currentScreen.Equals("XamScreen") || LockScene.currentScreen.Equals("TienLenMienBacScreen"))
                        {
                            TienLenBaseScreen.Instance.ShowBalancePlayer(userBalance);
                        }
                        else if (LockScene.currentScreen.Equals("MauBinhScreen"))
                        {
                            MauBinhScreen.Instance.ShowBalancePlayer(userBalance);
                        }
                        else if (LockScene.currentScreen.Equals("XocDiaScreen"))
                        {
                            XocDiaScreen.Instance.UpdateUserBalance(userBalance);
                        }
                        else if (LockScene.currentScreen.Equals("BauCuaScreen"))
                        {
                            BauCuaScreen.Instance.UpdateUserBalance(userBalance);
                        }
                        else if (LockScene.currentScreen.Equals("BaCayScreen"))
                        {
                            BaCayScreen.Instance.UpdateUserBalance(userBalance);	
                        }else if (LockScene.currentScreen.Equals("ListGameScreen"))
                        {
							// On the game list, gold is refreshed only while no LuckyPopup
							// instance exists.
							if (LuckyPopup.Instance == null)
							{
								ListGameScreen.Instance.UpdateGold();
							}
                        }
                        else if (LockScene.currentScreen.Equals("ManageTableScreen"))
                        {
                            ManageTableScreen.Instance.UpdateGold();
                        }else if (LockScene.currentScreen.Equals("TaLaScreen"))
                        {
                            TaLaScreen.Instance.ShowBalancePlayer(userBalance);
                        }else if (LockScene.currentScreen.Equals("LiengScreen"))
                        {
                           LiengScreen.Instance.ShowBalancePlayer(userBalance); 
                        }
                        // The UserInfo panel is refreshed for every balance packet, whatever the
                        // scene, as long as that panel exists.
                        if (UserInfo.Instance != null)
                        {
                            UserInfo.Instance.setBalance();
                        }
                   
                    });
                }
                break;
			// Numeric type with no TofuCMD name. The body is a single int balance, passed as a
			// bare number to the same screen methods the Balance packet uses. Only four scenes
			// react, and Config.balance is not touched.
			case 50000:
                memoryStream = new MemoryStream(pack.getBody());
                UBus = new BinaryReader(memoryStream);

                int myBalance = SerializationUtil.ReadInt(UBus);

                ThreadControl.QueueOnMainThread(() =>
                {
				
                if (LockScene.currentScreen.Equals("MauBinhScreen"))
                {
					        			
                    MauBinhScreen.Instance.ShowBalancePlayer(myBalance);
                }else if (LockScene.currentScreen.Equals("XocDiaScreen"))
                {
					
					
                    XocDiaScreen.Instance.UpdateUserBalance(myBalance);
                }else if (LockScene.currentScreen.Equals("BauCuaScreen"))
                {
                    BauCuaScreen.Instance.UpdateUserBalance(myBalance);	
                }
                else if (LockScene.currentScreen.Equals("BaCayScreen"))
                {
                    BaCayScreen.Instance.UpdateUserBalance(myBalance);	
                }

                });

			break;
            case (int)TofuCMD.CMD_RECONNECT:
                {
                    // Reconnect body order: User, current Table, Card array, current-turn player
                    // id, then extra fields whose presence depends on the table's domain. Each
                    // read starts where the previous one stopped, so the order below must match
                    // the sender.
                    memoryStream = new MemoryStream(pack.getBody());
                    UBus = new BinaryReader(memoryStream);
                    User user = (User)SerializationUtil.deserialize(UBus, typeof(User));

                    // A null user is only logged. Processing continues and stores it in
                    // Config.user.
                    if (user == null)
                    {
                        Debug.LogError("reconnect user null");
                    }
                    Config.sessionId = pack.sessionId;
                    Config.user = user;


                    // The table is stored globally before anything else reads it, because every
                    // domain check below goes through Config.currentTable.info.tid.domain.
                    Config.currentTable = (Table)SerializationUtil.deserialize(UBus, typeof(Table));

                    Array list = null;
                    // If the card array cannot be read, an exit notice made of the packet01 text
                    // with 151 appended is queued. The break then leaves the switch and skips the
                    // rest of the reconnect, while the cleanup after the switch still closes the
                    // reader.
                    try
                    {
                        list = SerializationUtil.deserializeArray(UBus, typeof(Card));
                    }
                    catch (Exception)
                    {
                        ThreadControl.QueueOnMainThread(() =>
                        {
                            ThongBao.Instance.ShowExit(LanguageManager.GetText("packet01") + 151);
                        });
                        break;
                    }

                    // The untyped Array is copied into a typed list for the reconnect calls.
                    List<Card> listCardReconnect = new List<Card>();
                    for (int i = 0; i < list.Length; i++)
                    {
                        listCardReconnect.Add((Card)list.GetValue(i));
                    }

                    // Read for every domain, because it sits in the stream before all
                    // domain-specific extras.
                    int currentTurnPlayerID = SerializationUtil.ReadInt(UBus);


                    int currentSecond = 0;
                    int[] playerIds = null;
                    int[] statePlayer = null;
                    // Only the 'binh' domain sends a countdown value and two int arrays, player
                    // ids and their states. For other domains, currentSecond stays 0 and both
                    // arrays stay null.
                    if (Config.currentTable.info.tid.domain.Equals("binh"))
                    {
                        currentSecond = SerializationUtil.ReadInt(UBus);
                        playerIds = SerializationUtil.deserializeIntArray(UBus);
                        statePlayer = SerializationUtil.deserializeIntArray(UBus);
                    }

                    long[] listMyBets = null;
                    // 'xocdia' and 'baucua' append the player's own bets as one long array.
                    if (Config.currentTable.info.tid.domain.Equals("xocdia") || Config.currentTable.info.tid.domain.Equals("baucua"))
                    {
                        listMyBets = SerializationUtil.deserializeLongArray(UBus);
                    }
					
					long myBetToBot = 0;
					long myBetGa = 0;
                    int[] listIdOppDanhBien = null;
                    long[] listAmountOfDanhBien = null;
                    int[] listIdKeCua = null;
                    long[] listAmountofKeCua = null;

                    // 'bacay' appends two longs, then four arrays read as id/amount pairs: ids and
                    // amounts for DanhBien, then ids and amounts for KeCua.
                    if (Config.currentTable.info.tid.domain.Equals("bacay"))
                    {
				        myBetToBot = SerializationUtil.ReadLong(UBus);
				        myBetGa = SerializationUtil.ReadLong(UBus);
		                
				        listIdOppDanhBien = SerializationUtil.deserializeIntArray(UBus);
				        listAmountOfDanhBien = SerializationUtil.deserializeLongArray(UBus);
                		listIdKeCua = SerializationUtil.deserializeIntArray(UBus);
                		listAmountofKeCua = SerializationUtil.deserializeLongArray(UBus);	 
                    }

		            int lanToConLai = 0; 
		            string theoAndUpbo = string.Empty;
		            // 'lieng' appends an int and a string. For other domains these stay 0 and
		            // empty.
		            if (Config.currentTable.info.tid.domain.Equals("lieng"))
                    {
				        lanToConLai = SerializationUtil.ReadInt(UBus);
				        theoAndUpbo = SerializationUtil.ReadString(UBus);
                    }
					
					Debug.Log(Config.currentTable.info.tid.domain);
					
                    // All scene and UI work for the reconnect is deferred into one queued action.
                    // It uses only the locals read above.
                    ThreadControl.QueueOnMainThread(() =>
                    {
					
                        // If a saved setup config file exists, it replaces Config.listConfigInfos.
                        // Entries are separated by '%', and each entry is split on '$' into key
                        // and value. Example: "a$1%b$2" gives {k=a, v=1} and {k=b, v=2}. Only the
                        // first two parts of an entry are used, so text after a second '$' is
                        // dropped.
                        string path = ConfigSQL.path + "/setupconfig.bytes";

                        if (ConfigPlatform.Exists(path))
                        {

                            string sText = ConfigPlatform.ReadAllText(path);

                            List<ConfigInfo> listConfig = new List<ConfigInfo>();
                            string[] cfs = sText.Split('%');
                            for (int i = 0; i < cfs.Length; i++)
                            {
                                ConfigInfo cf = new ConfigInfo();
                                string[] arrCF = cfs[i].Split('$');
                                cf.k = arrCF[0];
                                cf.v = arrCF[1];

                                listConfig.Add(cf);
                            }
                            // The list is parsed completely before Clear, so if parsing throws,
                            // the previous entries are still in place.
                            Config.listConfigInfos.Clear();
                            Config.listConfigInfos.AddRange(listConfig);

                            // The hotline is recomputed from the new entries and persisted to
                            // PlayerPrefs under the key "hotline".
                            Config.hotline = ConfigKeyInfo.getHotLineInfo();
                            PlayerPrefs.SetString("hotline", Config.hotline);
                        }


                        // The bundle version check runs on every reconnect, whether or not a
                        // config file was found.
                        LoadAssetFromAssetBundle.Instance.checkVersionBundle();
				
					
                        // When the player is not already on one of the ten game scenes, the
                        // table's domain picks the scene to load and Config.gameTID is set to
                        // match. When a game scene is already open, no scene is loaded.
                        if (!LockScene.currentScreen.Equals("TienLenMienNamScreen")
                            && !LockScene.currentScreen.Equals("TienLenMienNamDemLaScreen")
                            && !LockScene.currentScreen.Equals("XamScreen")
                            && !LockScene.currentScreen.Equals("TienLenMienBacScreen")
                            && !LockScene.currentScreen.Equals("MauBinhScreen")
                            && !LockScene.currentScreen.Equals("XocDiaScreen")
                            && !LockScene.currentScreen.Equals("BauCuaScreen")
                            && !LockScene.currentScreen.Equals("TaLaScreen")
                            && !LockScene.currentScreen.Equals("BaCayScreen")
                            && !LockScene.currentScreen.Equals("LiengScreen")
                            )
                        {
                            // Domain-to-scene map: tlmn, tldl, xam, tlmb, binh, xocdia, baucua,
                            // bacay, phom, lieng. A domain missing from this chain loads no scene
                            // and leaves gameTID unchanged.
                            if (Config.currentTable.info.tid.domain.Equals("tlmn"))
                            {
                                Config.gameTID = new TID(0, 3, "tlmn");
                                LockScene.Instance.LoadLevel("TienLenMienNamScreen");
                            }
                            else if (Config.currentTable.info.tid.domain.Equals("tldl"))
                            {
                                Config.gameTID = new TID(0, 3, "tldl");
                                LockScene.Instance.LoadLevel("TienLenMienNamDemLaScreen");
                            }
                            else if (Config.currentTable.info.tid.domain.Equals("xam"))
                            {
                                Config.gameTID = new TID(0, 3, "xam");
                                LockScene.Instance.LoadLevel("XamScreen");
                            }
                            else if (Config.currentTable.info.tid.domain.Equals("tlmb"))
                            {
                                Config.gameTID = new TID(0, 3, "tlmb");
                                LockScene.Instance.LoadLevel("TienLenMienBacScreen");
                            }
                            else if (Config.currentTable.info.tid.domain.Equals("binh"))
                            {
                                Config.gameTID = new TID(0, 3, "binh");
                                // For 'binh', reconnectType is 1 when this path loads the scene.
                                // The branch below sets -1 when the scene was already open.
                                MauBinhScreen.reconnectType = 1;
                                LockScene.Instance.LoadLevel("MauBinhScreen");
                            }
                            else if (Config.currentTable.info.tid.domain.Equals("xocdia"))
                            {
                                Config.gameTID = new TID(0, 3, "xocdia");
                                LockScene.Instance.LoadLevel("XocDiaScreen");
                            }
                            else if (Config.currentTable.info.tid.domain.Equals("baucua"))
                            {
								Config.gameTID = new TID(0, 3, "baucua");
								LockScene.Instance.LoadLevel("BauCuaScreen");
							}
							else if (Config.currentTable.info.tid.domain.Equals("bacay"))
                            {
								Config.gameTID = new TID(0, 3, "bacay");
								LockScene.Instance.LoadLevel("BaCayScreen");
							}
							else if (Config.currentTable.info.tid.domain.Equals("phom"))
                            {
								Config.gameTID = new TID(0, 3, "phom");
								LockScene.Instance.LoadLevel("TaLaScreen");
							}
							else if (Config.currentTable.info.tid.domain.Equals("lieng"))
                            {
								Config.gameTID = new TID(0, 3, "lieng");
								LockScene.Instance.LoadLevel("LiengScreen");
							}
                        }else{
						
						  // Already on a game scene: only the 'binh' domain changes state here.
						  if (Config.currentTable.info.tid.domain.Equals("binh"))
						  {
							MauBinhScreen.reconnectType = -1;
						}
						}
                       
                        // 'bacay' has its own reconnect entry that takes the bet fields read
                        // above. Every other domain goes through ShowReconnect, which receives the
                        // binh, xocdia/baucua and lieng extras, left null or default where they
                        // were not sent.
                        if (Config.currentTable.info.tid.domain.Equals("bacay"))
                        {
                            EnergyCount.Instance.ShowReconnectBaCay(Config.currentTable, listCardReconnect, myBetToBot, myBetGa, listIdOppDanhBien, listAmountOfDanhBien, listIdKeCua, listAmountofKeCua);
                        }else{
						
							EnergyCount.Instance.ShowReconnect(Config.currentTable, listCardReconnect, currentTurnPlayerID, currentSecond, playerIds, statePlayer, listMyBets, lanToConLai, theoAndUpbo);
						}
			

                    });
					// Called directly, outside the queued action, so it is not ordered after the
					// scene load queued above.
					EnergyCount.Instance.TaiXiuReconnect();
                }
                break;
            #endregion

            #region Fail

            case (int)TofuCMD.CMD_ERROR:

                {
                    memoryStream = new MemoryStream(pack.getBody());
                    UBus = new BinaryReader(memoryStream);
                    // The error body is an int code followed by a text message, and the code picks
                    // how the message is shown.
                    int errorCode = SerializationUtil.ReadInt(UBus);
                    string log = SerializationUtil.ReadString(UBus);

                    Debug.LogError("error code = " + errorCode + " log: " + log);

                    ThreadControl.QueueOnMainThread(() =>
                    {
                        // Every error plays the alert sound first, including codes that match no
                        // branch below.
                        SoundManager.Instance.alert();

                        // Code 0 shows the message in an info dialog.
                        if (errorCode == 0)
                        {

                            ThongBao.Instance.ShowInfo(log);
                        }
                        else if (errorCode == 100)
                        {

                            // Code 100 shows a toast and also resets the table list screen when it
                            // exists.
                            Toat.Instance.ShowToat(log);

                            if (ManageTableScreen.Instance != null)
                            {
                                ManageTableScreen.Instance.Reset();
                            }

                        }else if (errorCode == 19)
                        {

                            // Code 19 shows the message through ThongBao.ShowExit.
                            ThongBao.Instance.ShowExit(log);
                        }
                        else if (errorCode == 30)
                        {

                            // Code 30 is shown only on MSplash, through setServerMaintain. On
                            // other scenes it produces no message.
                            if (LockScene.currentScreen.Equals("MSplash"))
                            {
                                MSplash.Instance.setServerMaintain(log);
                            }
                        }
                        else if (errorCode == 5)
                        {
                            // Code 5 shows an info dialog on every scene. On SwitchGemScreen it
                            // also hides the LockScene object first.
                            if (LockScene.currentScreen.Equals("SwitchGemScreen"))
                            {
								LockScene.Instance.gameObject.SetActive(false);
								ThongBao.Instance.ShowInfo(log);
                            }
                            else
                            {
                                ThongBao.Instance.ShowInfo(log);
                            }
                        }
                        else if (errorCode == 60)
                        {
                            // Code 60 hides the LockScene object and then shows the message in an
                            // info dialog.
                            LockScene.Instance.gameObject.SetActive(false);
                            ThongBao.Instance.ShowInfo(log);

                        }
                        else if (errorCode == 63)
                        {

                            // Code 63 only shows a toast and leaves LockScene as it is.
                            Toat.Instance.ShowToat(log);

                        }
                        else if (errorCode == 40)
                        {
                            // Code 40 uses Toat2 while any of the ten game scenes is open, and
                            // Toat elsewhere. The same scene list is checked in other handlers in
                            // this method.
                            if (LockScene.currentScreen.Equals("MauBinhScreen")
                                || LockScene.currentScreen.Equals("TienLenMienBacScreen") 
                                || LockScene.currentScreen.Equals("TienLenMienNamDemLaScreen")
                                || LockScene.currentScreen.Equals("TienLenMienNamScreen")
                                || LockScene.currentScreen.Equals("TaLaScreen")
                                 || LockScene.currentScreen.Equals("XocDiaScreen")
                                 || LockScene.currentScreen.Equals("BauCuaScreen")
                                 || LockScene.currentScreen.Equals("XamScreen")
                                  || LockScene.currentScreen.Equals("LiengScreen")
                                  || LockScene.currentScreen.Equals("BaCayScreen")     
                                )
                            {
                                Toat2.Instance.ShowToat(log);
                            }
                            else
                            {

                                Toat.Instance.ShowToat(log);

                            }
						
                        }
                        else if (errorCode == 51)
                        {

                            // Code 51 shows the message through ShowInfoBuyGem.
                            ThongBao.Instance.ShowInfoBuyGem(log);

                        }
                        else if (errorCode == 101)
                        {
                            // Code 101 ignores the message text and calls AutoCreatTable on the
                            // table list screen.
                            ManageTableScreen.Instance.AutoCreatTable();

                        }
                        else if (errorCode == 102)
                        {

                            // Code 102 passes the message to EnergyCount.waitForTableKick.
                            EnergyCount.Instance.waitForTableKick(log);
                        }
                        else if (errorCode == 103)
                        {

                            // Code 103 hides LockScene and uses Toat. Codes 104, 105, 106 and 70
                            // do the same but use Toat2.
                            LockScene.Instance.gameObject.SetActive(false);

                            Toat.Instance.ShowToat(log);
                        }
                        else if (errorCode == 104)
                        {

                            LockScene.Instance.gameObject.SetActive(false);

                            Toat2.Instance.ShowToat(log);
                        }else if (errorCode == 105)
                        {

                            LockScene.Instance.gameObject.SetActive(false);

                            Toat2.Instance.ShowToat(log);
                        }else if (errorCode == 106)
                        {

                            LockScene.Instance.gameObject.SetActive(false);

                            Toat2.Instance.ShowToat(log);
                        }
						else if (errorCode == 70)
                        {

                            LockScene.Instance.gameObject.SetActive(false);

                            Toat2.Instance.ShowToat(log);
                        }
						
						// This check is separate from the code chain. A message equal to that
						// exact text also opens the buy-chip dialog, after whatever the matching
						// code branch above already showed.
						if (log.Equals("Bạn không đủ chip"))
						{
							ThongBao.Instance.ShowInfoBuyChip(log);
						}
                    });
                }
                break;
			// Numeric type with no TofuCMD name. The body is a single int: 1 shows the success
			// text, and any other value shows the error text, each in an auto-closing dialog.
			case -200:
				memoryStream = new MemoryStream(pack.getBody());
                UBus = new BinaryReader(memoryStream);
                int paymentresult = SerializationUtil.ReadInt(UBus);

                ThreadControl.QueueOnMainThread(() =>
                {
					if (paymentresult == 1)
					{
					
						ThongBao.Instance.ShowInfoAutoClose("Payment success");
					}else{
					
						ThongBao.Instance.ShowInfoAutoClose("Payment error");				
					}	
                });
				
			break;
            case (int)TofuCMD.CMD_PING:
                // In this packet, the header's sessionId field is compared with Config.pingCount
                // rather than used as a login session.
                Debug.Log("ping " + pack.sessionId);
                // A reply within 2 of Config.pingCount counts as on time. Example: with a counter
                // of 4, replies 2 through 6 are accepted, reset the counter and record a round
                // trip. A reply of 7 is off by 3 and triggers a reconnect.
                if (Mathf.Abs(pack.sessionId - Config.pingCount) <= 2)
                {
                    Config.pingCount = 0;
                    // The sample is the current Unix time in milliseconds minus
                    // EnergyCount.lastPing. Example: lastPing 1,000,000 and now 1,000,120 adds
                    // 120.
                    EnergyCount.pings.Add((long)DateTime.UtcNow.Subtract(new DateTime(1970, 1, 1)).TotalMilliseconds - EnergyCount.lastPing);
                    // Keeps the six newest samples: adding a seventh drops the oldest.
                    if (EnergyCount.pings.Count > 6)
                    {
                        EnergyCount.pings.RemoveAt(0);
                    }
                }
                else
                {
                    Debug.Log("cell reconnect from here: packetlisner 410 " + pack.sessionId + " " + Config.pingCount);
                    EnergyCount.Instance.Reconnect();
                }

                // A reply carrying 0 resets the counter, even after the reconnect above was
                // triggered.
                if (pack.sessionId == 0)
                {
                    Config.pingCount = 0;
                }
                break;

            // These three failure notices are accepted and ignored, and their bodies are never
            // read.
            case (int)TofuCMD.CMD_GET_TABLE_KICK_FAIL:
            case (int)TofuCMD.CMD_WAIT_FOR_KICK_FAIL:
            case (int)TofuCMD.CMD_QUICK_QUIT_FAIL:

            break;
            case (int)TofuCMD.CMD_BQSE_INFO:
                {
                    // A reader is opened but nothing is read. The cleanup after the switch closes
                    // it.
                    memoryStream = new MemoryStream(pack.getBody());
                    UBus = new BinaryReader(memoryStream);

                }
                break;
            // Accepted with no action.
            case (int)TofuCMD.CMD_TABLE_QUIT_BUOT_END:
                {
                }
                break;
            case (int)TofuCMD.CMD_JOIN_QUITABLE_STATUS:
                break;
            #endregion

            #region Game Playing

            case (int)TofuCMD.CMD_TABLE_JOIN:
                {
                    // The body shape depends on whose join this is, so the reader is opened before
                    // the check.
                    memoryStream = new MemoryStream(pack.getBody());
                    UBus = new BinaryReader(memoryStream);
                    Debug.Log("receive table join");
                    // Compares the sender's id with Config.user.tid.id to tell whether this is the
                    // local player's own join.
                    if (pack.from.id == Config.user.tid.id)
                    {
                        Debug.Log("self user");
                        // Own join: the body is a full Table, stored globally. If it deserializes
                        // to null, the break leaves the switch and no scene is loaded.
                        Config.currentTable = (Table)SerializationUtil.deserialize(UBus, typeof(Table));
                        if (Config.currentTable == null)
                            break;

                        // Queued ahead of the scene load below.
                        ThreadControl.QueueOnMainThread(() =>
                        {
                            EnergyCount.Instance.OffHoaDao();
                        });

                   
                        // The scene is chosen from the locally selected game in Config.gameTID,
                        // not from the received table's domain. A domain missing from this chain
                        // loads nothing.
                        if (Config.gameTID.domain.Equals("tlmn"))
                        {
							
							ThreadControl.QueueOnMainThread(() =>
							{
                            LockScene.Instance.LoadLevel("TienLenMienNamScreen");
							});
                        }
                        else if (Config.gameTID.domain.Equals("tldl"))
                        {
							ThreadControl.QueueOnMainThread(() =>
							{
                            LockScene.Instance.LoadLevel("TienLenMienNamDemLaScreen");
							});
                        }
                        
						else if (Config.gameTID.domain.Equals("xam"))
                        {
						
							ThreadControl.QueueOnMainThread(() =>
							{
                            LockScene.Instance.LoadLevel("XamScreen");
							});
                        }else if (Config.gameTID.domain.Equals("tlmb"))
                        {
						
							ThreadControl.QueueOnMainThread(() =>
							{
                            LockScene.Instance.LoadLevel("TienLenMienBacScreen");
							});
                        }
                        else if (Config.gameTID.domain.Equals("binh"))
                        {
							
							ThreadControl.QueueOnMainThread(() =>
							{
                            LockScene.Instance.LoadLevel("MauBinhScreen");
							});
                        }
						 else if (Config.gameTID.domain.Equals("bacay"))
                        {
								
							ThreadControl.QueueOnMainThread(() =>
							{
                            LockScene.Instance.LoadLevel("BaCayScreen");
							});
                        }else if (Config.gameTID.domain.Equals("phom"))
                        {
						
							ThreadControl.QueueOnMainThread(() =>
							{
                            LockScene.Instance.LoadLevel("TaLaScreen");
							});
                        }else if (Config.gameTID.domain.Equals("xocdia"))
                        {
						
							ThreadControl.QueueOnMainThread(() =>
							{
                            LockScene.Instance.LoadLevel("XocDiaScreen");
							});
                        }else if (Config.gameTID.domain.Equals("baucua"))
                        {
						
							ThreadControl.QueueOnMainThread(() =>
							{
                            LockScene.Instance.LoadLevel("BauCuaScreen");
							});
                        }else if (Config.gameTID.domain.Equals("lieng"))
                        {
							ThreadControl.QueueOnMainThread(() =>
							{
                            LockScene.Instance.LoadLevel("LiengScreen");
							});
                        }
                    }
                    else
                    {
                        Debug.Log("other user join");
                        // Another player's join: the body is a MatchPlayer, handed to
                        // EnergyCount.Joining directly rather than queued.
                        MatchPlayer UPlayer = (MatchPlayer)SerializationUtil.deserialize(UBus, typeof(MatchPlayer));
                        EnergyCount.Instance.Joining(UPlayer);
                    }

                }
                break;
            case (int)TofuCMD.CMD_TABLE_START:
                {
                    memoryStream = new MemoryStream(pack.getBody());
                    UBus = new BinaryReader(memoryStream);

                    // These defaults remain if a read fails. TableStart below still runs with
                    // them, because the catch only logs the stack trace.
                    int firstUid = 0;
                    Card[] listCardTam = null;
                    int[] listHono = null;
                    try
                    {
                        // Body order: first player id, the dealt cards, then per-domain extras: an
                        // int array for 'binh' and an int rate for 'phom'.
                        firstUid = SerializationUtil.ReadInt(UBus);

                        Array list = SerializationUtil.deserializeArray(UBus, typeof(Card));

                        listCardTam = new Card[list.Length];
                        for (int i = 0; i < list.Length; i++)
                        {
                            listCardTam[i] = (Card)list.GetValue(i);
                        }



                        if (Config.currentTable.info.tid.domain.Equals("binh"))
                        {
                            listHono = SerializationUtil.deserializeIntArray(UBus);
                        }

                        if (Config.currentTable.info.tid.domain.Equals("phom"))
                        {
                            int maxRate = SerializationUtil.ReadInt(UBus);
                            // For 'phom', the rate is applied right away, inside the try and
                            // before TableStart.
                            EnergyCount.Instance.ActiveCuocLon(maxRate);
                        }
                    }
                    catch (Exception e)
                    {
                        Debug.LogError(e.StackTrace);
                    }
                    EnergyCount.Instance.TableStart(firstUid, listCardTam, listHono);
                }
                break;
            case (int)TofuCMD.CMD_MATCH_XAM:
                {
                    memoryStream = new MemoryStream(pack.getBody());
                    UBus = new BinaryReader(memoryStream);
                    // The body is a single player id, passed to ShowBaoXam.
                    int uid = SerializationUtil.ReadInt(UBus);
                    EnergyCount.Instance.ShowBaoXam(uid);
                }
                break;
            case (int)TofuCMD.CMD_CARD_OPEN:
                {
                    memoryStream = new MemoryStream(pack.getBody());
                    UBus = new BinaryReader(memoryStream);
                    // The body is a single player id, passed to ShowMatchXam.
                    int uid = SerializationUtil.ReadInt(UBus);
                    EnergyCount.Instance.ShowMatchXam(uid);
                }
                break;
            case (int)TofuCMD.CMD_TIMEOUT:
                {
                    // A timeout has no body. The sender id in the header is the player whose turn
                    // is shown.
                    int turn = pack.from.id;
                    EnergyCount.Instance.ShowTurn(turn);
                }
                break;
            case (int)TofuCMD.CMD_PASS:
                {
                    memoryStream = new MemoryStream(pack.getBody());
                    UBus = new BinaryReader(memoryStream);
                    // On TaLaScreen, a pass carries a drawn card for the sender. On other scenes
                    // the body is not read and only the pass is shown.
                    if (LockScene.currentScreen.Equals("TaLaScreen"))
                    {
                        Card card = (Card)SerializationUtil.deserialize(UBus, typeof(Card));
                        TaLaScreen.Instance.bocBai(card, pack.from.id);
                    }
                    else
                    {
                        EnergyCount.Instance.ShowPass(pack.from.id);
                    }
                }
                break;
            case (int)TofuCMD.CMD_MATCH_CAST:
                {
                    memoryStream = new MemoryStream(pack.getBody());
                    UBus = new BinaryReader(memoryStream);
                    // The payload depends on the open scene. MauBinh reads nothing. The four
                    // TienLenBaseScreen scenes read a card array and then a cast type. TaLa reads
                    // one card. Lieng reads a long amount and then an int cast type. Other scenes
                    // ignore the packet.
                    if (LockScene.currentScreen.Equals("MauBinhScreen"))
                    {
                        EnergyCount.Instance.ReceiveMatchCast(pack.from.id);
                    }
                    else if (LockScene.currentScreen.Equals("TienLenMienNamScreen") || LockScene.currentScreen.Equals("TienLenMienNamDemLaScreen") || LockScene.currentScreen.Equals("XamScreen") || LockScene.currentScreen.Equals("TienLenMienBacScreen"))
                    {
                        Array list = SerializationUtil.deserializeArray(UBus, typeof(Card));
                        List<Card> listCard = new List<Card>();
                        for (int i = 0; i < list.Length; i++)
                        {
                            listCard.Add((Card)list.GetValue(i));
                        }

                        int typeCast = SerializationUtil.ReadInt(UBus);
                        Debug.Log("typeCast " + typeCast);
                        EnergyCount.Instance.ShowAction(pack.from.id, listCard, typeCast);
                    }
                    else if (LockScene.currentScreen.Equals("TaLaScreen"))
                    {
                        Card card = (Card)SerializationUtil.deserialize(UBus, typeof(Card));
                        TaLaScreen.Instance.ShowAction(pack.from.id, card);
                    }
					else if (LockScene.currentScreen.Equals("LiengScreen"))
                    {
						long amountLast = SerializationUtil.ReadLong(UBus);
                        int typeCast = SerializationUtil.ReadInt(UBus);
                        EnergyCount.Instance.ShowActionLieng(pack.from.id, amountLast, typeCast);
                    }
                #endregion
                }
                break;
            //começo TaLa

            case (int)TofuCMD.CMD_MATCH_AN:
                {
                    memoryStream = new MemoryStream(pack.getBody());
                    UBus = new BinaryReader(memoryStream);
                    // The body is one card. The call also passes the sender and receiver ids from
                    // the header.
                    Card card = (Card)SerializationUtil.deserialize(UBus, typeof(Card));
                    TaLaScreen.Instance.An(card, pack.from.id, pack.to.id);
                }
                break;
            case (int)TofuCMD.CMD_MATCH_CHANGE:
                {
                    memoryStream = new MemoryStream(pack.getBody());
                    UBus = new BinaryReader(memoryStream);

                    // Body order: a card, then two card ids, all forwarded to SwitchCard.
                    Card card = (Card)SerializationUtil.deserialize(UBus, typeof(Card));
                    int cardId1 = SerializationUtil.ReadInt(UBus);
                    int cardId2 = SerializationUtil.ReadInt(UBus);
                    TaLaScreen.Instance.SwitchCard(card, cardId1, cardId2);
                }
                break;
            case (int)TofuCMD.CMD_PLAYER_MATCH_HAU:
                {
                    memoryStream = new MemoryStream(pack.getBody());
                    UBus = new BinaryReader(memoryStream);
                    // Three ints in order: target id, quit type, amount change.
                    int to = SerializationUtil.ReadInt(UBus);
                    int typeQuit = SerializationUtil.ReadInt(UBus);
                    int amountChange = SerializationUtil.ReadInt(UBus);
                    EnergyCount.Instance.ShowMatchSteal(to, typeQuit, amountChange);
                }
                break;
            case (int)TofuCMD.CMD_TABLE_DEAL:
                {
                    memoryStream = new MemoryStream(pack.getBody());
                    UBus = new BinaryReader(memoryStream);
                    // Body order: dealt cards, the ids of the players dealt to, then a deal type.
                    // The cards and ids go to BaCayScreen if it exists.
                    Array list = SerializationUtil.deserializeArray(UBus, typeof(Card));
                    List<Card> listCardBaCay = new List<Card>();
                    for (int i = 0; i < list.Length; i++)
                    {
                        listCardBaCay.Add((Card)list.GetValue(i));
                    }

                    int[] listIdDuocChiaBai = SerializationUtil.deserializeIntArray(UBus);
                    int typeDeal = SerializationUtil.ReadInt(UBus);

                    ThreadControl.QueueOnMainThread(() =>
                    {

                        if (BaCayScreen.Instance != null)
                        {
                            BaCayScreen.Instance.ReceiveMatchDeal(listCardBaCay, listIdDuocChiaBai);
                        }
                    });
                }
                break;
            case (int)TofuCMD.CMD_MATCH_HA:
                {
                    memoryStream = new MemoryStream(pack.getBody());
                    UBus = new BinaryReader(memoryStream);

                    // The body is a HandPhom array. The sender id from the header tells whose
                    // hands are shown.
                    Array list = SerializationUtil.deserializeArray(UBus, typeof(HandPhom));

                    List<HandPhom> listHandPhom = new List<HandPhom>();
                    for (int i = 0; i < list.Length; i++)
                    {
                        listHandPhom.Add((HandPhom)list.GetValue(i));
                    }
                    TaLaScreen.Instance.showHaBai(listHandPhom, pack.from.id);
                }
                break;
            case (int)TofuCMD.CMD_MATCH_U:
                {
                    memoryStream = new MemoryStream(pack.getBody());
                    UBus = new BinaryReader(memoryStream);
                    // Same body shape as CMD_MATCH_HA, but delivered to GuiThanhCong.
                    Array list = SerializationUtil.deserializeArray(UBus, typeof(HandPhom));
                    List<HandPhom> listHandPhom = new List<HandPhom>();
                    for (int i = 0; i < list.Length; i++)
                    {
                        listHandPhom.Add((HandPhom)list.GetValue(i));
                    }
                    TaLaScreen.Instance.GuiThanhCong(listHandPhom, pack.from.id);
                }
                break;
            case (int)TofuCMD.CMD_MATCH_WIN:
                {
                    memoryStream = new MemoryStream(pack.getBody());
                    UBus = new BinaryReader(memoryStream);
                    // Two ints in order: match type, then win type.
                    int typeMatch = SerializationUtil.ReadInt(UBus);
                    int typeWin = SerializationUtil.ReadInt(UBus);
                    EnergyCount.Instance.ShowMatchWin(typeMatch, typeWin);
                }
                break;
            case (int)TofuCMD.CMD_MATCH_END:
                {
                    memoryStream = new MemoryStream(pack.getBody());
                    UBus = new BinaryReader(memoryStream);
                    // The result payload depends on the open scene. MauBinh reads one BinhResult.
                    // XocDia and BauCua each read the next session id, an int result array and a
                    // long amount array. BaCay reads one result object. TaLa and Lieng read player
                    // results and then hands, and both go to tableEndTL.
                    if (LockScene.currentScreen.Equals("MauBinhScreen"))
                    {
                        BinhResult mBinhResult = (BinhResult)SerializationUtil.deserialize(UBus, typeof(BinhResult));
                        EnergyCount.Instance.GetMatchResult(mBinhResult);
                    }
                    else if (LockScene.currentScreen.Equals("XocDiaScreen"))
                    {
                        int nextSessionId = SerializationUtil.ReadInt(UBus);
                        int[] listBoKetQua = SerializationUtil.deserializeIntArray(UBus);
                        long[] listAmount = SerializationUtil.deserializeLongArray(UBus);
                        Debug.Log("MATCH_END XocDiaScreenXocDiaScreenXocDiaScreen");
                        XocDiaScreen.Instance.ReceiveMatchEnd(nextSessionId, listBoKetQua, listAmount);
                    }
                    else if (LockScene.currentScreen.Equals("BauCuaScreen"))
                    {
                        int nextSessionId = SerializationUtil.ReadInt(UBus);
                        int[] listBoKetQua = SerializationUtil.deserializeIntArray(UBus);
                        long[] listAmount = SerializationUtil.deserializeLongArray(UBus);
                        Debug.Log("MATCH_END XocDiaScreenXocDiaScreenXocDiaScreen");
                        BauCuaScreen.Instance.ReceiveMatchEnd(nextSessionId, listBoKetQua, listAmount);
                    }
                    else if (LockScene.currentScreen.Equals("BaCayScreen"))
                    {
                        MatchPlayerResultBaCay tableResult = (MatchPlayerResultBaCay)SerializationUtil.deserialize(UBus, typeof(MatchPlayerResultBaCay));
                        BaCayScreen.Instance.ReceiveMatchEnd(tableResult);
                    }
                    else if (LockScene.currentScreen.Equals("TaLaScreen"))
                    {
                        // The player results are copied into an array sized from the received
                        // Array, then the same local is reused to read the hands.
                        Array listUser = SerializationUtil.deserializeArray(UBus, typeof(MatchPlayerResult));
                        MatchPlayerResult[] listPlayerResult = new MatchPlayerResult[listUser.Length];
                        for (int i = 0; i < listUser.Length; i++)
                        {
                            listPlayerResult[i] = (MatchPlayerResult)listUser.GetValue(i);
                        }

                        listUser = SerializationUtil.deserializeArray(UBus, typeof(Hand));
                        List<Hand> listHand = new List<Hand>();
                        for (int i = 0; i < listUser.Length; i++)
                        {
                            listHand.Add((Hand)listUser.GetValue(i));
                        }

                        EnergyCount.Instance.tableEndTL(listPlayerResult, listHand);
                    }
                    else if (LockScene.currentScreen.Equals("LiengScreen"))
                    {
                        Array listUser = SerializationUtil.deserializeArray(UBus, typeof(MatchPlayerResult));
                        MatchPlayerResult[] listPlayerResult = new MatchPlayerResult[listUser.Length];
                        for (int i = 0; i < listUser.Length; i++)
                        {
                            listPlayerResult[i] = (MatchPlayerResult)listUser.GetValue(i);
                        }

                        listUser = SerializationUtil.deserializeArray(UBus, typeof(Hand));
                        List<Hand> listHand = new List<Hand>();
                        for (int i = 0; i < listUser.Length; i++)
                        {
                            listHand.Add((Hand)listUser.GetValue(i));
                        }

                        EnergyCount.Instance.tableEndTL(listPlayerResult, listHand);
                    }
                    else
                    {
                        // Fallback for any scene not matched above, so on such a scene the body
                        // must hold TienLenPlayerResult entries followed by hands.
                        Array list = SerializationUtil.deserializeArray(UBus, typeof(TienLenPlayerResult));
                        TienLenPlayerResult[] listPlayerResult = new TienLenPlayerResult[list.Length];
                        for (int i = 0; i < list.Length; i++)
                        {
                            listPlayerResult[i] = (TienLenPlayerResult)list.GetValue(i);
                        }

                        list = SerializationUtil.deserializeArray(UBus, typeof(Hand));
                        List<Hand> listHand = new List<Hand>();
                        for (int i = 0; i < list.Length; i++)
                        {
                            listHand.Add((Hand)list.GetValue(i));
                        }
                        EnergyCount.Instance.TableEnd(listPlayerResult, listHand);
                    }

                }
                break;
            case (int)TofuCMD.CMD_DK_QUIT:
                {
                    memoryStream = new MemoryStream(pack.getBody());
                    UBus = new BinaryReader(memoryStream);
                    // The target player id comes from the body here. CMD_QUIT and CMD_FORCE_QUIT
                    // take it from the header's sender id instead.
                    int to = SerializationUtil.ReadInt(UBus);
                    EnergyCount.Instance.ShowDKQuit(to);
                }
                break;
            case (int)TofuCMD.CMD_QUIT:
                {
                    Debug.Log("receive player quit");
                    int to = pack.from.id;
                    EnergyCount.Instance.ShowQuit(to);

                }
                break;
			case (int)TofuCMD.CMD_FORCE_QUIT:
                {
                    Debug.LogError("receive player force quit");
                    // Same shape as a normal quit, but logged as an error and routed to
                    // ShowForceQuit.
                    int to = pack.from.id;
                    EnergyCount.Instance.ShowForceQuit(to);
                }
                break;
            case (int)TofuCMD.CMD_PLAYER_MASTER:
                {
                    // The sender id from the header is passed to EnergyCount.Master.
                    int to = pack.from.id;
                    EnergyCount.Instance.Master(to);
                }
                break;
            // Accepted with no action.
            case (int)TofuCMD.CMD_REQUEST_JOIN2:
                break;


            #region User Info


            case (int)TofuCMD.CMD_USER_CHANGED_INFO:
                {
                    // There is no body. It only notifies UserInfo if that panel exists.
                    ThreadControl.QueueOnMainThread(() =>
                    {
                        if (UserInfo.Instance != null)
                        {
                            UserInfo.Instance.changeInfoSuccess();
                        }
                    });
                }
                break;
            case (int)TofuCMD.CMD_USER_WIN_CONTINOUS:
                {
                    memoryStream = new MemoryStream(pack.getBody());
                    UBus = new BinaryReader(memoryStream);
                    // Two ints, victory then streak, inserted in that order into the packet02
                    // text.
                    int victory = SerializationUtil.ReadInt(UBus);
                    int streak = SerializationUtil.ReadInt(UBus);


                    ThreadControl.QueueOnMainThread(() =>
                    {
                        ThongBao.Instance.ShowInfo(string.Format(LanguageManager.GetText("packet02"), victory, streak));
                    });
                }
                break;
            case (int)TofuCMD.CMD_QUIT_TABLE_PLAYING:
                {
                    memoryStream = new MemoryStream(pack.getBody());
                    UBus = new BinaryReader(memoryStream);
                    // Body order: a message string, then a TableInfo. Handled directly, not
                    // queued, and only the game list or table list screen reacts.
                    string message = SerializationUtil.ReadString(UBus);
                    TableInfo table = (TableInfo)SerializationUtil.deserialize(UBus, typeof(TableInfo));
                    if (LockScene.currentScreen.Equals("ListGameScreen"))
                    {
						
						ListGameScreen.Instance.ShowQuickJoin(message, table);
						
                    }
					else if (LockScene.currentScreen.Equals("ManageTableScreen") && ManageTableScreen.Instance != null)
					{ 
						
						 ManageTableScreen.Instance.ShowQuickJoin(message, table);
					}
                }
                break;

            case (int)TofuCMD.CMD_TOP_USERS:
                {
                    memoryStream = new MemoryStream(pack.getBody());
                    UBus = new BinaryReader(memoryStream);
                    // The list goes to UserInfo, which is then asked to sort it by total wins.
                    Array list = SerializationUtil.deserializeArray(UBus, typeof(UserGameStat));

                    List<UserGameStat> listUserGameStat = new List<UserGameStat>();
                    for (int i = 0; i < list.Length; i++)
                    {
                        listUserGameStat.Add((UserGameStat)list.GetValue(i));
                    }
                    ThreadControl.QueueOnMainThread(() =>
                    {
                        if (UserInfo.Instance != null)
                        {
                            UserInfo.Instance.getListUserGameStat(listUserGameStat);
                            UserInfo.Instance.sortTotalWin();
                        }
                    });
                }
                break;

            case (int)TofuCMD.CMD_CHAT_EMOTION:
                {
                    memoryStream = new MemoryStream(pack.getBody());
                    UBus = new BinaryReader(memoryStream);
                    // Body order: chat text, then an emotion code. Empty text skips the chat
                    // bubble and -1 skips the icon, so one packet can show both, either or
                    // neither.
                    string s = SerializationUtil.ReadString(UBus);
                    int typeEmo = SerializationUtil.ReadInt(UBus);
                    if (!s.Equals(string.Empty))
                    {
						
						EnergyCount.Instance.Chat(s, pack.from.id);
                    }
                    if (typeEmo != -1)
                    {
                        EnergyCount.Instance.EmotionIcon(typeEmo, pack.from.id);
                    }

                }
                break;

            case (int)TofuCMD.CMD_LIST_MAIL:
                {
                    memoryStream = new MemoryStream(pack.getBody());
                    UBus = new BinaryReader(memoryStream);

                    // Body order: a mail list, a friend request list, then a string array. All
                    // three are delivered together to MailPopup if it exists.
                    Array list = SerializationUtil.deserializeArray(UBus, typeof(Mail));
                    List<Mail> listUserMail = new List<Mail>();
                    for (int i = 0; i < list.Length; i++)
                    {
                        listUserMail.Add((Mail)list.GetValue(i));
                    }

                    list = SerializationUtil.deserializeArray(UBus, typeof(Friend));
                    List<Friend> listFriendRequests = new List<Friend>();
                    for (int i = 0; i < list.Length; i++)
                    {
                        listFriendRequests.Add((Friend)list.GetValue(i));
                    }
                    string[] theCao = SerializationUtil.deserializeStringArray(UBus);

                    ThreadControl.QueueOnMainThread(() =>
                    {
                        if (MailPopup.Instance != null)
                        {
                            MailPopup.Instance.ReceiveMail(listUserMail, listFriendRequests, theCao);
                        }
                    });
                }
                break;

            case (int)TofuCMD.CMD_COUNT_NEW_MAIL:
                {
                    memoryStream = new MemoryStream(pack.getBody());
                    UBus = new BinaryReader(memoryStream);
                    int countMail = SerializationUtil.ReadInt(UBus);
                    if (LockScene.currentScreen.Equals("ListGameScreen"))
                    {
                        ThreadControl.QueueOnMainThread(() =>
                        {
                        });
                    }
                }
                break;

            case (int)TofuCMD.CMD_ALARM_NEW_MAIL:
                {
                    memoryStream = new MemoryStream(pack.getBody());
                    UBus = new BinaryReader(memoryStream);
                    // Only alarm type 3 shows a dialog, and it shows the fixed packet03 text
                    // rather than the received message.
                    int type = SerializationUtil.ReadInt(UBus);
                    string alarmMessage = SerializationUtil.ReadString(UBus);
                    if (type == 3)
                    {
                        ThreadControl.QueueOnMainThread(() =>
                        {
                            ThongBao.Instance.ShowInfo(LanguageManager.GetText("packet03"));
                        });
                    }
                }
                break;

            case (int)TofuCMD.CMD_ANNOUNCEMENT:
                {
                    memoryStream = new MemoryStream(pack.getBody());
                    UBus = new BinaryReader(memoryStream);

                    // Announcements are delivered to Announecement only if an instance exists.
                    Array list = SerializationUtil.deserializeArray(UBus, typeof(AnnouncementModel));
                    List<AnnouncementModel> listAnnouncement = new List<AnnouncementModel>();
                    for (int i = 0; i < list.Length; i++)
                    {
                        listAnnouncement.Add((AnnouncementModel)list.GetValue(i));
                    }

                    ThreadControl.QueueOnMainThread(() =>
                    {
                        if (Announecement.Instance != null)
                        {
                            Announecement.Instance.StartAnnounecement(listAnnouncement);
                        }
                    });
                }
                break;
            case (int)TofuCMD.CMD_GIFT_USED:
                {
                    memoryStream = new MemoryStream(pack.getBody());
                    UBus = new BinaryReader(memoryStream);
                    Gift gift = (Gift)SerializationUtil.deserialize(UBus, typeof(Gift));
                    ThreadControl.QueueOnMainThread(() =>
                    {
                        ThongBao.Instance.ShowInfo(LanguageManager.GetText("packet04"));
                    });
                }
                break;

            case (int)TofuCMD.CMD_VIP_REGISTER_RESULT:
                {
                    memoryStream = new MemoryStream(pack.getBody());
                    UBus = new BinaryReader(memoryStream);
                    // Config.user is replaced as soon as the packet is read. The VipScreen check
                    // also happens now, not when the queued action runs.
                    Config.user = (User)SerializationUtil.deserialize(UBus, typeof(User));
                    Gift giftVipReceive = (Gift)SerializationUtil.deserialize(UBus, typeof(Gift));

                    if (LockScene.currentScreen.Equals("VipScreen"))
                    {
                        ThreadControl.QueueOnMainThread(() =>
                        {
                            VipScreen.Instance.VipRegiterSuccess();
                        });
                    }
                }
                break;

            case (int)TofuCMD.CMD_GIFT_DAILY_RECEIVE:
                memoryStream = new MemoryStream(pack.getBody());
                UBus = new BinaryReader(memoryStream);

                // The daily gift list is handed whole to ThongBao.ReceiveDailyGold.
                Array listGift = SerializationUtil.deserializeArray(UBus, typeof(Gift));
                List<Gift> listGifts = new List<Gift>();
                for (int i = 0; i < listGift.Length; i++)
                {
                    listGifts.Add((Gift)listGift.GetValue(i));
                }

                ThreadControl.QueueOnMainThread(() =>
                {
                    ThongBao.Instance.ReceiveDailyGold(listGifts);
                });
                break;
            #endregion

            case (int)TofuCMD.CMD_CHIP_BONUS:
                {

                    memoryStream = new MemoryStream(pack.getBody());
                    UBus = new BinaryReader(memoryStream);
                    int chipBonus = SerializationUtil.ReadInt(UBus);

                    ThreadControl.QueueOnMainThread(() =>
                    {
                        // The bonus is shown only when positive. It is formatted with "N0" under
                        // vi-VN, which groups thousands with dots and shows no decimals, so
                        // 1500000 becomes 1.500.000.
                        if (chipBonus > 0)
                        {
                            ThongBao.Instance.ShowInfoChipBonus(String.Format(LanguageManager.GetText("packet05"), chipBonus.ToString("N0", new CultureInfo("vi-VN"))));
                        }
                    });
                }
                break;

            case (int)TofuCMD.CMD_CHECK_VERSION:
                {
                    memoryStream = new MemoryStream(pack.getBody());
                    UBus = new BinaryReader(memoryStream);

                    // Five fields in order: update status, server version, link, change log,
                    // message. All go unchanged to receiveClientVersion.
                    int updateStatus = SerializationUtil.ReadInt(UBus);
                    int verCurServer = SerializationUtil.ReadInt(UBus);
                    string linkVersion = SerializationUtil.ReadString(UBus);
                    string infoChangeLog = SerializationUtil.ReadString(UBus);
                    string messageVersion = SerializationUtil.ReadString(UBus);
                    

                    ThreadControl.QueueOnMainThread(() =>
                    {
                        EnergyCount.Instance.receiveClientVersion(updateStatus, verCurServer, linkVersion, infoChangeLog, messageVersion);
                    });
                }
                break;
            case (int)TofuCMD.CMD_GET_TOKEN:
                {
                    memoryStream = new MemoryStream(pack.getBody());
                    UBus = new BinaryReader(memoryStream);
                    // Four fields in order: the iOS flag, the Android flag, a token string and an
                    // authentication type.
                    int allowIOS = SerializationUtil.ReadInt(UBus);
                    int allowAndroid = SerializationUtil.ReadInt(UBus);
                    string authenToken = SerializationUtil.ReadString(UBus);
                    int authenType = SerializationUtil.ReadInt(UBus);

                    // isNewGuess is true only when both the Android flag and the authentication
                    // type are 0.
                    MMainLoginScreen.isNewGuess = allowAndroid == 0 && authenType == 0;
                    App360Plugin.Instance.getAuthenInfo(allowIOS, allowAndroid);
                }
                break;
			case (int)TofuCMD.CMD_CHECK_CHANGE_NAME_RESULT:
                {
                    memoryStream = new MemoryStream(pack.getBody());
                    UBus = new BinaryReader(memoryStream);
                    // The result int is passed to createNameSuccess on the main login screen.
                    int creatNameResult = SerializationUtil.ReadInt(UBus);
                    ThreadControl.QueueOnMainThread(() =>
                    {
						MMainLoginScreen.instance.createNameSuccess(creatNameResult);
					});
				}
				break;
            case (int)TofuCMD.CMD_AUTHEN_FAIL:
                {
                    memoryStream = new MemoryStream(pack.getBody());
                    UBus = new BinaryReader(memoryStream);
                    string response = SerializationUtil.ReadString(UBus);
                    Debug.Log("authen fail = " + response);
					// Failure text goes to whichever of the four login-type scenes is open, by a
					// direct call. On any other scene it is dropped.
					if (LockScene.currentScreen.Equals("MSplash"))
                    {
                         MSplash.instance.authenFail(response);

                    }else if (LockScene.currentScreen.Equals("MMainLoginScreen"))
                    {
                        MMainLoginScreen.instance.authenFail(response);

                    }else if (LockScene.currentScreen.Equals("MLoginScreen"))
                    {
                        MLoginScreen.instance.authenFail(response);

                    }else if (LockScene.currentScreen.Equals("MRegisterScreen"))
                    {
                        MRegisterScreen.instance.authenFail(response);

                    }
                }
                break;
            case (int)TofuCMD.CMD_REGISTER_RESULT:
                {
                    memoryStream = new MemoryStream(pack.getBody());
                    UBus = new BinaryReader(memoryStream);
                    // Body order: result int, then user id string. On the register scene it is
                    // handled immediately. Elsewhere it is queued to UserInfo, if that panel
                    // exists.
                    int regisResult = SerializationUtil.ReadInt(UBus);
                    string uid = SerializationUtil.ReadString(UBus);
					
					if (LockScene.currentScreen.Equals("MRegisterScreen"))
					{
						MRegisterScreen.Instance.regisSuccess(regisResult,uid);
					}else{
						ThreadControl.QueueOnMainThread(() =>
                    {
						if (UserInfo.Instance != null)
						{
							UserInfo.Instance.regisMegaIdSuccess(regisResult,uid);
						}
					});
					}
                }
                break;
            case (int)TofuCMD.CMD_GET_SETUP_CONFIGS:
                {
                    memoryStream = new MemoryStream(pack.getBody());
                    UBus = new BinaryReader(memoryStream);
                    // A config version number followed by the entries. Both are handed to
                    // EnergyCount.receiveSetupConfig.
                    int versionConfig = SerializationUtil.ReadInt(UBus);
                    Array list = SerializationUtil.deserializeArray(UBus, typeof(ConfigInfo));

                    List<ConfigInfo> listConfigs = new List<ConfigInfo>();
                    for (int i = 0; i < list.Length; i++)
                    {
                        listConfigs.Add((ConfigInfo)list.GetValue(i));
                    }
                    ThreadControl.QueueOnMainThread(() =>
                    {
                        EnergyCount.Instance.receiveSetupConfig(versionConfig, listConfigs);
                    });
                }
                break;
            case (int)TofuCMD.CMD_PAYMENT_RESULT:
                memoryStream = new MemoryStream(pack.getBody());
                UBus = new BinaryReader(memoryStream);

                // Body order: user id (long), result (int), time (long), a Payment object, then
                // info text. The earlier fields must be read, in order, to reach the Payment and
                // the info text.
                long userIdPayment = SerializationUtil.ReadLong(UBus);
                int resultPayment = SerializationUtil.ReadInt(UBus);
                long currentTime = SerializationUtil.ReadLong(UBus);
                Payment payment = (Payment)SerializationUtil.deserialize(UBus, typeof(Payment));
                string infoPayment = SerializationUtil.ReadString(UBus);

                ThreadControl.QueueOnMainThread(() =>
                {
                    // The payment effect runs before tracking. A tracking exception is caught and
                    // logged so it cannot stop the queued action.
                    EnergyCount.Instance.ShowEffectPayment(infoPayment);
                    try
                    {
                        PluginAPI.Instance.TrackPayment(payment);
                    }
                    catch (Exception e)
                    {
                        Debug.LogException(e);
                    }
					
					
                });
			break;

            case (int)TofuCMD.CMD_GET_LIST_SHOP_GEM:
                {
                    memoryStream = new MemoryStream(pack.getBody());
                    UBus = new BinaryReader(memoryStream);

                    Array list = SerializationUtil.deserializeArray(UBus, typeof(ShopItem));
                    List<ShopItem> arrgem = new List<ShopItem>();
                    for (int i = 0; i < list.Length; i++)
                    {
                        arrgem.Add((ShopItem)list.GetValue(i));
                    }

                    ThreadControl.QueueOnMainThread(() =>
                    {
                        // TheNewShop is preferred when it exists. Otherwise the list goes to
                        // SwitchGemScreen's gem tab.
                        if (TheNewShop.Instance != null) TheNewShop.Instance.ShowListShopItem(arrgem); else SwitchGemScreen.Instance.InitShopGem(arrgem);
                    });
                }
                break;
            case (int)TofuCMD.CMD_GET_LIST_SHOP_GOLD:
                {
                    memoryStream = new MemoryStream(pack.getBody());
                    UBus = new BinaryReader(memoryStream);

                    Array list = SerializationUtil.deserializeArray(UBus, typeof(ShopItem));
                    List<ShopItem> arrgold = new List<ShopItem>();
                    for (int i = 0; i < list.Length; i++)
                    {
                        arrgold.Add((ShopItem)list.GetValue(i));
                    }

                    ThreadControl.QueueOnMainThread(() =>
                    {
                        // Same routing as the gem list, falling back to SwitchGemScreen's gold
                        // tab.
                        if (TheNewShop.Instance != null) TheNewShop.Instance.ShowListShopItem(arrgold); else SwitchGemScreen.Instance.InitShopGold(arrgold);
                    });
                }
                break;

            case (int)TofuCMD.CMD_OPEN_SMS:
                {
                    memoryStream = new MemoryStream(pack.getBody());
                    UBus = new BinaryReader(memoryStream);
                    // Body order: message content, then the short code. The composer call takes
                    // them in the opposite order, short code first.
                    string content = SerializationUtil.ReadString(UBus);
                    string Shortcode = SerializationUtil.ReadString(UBus);
                    ThreadControl.QueueOnMainThread(() =>
                    {
                        LockScene.Instance.gameObject.SetActive(false);

                    PluginAPI.Instance.MessageComposer(Shortcode, content);

                    });

                }
                break;
            case (int)TofuCMD.CMD_OPEN_URL:
                {
                    memoryStream = new MemoryStream(pack.getBody());
                    UBus = new BinaryReader(memoryStream);
                    // The body is a URL string, opened through PluginAPI after LockScene is
                    // hidden.
                    string url = SerializationUtil.ReadString(UBus);
                    ThreadControl.QueueOnMainThread(() =>
                    {
                        LockScene.Instance.gameObject.SetActive(false);

                    PluginAPI.Instance.OpenURL(url);
                    });

                }
                break;
            #region shop

            case (int)TofuCMD.CMD_PAYMENT_SUCCESS:

                // The body is not read. A stream is still opened, so the cleanup closes it.
                memoryStream = new MemoryStream(pack.getBody());
                UBus = new BinaryReader(memoryStream);

                ThreadControl.QueueOnMainThread(() =>
                {
                    // Shows the payment effect, closes any quick payment popup after clearing its
                    // not-enough-money flag, and slides away any special offer popup.
                    EnergyCount.Instance.ShowEffectPayment();

                    if (QuickPaymentPopUp.Instance != null)
                    {
                        QuickPaymentPopUp.Instance.isNotEnoughMoney = false;
                        QuickPaymentPopUp.Instance.Close();
                    }
                    if (SpecialOfferPopup.Instance != null)
                    {
                        SoundManager.Instance.close();
                        // iTween moves the popup to y 1000 over 0.3 seconds with easeInQuad, then
                        // calls CloseEnd on the popup's own GameObject when the move finishes.
                        iTween.MoveTo(SpecialOfferPopup.Instance.gameObject, iTween.Hash("y", 1000, "time", 0.3f, "easeType", iTween.EaseType.easeInQuad, "onCompletetarget", SpecialOfferPopup.Instance.gameObject, "onComplete", "CloseEnd"));
                    }
                });
                break;
            case (int)TofuCMD.CMD_GET_LIST_SHOP_VIP_FEATURE:
                {
                    memoryStream = new MemoryStream(pack.getBody());
                    UBus = new BinaryReader(memoryStream);

                    Array list = SerializationUtil.deserializeArray(UBus, typeof(ShopItem));
                    List<ShopItem> arrVipItem = new List<ShopItem>();
                    for (int i = 0; i < list.Length; i++)
                    {
                        arrVipItem.Add((ShopItem)list.GetValue(i));
                    }

                    ThreadControl.QueueOnMainThread(() =>
                    {
                        // Same routing as the gem list, falling back to SwitchGemScreen's VIP tab.
                        if (TheNewShop.Instance != null) TheNewShop.Instance.ShowListShopItem(arrVipItem); else SwitchGemScreen.Instance.InitShopVip(arrVipItem);
                    });
                }
                break;
            case (int)TofuCMD.CMD_GET_LIST_SHOP_AGENT:
                {
                    memoryStream = new MemoryStream(pack.getBody());
                    UBus = new BinaryReader(memoryStream);

                    // Agents go only to TheNewShop, with no fallback screen.
                    Array list = SerializationUtil.deserializeArray(UBus, typeof(Agent));
                    List<Agent> arrAgent = new List<Agent>();
                    for (int i = 0; i < list.Length; i++)
                    {
                        arrAgent.Add((Agent)list.GetValue(i));
                    }

                    ThreadControl.QueueOnMainThread(() =>
                    {
                        TheNewShop.Instance.ShowListAgent(arrAgent);
                    });
                }
                break;
            case (int)TofuCMD.CMD_GET_LIST_SHOP_TAI_PHU:
                {
                    memoryStream = new MemoryStream(pack.getBody());
                    UBus = new BinaryReader(memoryStream);

                    // Body order: a required amount (int), a title, then the shop items. The first
                    // two travel alongside the items to whichever shop screen exists.
                    int needVND = SerializationUtil.ReadInt(UBus);
                    string title = SerializationUtil.ReadString(UBus);

                    Array list = SerializationUtil.deserializeArray(UBus, typeof(ShopItem));
                    List<ShopItem> arrTaiPhuItem = new List<ShopItem>();
                    for (int i = 0; i < list.Length; i++)
                    {
                        arrTaiPhuItem.Add((ShopItem)list.GetValue(i));
                    }

                    ThreadControl.QueueOnMainThread(() =>
                    {
                        if (TheNewShop.Instance != null) TheNewShop.Instance.InitShopTaiPhu(needVND, title, arrTaiPhuItem); else SwitchGemScreen.Instance.InitShopTaiPhu(needVND, title, arrTaiPhuItem);
                    });
                }
                break;
            case (int)TofuCMD.CMD_UPGRADE_VIP_SUCCESS:
                {
                    memoryStream = new MemoryStream(pack.getBody());
                    UBus = new BinaryReader(memoryStream);

                    // Body order: end time in seconds (long), then a gift amount (int). The
                    // seconds are added to 1970-01-01 07:00 UTC, so 86400 gives 1970-01-02 07:00.
                    // Day, month and year fill the packet06 text.
                    long timeEnd = SerializationUtil.ReadLong(UBus);
                    DateTime dateTimeEnd = new DateTime(1970, 1, 1,7, 0,0,DateTimeKind.Utc).AddSeconds(timeEnd);
                    int quaVip = SerializationUtil.ReadInt(UBus);

                    ThreadControl.QueueOnMainThread(() =>
                    {
                        // vipDay stores the raw seconds, not the converted date.
                        Config.user.vipDay = timeEnd;
                        ThongBao.Instance.ShowInfo(string.Format(LanguageManager.GetText("packet06"), dateTimeEnd.Day, dateTimeEnd.Month, dateTimeEnd.Year, Config.FormatGold(quaVip)));
                       
                        if (SwitchGemScreen.Instance != null)
                        {
                            SwitchGemScreen.Instance.isUpdated = false;

                        }
                    });
                }
                break;
            case (int)TofuCMD.CMD_MINI_OFFER_INFO:
                memoryStream = new MemoryStream(pack.getBody());
                UBus = new BinaryReader(memoryStream);

                // One Offer. The null check only adds a log line, and the offer, null or not, is
                // still passed to the game list.
                Offer shopitem = (Offer)SerializationUtil.deserialize(UBus, typeof(Offer));
				if (shopitem != null)
				{
					Debug.Log("sfretfbew r");
				}
                ThreadControl.QueueOnMainThread(() =>
                {
					ListGameScreen.Instance.receiveSpecialOfferInfo(shopitem);
                });
                
                break;

            case (int)TofuCMD.CMD_MINI_OFFER_ARRAY:
                memoryStream = new MemoryStream(pack.getBody());
                UBus = new BinaryReader(memoryStream);

                // Items are passed to callSpecialOfferType1 on the game list.
                Array listGiftOffer = SerializationUtil.deserializeArray(UBus, typeof(ShopItem));
                List<ShopItem> listgo = new List<ShopItem>();
                for (int i = 0; i < listGiftOffer.Length; i++)
                {
						listgo.Add((ShopItem)listGiftOffer.GetValue(i));
                }
                ThreadControl.QueueOnMainThread(() =>
                {
					ListGameScreen.Instance.callSpecialOfferType1(listgo);
                });
                break;

            case (int)TofuCMD.CMD_MINI_OFFER_POPUP_INFO:
                memoryStream = new MemoryStream(pack.getBody());
                UBus = new BinaryReader(memoryStream);
                // Quick payment items go to an open QuickPaymentPopUp when the list is non-empty.
                // Otherwise they go to the current game scene's SetQuickPayment, and on any other
                // scene they are dropped.
                Array arrQuickPaymentItem = SerializationUtil.deserializeArray(UBus, typeof(ShopItem));
                List<ShopItem> arrQuickItem = new List<ShopItem>();
                for (int i = 0; i < arrQuickPaymentItem.Length; i++)
                {
                    arrQuickItem.Add((ShopItem)arrQuickPaymentItem.GetValue(i));
                }
                ThreadControl.QueueOnMainThread(() =>
                {
                    Debug.Log("num item=" + arrQuickItem.Count);
                    if (QuickPaymentPopUp.Instance != null && arrQuickItem.Count > 0)
                    {
                        // The popup's info object is hidden before Init fills it with items.
                        QuickPaymentPopUp.Instance.info.gameObject.SetActive(false);
                        QuickPaymentPopUp.Instance.Init(arrQuickItem);
                    }
                    else if (LockScene.currentScreen.Equals("TienLenMienBacScreen") || LockScene.currentScreen.Equals("TienLenMienNamDemLaScreen") || LockScene.currentScreen.Equals("TienLenMienNamScreen") || LockScene.currentScreen.Equals("XamScreen"))
                    {
                        TienLenBaseScreen.Instance.SetQuickPayment(arrQuickItem);
                    }
                    else if (LockScene.currentScreen.Equals("MauBinhScreen"))
                    {
                        MauBinhScreen.Instance.SetQuickPayment(arrQuickItem);
                    }
                    else if (LockScene.currentScreen.Equals("TaLaScreen"))
                    {
                        TaLaScreen.Instance.SetQuickPayment(arrQuickItem);
                    }
                    else if (LockScene.currentScreen.Equals("XocDiaScreen"))
                    {
                        XocDiaScreen.Instance.SetQuickPayment(arrQuickItem);
                    }
                    else if (LockScene.currentScreen.Equals("BauCuaScreen"))
                    {
                        BauCuaScreen.Instance.SetQuickPayment(arrQuickItem);
                    }
                    else if (LockScene.currentScreen.Equals("LiengScreen"))
                    {
                         LiengScreen.Instance.SetQuickPayment(arrQuickItem);
                    }
                    else if (LockScene.currentScreen.Equals("BaCayScreen"))
                    {
                        BaCayScreen.Instance.SetQuickPayment(arrQuickItem);
                    }
                });
                break;
            #endregion


            #region CASINO MAIN

            case (int)TofuCMD.CMD_CASINO_MAIN_INFO:
                {
                    memoryStream = new MemoryStream(pack.getBody());
                    UBus = new BinaryReader(memoryStream);


                    // Body order: User, gold (long), mail count, favourite game text, notification
                    // count, support count. Each must be read in this order even where the value
                    // is not passed on.
                    User user = (User)SerializationUtil.deserialize(UBus, typeof(User));
                    long balaceGoldMainInfo = SerializationUtil.ReadLong(UBus);
                    int countMailInfo = SerializationUtil.ReadInt(UBus);
                    string favotireGameMainInfo = SerializationUtil.ReadString(UBus);
                    int countNofifyInfo = SerializationUtil.ReadInt(UBus);
                    int countSupportInfo = SerializationUtil.ReadInt(UBus);


                    // Set right away, outside the queue, so Config.balance must already be
                    // non-null when this packet arrives.
                    Config.balance.gold = balaceGoldMainInfo;
                   
				   ThreadControl.QueueOnMainThread(() =>
                    {
							ListGameScreen.Instance.receiveCasinoMainInfo(countMailInfo, countNofifyInfo, countSupportInfo, favotireGameMainInfo, balaceGoldMainInfo);
						});
				}
				break;
            case (int)TofuCMD.CMD_CASINO_NOTIFY:
                {
                    memoryStream = new MemoryStream(pack.getBody());
                    UBus = new BinaryReader(memoryStream);
                    // The mail count is forwarded to the game list screen when it exists.
                    int mailNotify = SerializationUtil.ReadInt(UBus);
                    ThreadControl.QueueOnMainThread(() =>
                    {

                        if (ListGameScreen.Instance != null)
                        {
                            ListGameScreen.Instance.ReceiveCasinoMailNotify(mailNotify);
                        }

                    });
                }
                break;
            case (int)TofuCMD.CMD_CASINO_GET_SUPPORT_NOTIFY:
                {
                    memoryStream = new MemoryStream(pack.getBody());
                    UBus = new BinaryReader(memoryStream);
                    // The support count is forwarded to the game list screen when it exists.
                    int supportNotify = SerializationUtil.ReadInt(UBus);
                    ThreadControl.QueueOnMainThread(() =>
                    {

                        if (ListGameScreen.Instance != null)
                        {
                            ListGameScreen.Instance.ReceiveCasinoSupportNotify(supportNotify);
                        }

                    });
                }
                break;

            #endregion

            #region Notification

            case (int)TofuCMD.CMD_LIST_NOTIFICATION:
                {
                    memoryStream = new MemoryStream(pack.getBody());
                    UBus = new BinaryReader(memoryStream);

                    // Notifications go to the Notifications panel only if it exists.
                    Array list = SerializationUtil.deserializeArray(UBus, typeof(Notification));
                    List<Notification> listNotifi = new List<Notification>();
                    for (int i = 0; i < list.Length; i++)
                    {
                        listNotifi.Add((Notification)list.GetValue(i));
                    }

                    ThreadControl.QueueOnMainThread(() =>
                    {
                        if (Notifications.Instance != null)
                        {
                            Notifications.Instance.getNotifications(listNotifi);
                        }
                    });
                }
                break;

            #endregion

            #region Revenge
            case (int)TofuCMD.CMD_USER_GET_STAT:
                memoryStream = new MemoryStream(pack.getBody());
                UBus = new BinaryReader(memoryStream);
                // ShortInfoPopup gets the received stat directly. UserInfo, ListGameScreen and
                // ManageTableScreen read Config.userStat, which is replaced only when the stat's
                // id equals the current user's id.
                UserStat us = (UserStat)SerializationUtil.deserialize(UBus, typeof(UserStat));
                ThreadControl.QueueOnMainThread(() =>
                {
                    if (UserInfo.Instance != null)
                    {
                        if (us.id == Config.user.id)
                        {
                            Config.userStat = us;
                        }
                        // If the stat belongs to another player, UserInfo is handed the previously
                        // stored Config.userStat, not this one.
                        UserInfo.Instance.getUserStat(Config.userStat);
                    }
                   

                    if (ListGameScreen.Instance != null)
                    {
                        if (us.id == Config.user.id)
                        {
                            Config.userStat = us;
                        }
                         ListGameScreen.Instance.UpdateUserStat();
                    }
                    if (ManageTableScreen.Instance != null)
                    {
                        if (us.id == Config.user.id)
                        {
                            Config.userStat = us;
                        }
                       
                        ManageTableScreen.Instance.UpdateUserStat();

                    }
                    if (ShortInfoPopup.Instance != null)
                    {
                        ShortInfoPopup.Instance.getUserStat(us);
                    }
                });
                break;

            #endregion

            #region Link account

            case (int)TofuCMD.CMD_LINK_WITH_OBROTOR_RESULT:
                {
                    memoryStream = new MemoryStream(pack.getBody());
                    UBus = new BinaryReader(memoryStream);
                    User linkUser = null;
                    // A body that fails to deserialize is swallowed and leaves linkUser null,
                    // which leads to showComfirmLink. A valid User leads to connectAccountSuccess.
                    try
                    {
                        linkUser = (User)SerializationUtil.deserialize(UBus, typeof(User));

                    }
                    catch (Exception)
                    {

                    }
                    ThreadControl.QueueOnMainThread(() =>
                    {

                        if (UserInfo.Instance != null)
                        {
                            if (linkUser == null)
                            {
                                UserInfo.Instance.showComfirmLink();
                            }
                            else
                            {
                                UserInfo.Instance.connectAccountSuccess(linkUser);
                            }

                        }

                    });
                }
                break;
            case (int)TofuCMD.CMD_LINK_WITH_OBROTOR_CONFLICT:
                {
                    memoryStream = new MemoryStream(pack.getBody());
                    UBus = new BinaryReader(memoryStream);
                    // The conflicting account is passed to choseAccountLink so the player can pick
                    // one.
                    User conflictLinkUser = (User)SerializationUtil.deserialize(UBus, typeof(User));
                    ThreadControl.QueueOnMainThread(() =>
                    {

                        if (UserInfo.Instance != null)
                        {
                            UserInfo.Instance.choseAccountLink(conflictLinkUser);
                        }

                    });
                }
                break;

            case (int)TofuCMD.CMD_MAIL_HEADER_ERROR:
                {
                    memoryStream = new MemoryStream(pack.getBody());
                    UBus = new BinaryReader(memoryStream);
                    // The failure text hides LockScene and is shown as a toast.
                    string msgFail = SerializationUtil.ReadString(UBus);
                    ThreadControl.QueueOnMainThread(() =>
                    {
                        LockScene.Instance.gameObject.SetActive(false);

                        Toat.Instance.ShowToat(msgFail);

                    });
                }
                break;

            #endregion

            #region Mission

            case (int)TofuCMD.CMD_GET_MISSION:
                memoryStream = new MemoryStream(pack.getBody());
                UBus = new BinaryReader(memoryStream);

                // Missions go to PopupMission only if it exists.
                Array listM = SerializationUtil.deserializeArray(UBus, typeof(UserMission));
                List<UserMission> listMission = new List<UserMission>();
                for (int i = 0; i < listM.Length; i++)
                {
                    listMission.Add((UserMission)listM.GetValue(i));
                }

                ThreadControl.QueueOnMainThread(() =>
                {
                    if (PopupMission.Instance != null)
                    {
                        PopupMission.Instance.getListMission(listMission);
                    }
                });
                break;

            case (int)TofuCMD.CMD_CHECK_VERSION_FROM_UPDATE:
                {
                    memoryStream = new MemoryStream(pack.getBody());
                    UBus = new BinaryReader(memoryStream);

                    // Same five-field layout as CMD_CHECK_VERSION, but delivered to
                    // showForceUpdate.
                    int updateStatusFU = SerializationUtil.ReadInt(UBus);
                    int verCurServerFU = SerializationUtil.ReadInt(UBus);
                    string linkVersionFU = SerializationUtil.ReadString(UBus);
                    string infoChangeLogFU = SerializationUtil.ReadString(UBus);
                    string messageVersionFU = SerializationUtil.ReadString(UBus);

                    ThreadControl.QueueOnMainThread(() =>
                    {
                        EnergyCount.Instance.showForceUpdate(updateStatusFU, verCurServerFU, linkVersionFU, infoChangeLogFU, messageVersionFU);
                    });
                }
                break;

            case (int)TofuCMD.CMD_USER_GET_RANK:
            case (int)TofuCMD.CMD_GET_RANK:
				// Both rank types share this handler. The body is the player's own rank, then the
				// ranked users, and the second argument to receiveUserRank is fixed at 0.
				memoryStream = new MemoryStream(pack.getBody());
                UBus = new BinaryReader(memoryStream);
                int myRank = SerializationUtil.ReadInt(UBus);

                Array listUR = SerializationUtil.deserializeArray(UBus, typeof(UserInfoModel));
                List<UserInfoModel> lUserRanks = new List<UserInfoModel>();
                for (int i = 0; i < listUR.Length; i++)
                {
                    lUserRanks.Add((UserInfoModel)listUR.GetValue(i));
                }

                ThreadControl.QueueOnMainThread(() =>
                {
                    ListGameScreen.Instance.receiveUserRank(myRank, 0, lUserRanks);
                });
			
				break;

			case (int)TofuCMD.CMD_EVENT_RANK:
				memoryStream = new MemoryStream(pack.getBody());
				UBus = new BinaryReader(memoryStream);

				// The event ranking list is passed to the game list screen.
				Array listUR1 = SerializationUtil.deserializeArray(UBus, typeof(EventRank));
				List<EventRank> listEventRanks = new List<EventRank>();
				for (int i = 0; i < listUR1.Length; i++)
				{
					listEventRanks.Add((EventRank)listUR1.GetValue(i));
				}

				ThreadControl.QueueOnMainThread(() =>
				{
                ListGameScreen.Instance.receiveEventRankTable(listEventRanks);
				});
				break;
			case (int)TofuCMD.CMD_USER_GET_FRIENDS:
                memoryStream = new MemoryStream(pack.getBody());
                UBus = new BinaryReader(memoryStream);

                // The friend list is passed to FriendPopup.
                Array listU = SerializationUtil.deserializeArray(UBus, typeof(UserInfoModel));
                List<UserInfoModel> friends = new List<UserInfoModel>();
                for (int i = 0; i < listU.Length; i++)
                {
                    friends.Add((UserInfoModel)listU.GetValue(i));
                }

                ThreadControl.QueueOnMainThread(() =>
                {
                    FriendPopup.Instance.ShowListFriend(friends);
                });

                break;
			#endregion
			
            #region Bundle

            case (int)TofuCMD.CMD_GET_BUNDLE_INFO:
                memoryStream = new MemoryStream(pack.getBody());
                UBus = new BinaryReader(memoryStream);

                // Bundle file entries go to LoadAssetFromAssetBundle.receiveBundleInfo.
                Array listBundle = SerializationUtil.deserializeArray(UBus, typeof(BundleFile));

                List<BundleFile> listFile = new List<BundleFile>();
                for (int i = 0; i < listBundle.Length; i++)
                {
                    listFile.Add((BundleFile)listBundle.GetValue(i));
                }

                ThreadControl.QueueOnMainThread(() =>
                {
                    LoadAssetFromAssetBundle.Instance.receiveBundleInfo(listFile);
                });


                break;


            #endregion

            #region Support

            case (int)TofuCMD.CMD_SUPPORT_LIST:
                memoryStream = new MemoryStream(pack.getBody());
                UBus = new BinaryReader(memoryStream);

                // Both support views receive the list when they exist, so one packet can update
                // both.
                Array listS = SerializationUtil.deserializeArray(UBus, typeof(Support));

                List<Support> listSupports = new List<Support>();
                for (int i = 0; i < listS.Length; i++)
                {
                    listSupports.Add((Support)listS.GetValue(i));
                }

                ThreadControl.QueueOnMainThread(() =>
                {
                    if (SupportDetail.Instance != null) SupportDetail.Instance.ReceiveSupportList(listSupports);
                    if (SupportPopup.Instance != null) SupportPopup.Instance.ReceiveSupportList(listSupports);
                });
                break;

            case (int)TofuCMD.CMD_SEND_SUPPORT_RESULT:
                memoryStream = new MemoryStream(pack.getBody());
                UBus = new BinaryReader(memoryStream);
                // Result 1 is followed by the new support id. For any other result nothing more is
                // read and a packet07 toast is shown.
                int resultSupport = SerializationUtil.ReadInt(UBus);
                int idSupportCreate = -1;
                if (resultSupport == 1)
                {
                    idSupportCreate = SerializationUtil.ReadInt(UBus);
                    ThreadControl.QueueOnMainThread(() =>
                    {
                        // SupportDetail is preferred. SupportPopup receives the id only when
                        // SupportDetail is absent.
                        if (SupportDetail.Instance != null) SupportDetail.Instance.ReceiveSupportCreate(idSupportCreate); else SupportPopup.Instance.ReceiveSupportCreate(idSupportCreate);
                    });
                }
                else
                {
                    ThreadControl.QueueOnMainThread(() =>
                    {
                        Toat.Instance.ShowToat(LanguageManager.GetText("packet07"));
                    });
                }

                break;

            case (int)TofuCMD.CMD_SEND_SUPPORT_VIEW_RESULT:
                memoryStream = new MemoryStream(pack.getBody());
                UBus = new BinaryReader(memoryStream);

                // The string array follows only when the result is 1. Other results are dropped
                // without any message.
                int resultSupportMess = SerializationUtil.ReadInt(UBus);

                if (resultSupportMess == 1)
                {
                    string[] arrMessageView = SerializationUtil.deserializeStringArray(UBus);

                    ThreadControl.QueueOnMainThread(() =>
                    {
                        if (SupportDetail.Instance != null)
                        {
                            SupportDetail.Instance.ReceiveSupportView(arrMessageView);
                        }

                    });
                }

                break;

            case (int)TofuCMD.CMD_SEND_SUPPORT_MESSAGE_RESULT:
                memoryStream = new MemoryStream(pack.getBody());
                UBus = new BinaryReader(memoryStream);

                // Result 1 notifies SupportDetail. Other results do nothing.
                int resultSupportMessage = SerializationUtil.ReadInt(UBus);

                if (resultSupportMessage == 1)
                {

                    ThreadControl.QueueOnMainThread(() =>
                    {
                        if (SupportDetail.Instance != null)
                        {
                            SupportDetail.Instance.ReceiveSupportMessage();
                        }

                    });
                }
                break;

            case (int)TofuCMD.CMD_SEND_DRIECT_MESSAGE:
                memoryStream = new MemoryStream(pack.getBody());
                UBus = new BinaryReader(memoryStream);

                // Body order: a message id, then the message text.
                int idDriectMessage = SerializationUtil.ReadInt(UBus);

                string driectMessage = SerializationUtil.ReadString(UBus);

                ThreadControl.QueueOnMainThread(() =>
                {
                    if (SupportDetail.Instance != null)
                    {
                        SupportDetail.Instance.ReceiveSupportDriectMessage(idDriectMessage, driectMessage);
                    }

                });
                break;

            #endregion

            #region Guide

            case (int)TofuCMD.CMD_GET_LIST_GUIDE:
                memoryStream = new MemoryStream(pack.getBody());
                UBus = new BinaryReader(memoryStream);

                // Guides go to GuidePopup only if it exists.
                Array listG = SerializationUtil.deserializeArray(UBus, typeof(Guide));

                List<Guide> listGuides = new List<Guide>();
                for (int i = 0; i < listG.Length; i++)
                {
                    listGuides.Add((Guide)listG.GetValue(i));
                }

                ThreadControl.QueueOnMainThread(() =>
                {
                    if (GuidePopup.Instance != null)
                    {
                        GuidePopup.Instance.ReceiveListGuide(listGuides);
                    }

                });
                break;
            #endregion

            #region Reload Friend Data

            case (int)TofuCMD.CMD_FRIEND_ADDED:
                // There is no body. It refreshes the friend list if that popup exists and then
                // asks MailPopup to show its accept popup.
                ThreadControl.QueueOnMainThread(() =>
                {
                    if (FriendPopup.Instance != null)
                    {
                        FriendPopup.Instance.ResetListFriend();

                    }
                    MailPopup.Instance.showAcceptPopUp();
                });

                break;
            #endregion

            #region RankReward
            case (int)TofuCMD.CMD_GET_RANK_REWARD_CONFIG:

                memoryStream = new MemoryStream(pack.getBody());
                UBus = new BinaryReader(memoryStream);

                // Rank reward settings go to RankRewardPopup only if it exists.
                Array listRank = SerializationUtil.deserializeArray(UBus, typeof(ConfigRankReward));

                List<ConfigRankReward> listRankRewards = new List<ConfigRankReward>();
                for (int i = 0; i < listRank.Length; i++)
                {
                    listRankRewards.Add((ConfigRankReward)listRank.GetValue(i));
                }

                ThreadControl.QueueOnMainThread(() =>
                {
                    if (RankRewardPopup.Instance != null)
                    {
                        RankRewardPopup.Instance.ReceiveConfigRankReward(listRankRewards);
                    }

                });
                break;
            #endregion

            #region change pass / link username
            case (int)TofuCMD.CMD_CHANGE_PASSS_RESULT:
                memoryStream = new MemoryStream(pack.getBody());
                UBus = new BinaryReader(memoryStream);
                // The result int goes to UserInfo.changePassSuccess when the panel exists.
                int changePassResult = SerializationUtil.ReadInt(UBus);
                ThreadControl.QueueOnMainThread(() =>
                {
                    if (UserInfo.Instance != null)
                    {
                        UserInfo.Instance.changePassSuccess(changePassResult);
                    }

                });
                break;
            case (int)TofuCMD.CMD_USERNAME_LINK_ERROR:
                memoryStream = new MemoryStream(pack.getBody());
                UBus = new BinaryReader(memoryStream);
                // The error text goes to UserInfo.LinkUserError when the panel exists.
                string msgErrorLink = SerializationUtil.ReadString(UBus);
                ThreadControl.QueueOnMainThread(() =>
                {
                    if (UserInfo.Instance != null)
                    {
                        UserInfo.Instance.LinkUserError(msgErrorLink);
                    }
                });
                break;

            case (int)TofuCMD.CMD_MISSION_GET_REWARD_RESULT:
                memoryStream = new MemoryStream(pack.getBody());
                UBus = new BinaryReader(memoryStream);
                // A mission id follows only when the result is 1. LockScene is hidden in both
                // cases, and the popup is told only on success.
                int getMissionReward = SerializationUtil.ReadInt(UBus);
                int missionIdGerReward = 0;
                if (getMissionReward == 1)
                {
                    missionIdGerReward = SerializationUtil.ReadInt(UBus);
                }
                ThreadControl.QueueOnMainThread(() =>
                {
                    LockScene.Instance.gameObject.SetActive(false);
                    if (getMissionReward == 1 && PopupMission.Instance != null)
                    {
                        PopupMission.Instance.getMissionRewardSuccess(missionIdGerReward);
                    }

                });
                break;
            case (int)TofuCMD.CMD_MISSION_GET_REWARD_FAIL:
                memoryStream = new MemoryStream(pack.getBody());
                UBus = new BinaryReader(memoryStream);
                // The body is not read. The packet08 toast uses Toat2 on the ten game scenes and
                // Toat elsewhere.
                ThreadControl.QueueOnMainThread(() =>
                {

                    if (LockScene.currentScreen.Equals("TienLenMienBacScreen") || LockScene.currentScreen.Equals("TienLenMienNamDemLaScreen") || LockScene.currentScreen.Equals("TienLenMienNamScreen") || LockScene.currentScreen.Equals("XamScreen") 
                        || LockScene.currentScreen.Equals("TaLaScreen") || LockScene.currentScreen.Equals("XocDiaScreen") || LockScene.currentScreen.Equals("BauCuaScreen") || LockScene.currentScreen.Equals("MauBinhScreen")
                         || LockScene.currentScreen.Equals("LiengScreen") 
                                    || LockScene.currentScreen.Equals("BaCayScreen")
                        )
                    {
                        Toat2.Instance.ShowToat(LanguageManager.GetText("packet08"));
                    }
                    else
                    {

                        Toat.Instance.ShowToat(LanguageManager.GetText("packet08"));

                    }
                    
                });
                break;

                case (int)TofuCMD.CMD_GIFTCODE_INPUT_RESULT:
				
				
                memoryStream = new MemoryStream(pack.getBody());
                UBus = new BinaryReader(memoryStream);
                // The gift code result int is passed to SwitchGemScreen.
                int resutl = SerializationUtil.ReadInt(UBus);
                Debug.Log("inputcoderesult = " + resutl);
                ThreadControl.QueueOnMainThread(() =>
                {

                    SwitchGemScreen.Instance.receiveResult(resutl);
                });
                break;
            case (int)TofuCMD.CMD_GET_MY_GIFTCODE:
                memoryStream = new MemoryStream(pack.getBody());
                UBus = new BinaryReader(memoryStream);
                // The player's own gift code string initialises SwitchGemScreen's gift code tab.
                string mygiftcode = SerializationUtil.ReadString(UBus);
                Debug.Log("mygiftcode = " + mygiftcode);
                ThreadControl.QueueOnMainThread(() =>
                {

                    SwitchGemScreen.Instance.InitGiftCodeTab(mygiftcode);
                });
                break;

                

            #endregion

            #region Send Key Inivite

            case (int)TofuCMD.CMD_SEND_INVITE_KEY:
                // There is no body. The sender id from the header goes to the current game scene's
                // showQuickShop.
                int fromIds = pack.from.id;
                ThreadControl.QueueOnMainThread(() =>
                {
                    if (LockScene.currentScreen.Equals("TienLenMienBacScreen") || LockScene.currentScreen.Equals("TienLenMienNamDemLaScreen") || LockScene.currentScreen.Equals("TienLenMienNamScreen") || LockScene.currentScreen.Equals("XamScreen"))
                    {
                        TienLenBaseScreen.Instance.showQuickShop(fromIds);
                    }
                    else if (LockScene.currentScreen.Equals("MauBinhScreen"))
                    {
                        MauBinhScreen.Instance.showQuickShop(fromIds);
                    }
					else if (LockScene.currentScreen.Equals("XocDiaScreen"))
                    {
                        XocDiaScreen.Instance.showQuickShop(fromIds);
                    }
					else if (LockScene.currentScreen.Equals("BauCuaScreen"))
                    {
                        BauCuaScreen.Instance.showQuickShop(fromIds);
                    }
					else if (LockScene.currentScreen.Equals("TaLaScreen"))
                    {
                        TaLaScreen.Instance.showQuickShop(fromIds);
                    }else if (LockScene.currentScreen.Equals("LiengScreen"))
                    {
                        LiengScreen.Instance.showQuickShop(fromIds);
                    }else if (LockScene.currentScreen.Equals("BaCayScreen"))
                    {
                        BaCayScreen.Instance.showQuickShop(fromIds);
                    }
               });
                break;

            #endregion

            case (int)TofuCMD.CMD_GET_PAYMENT_TYPE:
                memoryStream = new MemoryStream(pack.getBody());
                UBus = new BinaryReader(memoryStream);
                // The payment types replace Config.listPaymentType inside the queued action, not
                // at the moment the packet is read.
                string[] liststring = SerializationUtil.deserializeStringArray(UBus);
                ThreadControl.QueueOnMainThread(() =>
                {
                    Config.listPaymentType = liststring.ToList<string>();
                    Debug.Log(liststring.Length);
                });
                break;
            #region Lucky
            case (int)TofuCMD.CMD_GET_LUCKY_INFO:
                memoryStream = new MemoryStream(pack.getBody());
                UBus = new BinaryReader(memoryStream);
                // The free spin count is passed to LuckyPopup when it exists.
                int freeLuckySpinList = SerializationUtil.ReadInt(UBus);
                ThreadControl.QueueOnMainThread(() =>
                {
                    if (LuckyPopup.Instance != null)
                    {
                        LuckyPopup.Instance.ReceiveLuckySpinList(freeLuckySpinList);
                    }
                });
                break;
            case (int)TofuCMD.CMD_START_SPIN_LUCKY:
                memoryStream = new MemoryStream(pack.getBody());
                UBus = new BinaryReader(memoryStream);

                // The spin index follows only when the result is 1. Otherwise it stays -1, and
                // both values go to LuckyPopup.
                int isSuccess = SerializationUtil.ReadInt(UBus);
                int indexLuckySpin = -1;
                if (isSuccess == 1)
                {
                    indexLuckySpin = SerializationUtil.ReadInt(UBus);
                }
                ThreadControl.QueueOnMainThread(() =>
                {
                    if (LuckyPopup.Instance != null)
                    {
                        LuckyPopup.Instance.ReceiveLuckySpin(isSuccess, indexLuckySpin);
                    }
                });
                break;
            #endregion
            case (int)TofuCMD.CMD_EVENT_TABLE:
                memoryStream = new MemoryStream(pack.getBody());
                UBus = new BinaryReader(memoryStream);

                // Body order: a game domain string, then the MatchLog history. Both are shown only
                // if UserInfo exists.
                string currentGameDomain = SerializationUtil.ReadString(UBus);

                Array list1 = SerializationUtil.deserializeArray(UBus, typeof(MatchLog));
                List<MatchLog> listGameMatchLog = new List<MatchLog>();
                for (int i = 0; i < list1.Length; i++)
                {
                    listGameMatchLog.Add((MatchLog)list1.GetValue(i));
                }
                ThreadControl.QueueOnMainThread(() =>
                {
                    if (UserInfo.Instance != null)
                    {
                        LockScene.Instance.gameObject.SetActive(false);
                        UserInfo.Instance.getGameHistory(currentGameDomain, listGameMatchLog);
                    }
                });
                break;

            case (int)TofuCMD.CMD_NOT_ENOUGH_CHIP_TRANFER:
                {
                    memoryStream = new MemoryStream(pack.getBody());
                    UBus = new BinaryReader(memoryStream);

                    // Body order: a chip amount (long), then an info text, both passed to
                    // ThongBao.TraNo.
                    long chip = SerializationUtil.ReadLong(UBus);
                    string info = SerializationUtil.ReadString(UBus);

                    ThreadControl.QueueOnMainThread(() =>
                    {
                        ThongBao.Instance.TraNo(chip, info);
                    });
                }
                break;
            case (int)TofuCMD.CMD_PAYMENT_FAIL:
                {
                    memoryStream = new MemoryStream(pack.getBody());
                    UBus = new BinaryReader(memoryStream);

                    // The body is not read. It closes any quick payment popup after clearing its
                    // not-enough-money flag.
                    ThreadControl.QueueOnMainThread(() =>
                    {
                        if (QuickPaymentPopUp.Instance != null)
                        {
                            QuickPaymentPopUp.Instance.isNotEnoughMoney = false;
                            QuickPaymentPopUp.Instance.Close();
                        }
                    });

                }
                break;
            case (int)TofuCMD.CMD_ACCUMULATED_RETURN_MONEY:
                {
                    memoryStream = new MemoryStream(pack.getBody());
                    UBus = new BinaryReader(memoryStream);

                    // Closes the mission-type offer and slides away the special offer popup with
                    // the same tween as CMD_PAYMENT_SUCCESS.
                    ThreadControl.QueueOnMainThread(() =>
                    {
                        if (SpecialOfferTypeMission.Instance != null)
                        {
                            SpecialOfferTypeMission.Instance.Close();
                         
                        }
                        if (SpecialOfferPopup.Instance != null)
                        {
                            SoundManager.Instance.close();
                            iTween.MoveTo(SpecialOfferPopup.Instance.gameObject, iTween.Hash("y", 1000, "time", 0.3f, "easeType", iTween.EaseType.easeInQuad, "onCompletetarget", SpecialOfferPopup.Instance.gameObject, "onComplete", "CloseEnd"));
                        }
                    });

                }
                break;

            case (int)TofuCMD.CMD_GET_CASINO_INFO:
                {
                    memoryStream = new MemoryStream(pack.getBody());
                    UBus = new BinaryReader(memoryStream);

                    // Writes straight into Config.user as it reads: the taiphu value, its title,
                    // the vip level, then the vip end. If the last read fails, the message is
                    // logged and vipDay keeps its old value, while the first three fields are
                    // already updated.
                    Config.user.taiphu = SerializationUtil.ReadInt(UBus);
                    Config.user.taiphuTitle = SerializationUtil.ReadString(UBus);
                    Config.user.vip = SerializationUtil.ReadInt(UBus);
                    try
                    {
                        Config.user.vipDay = SerializationUtil.ReadLong(UBus);
                    }
                    catch (Exception e)
                    {
                        Debug.Log(e.Message);
                    }
                            
                    // Each screen that exists refreshes its vip and taiphu display from
                    // Config.user.
                    ThreadControl.QueueOnMainThread(() =>
                    {
                        if (ListGameScreen.Instance != null)
                        {
                            ListGameScreen.Instance.UpdateUserInfoVipTaiphu();
                        }
                        if (UserInfo.Instance != null)
                        {
                            UserInfo.Instance.UpdateUserInfoVipTaiphu();
                        }

						if (ManageTableScreen.Instance != null)
                        {                    
                            ManageTableScreen.Instance.UpdateUserInfoVipTaiphu();
                        }
                    });

                }
                break;
            case (int)TofuCMD.CMD_INIT_BAT_CHU:
                {
                    memoryStream = new MemoryStream(pack.getBody());
                    UBus = new BinaryReader(memoryStream);
                    // Status 1 is followed by two strings, a Gift, a count and a rank. Any other
                    // status only hides LockScene.
                    int status = SerializationUtil.ReadInt(UBus);
                    if (status == 1)
                    {

                        string bcYeuuCau = SerializationUtil.ReadString(UBus);
                        Debug.Log("bcYeuuCau:" + bcYeuuCau);

                        string bcHienCo = SerializationUtil.ReadString(UBus);
                        Debug.Log("bcHienCo:" + bcHienCo);

                        List<string> lYeuCau = new List<string>();
                        List<string> lHienCo = new List<string>();
                        lYeuCau.Clear();
                        lHienCo.Clear();


                        // Both lists are filled only when the first string contains '#', and then
                        // the second string is split as well, giving one element if it has no '#'.
                        // Example: "a#b" and "c" give [a, b] and [c]. A first string of "ab"
                        // leaves both lists empty.
                        if(bcYeuuCau.Contains("#"))
                        {
                            string[] arr = bcYeuuCau.Split('#');
                            lYeuCau.AddRange(arr);


                            string[] arr2 = bcHienCo.Split('#');
                            lHienCo.AddRange(arr2);
                        }

						// Read after the strings whether or not they were split, so the stream
						// stays aligned.
						Gift bcGift = (Gift)SerializationUtil.deserialize(UBus, typeof(Gift));
						int bcCount = SerializationUtil.ReadInt(UBus);
						int bcRank = SerializationUtil.ReadInt(UBus);

                        ThreadControl.QueueOnMainThread(() =>
                        {
                            if (GhepChuPopup.Instance != null)
                            {
                                GhepChuPopup.Instance.ReceiveEventBatChuInfo(lYeuCau, lHienCo,bcGift,bcCount,bcRank);
                            }
                        });
                    }
                    else
                    {
                        ThreadControl.QueueOnMainThread(() =>
                        {
                            LockScene.Instance.gameObject.SetActive(false);
                        });
                    }
                }
                break;

            case (int)TofuCMD.CMD_INIT_BAT_CHU_XEP_HANG:
                {
                    memoryStream = new MemoryStream(pack.getBody());
                    UBus = new BinaryReader(memoryStream);
                    // Status 1 is followed by ranked users, then reward gifts. Any other status
                    // only hides LockScene.
                    int status = SerializationUtil.ReadInt(UBus);
                    if (status == 1)
                    {
                        Array damH = SerializationUtil.deserializeArray(UBus, typeof(UserInfoModel));
                        List<UserInfoModel> lBatChuRanks = new List<UserInfoModel>();
                        lBatChuRanks.Clear();

                        Array damHTru = SerializationUtil.deserializeArray(UBus, typeof(Gift));
                        List<Gift> lBatChuRewards = new List<Gift>();
                        lBatChuRewards.Clear();

                        for (int i = 0; i < damH.Length; i++)
                        {
                            lBatChuRanks.Add((UserInfoModel)damH.GetValue(i));
                        }

                        for (int i = 0; i < damHTru.Length; i++)
                        {
                            lBatChuRewards.Add((Gift)damHTru.GetValue(i));
                        }

                        ThreadControl.QueueOnMainThread(() =>
                        {
                            GhepChuPopup.Instance.ReceiveEventGhepChuXepHang(lBatChuRanks, lBatChuRewards);
                        });
                    }
                    else
                    {
                        ThreadControl.QueueOnMainThread(() =>
                        {
                            LockScene.Instance.gameObject.SetActive(false);
                        });
                    }
                }
                break;
            case (int)TofuCMD.CMD_USER_RECEIVE_BAT_CHU:
                memoryStream = new MemoryStream(pack.getBody());
                UBus = new BinaryReader(memoryStream);
                // Stored in Config.eventReceiveBatChu. If a MauBinhScreen or TienLenBaseScreen
                // instance exists, the text is left in Config. Otherwise it is shown with Toat2
                // and cleared.
                string eventReceive = SerializationUtil.ReadString(UBus);
                Config.eventReceiveBatChu = eventReceive;
                ThreadControl.QueueOnMainThread(() =>
                {
                    if (MauBinhScreen.Instance != null || TienLenBaseScreen.Instance != null)
                    {

                    }
                    else
                    {

                        Toat2.Instance.ShowToat(Config.eventReceiveBatChu);
                        Config.eventReceiveBatChu = string.Empty;
                    }
                });
                break;
            #region KICK RECONNECT

            case (int)TofuCMD.CMD_KICK_RECONNECT:
                // Reconnects right away through EnergyCount, without reading a body or queuing.
                Debug.Log("cell reconnect from here: packetlisner 1938");
                EnergyCount.Instance.Reconnect();
                break;
            #endregion

            #region update nru
            case (int)TofuCMD.CMD_USER_UPDATE_NRU:
                // There is no body. It queues a request for NRU info through PluginAPI.
                ThreadControl.QueueOnMainThread(() =>
                {
                        PluginAPI.Instance.requestNruInfo();
                });
                break;
            #endregion

            #region topupmail
            case (int)TofuCMD.CMD_TOPUP_MAIL_SEND_SUCCESS:
                // There is no body. It hides LockScene and notifies TopupMailPopup if it exists.
                ThreadControl.QueueOnMainThread(() =>
                {
                    LockScene.Instance.gameObject.SetActive(false);
                    if (TopupMailPopup.Instance != null)
                    {
                        TopupMailPopup.Instance.ReceiveShopTopupMail();
                    }
                });
                break;
                #endregion

            #region XOCDIA BOSS

            case (int)TofuCMD.CMD_XOCDIA_REGISTER_BOSS:
                memoryStream = new MemoryStream(pack.getBody());
                UBus = new BinaryReader(memoryStream);
                // The registered boss id is passed to XocDiaScreen when it exists.
                int idXdregisBoss = SerializationUtil.ReadInt(UBus);

                ThreadControl.QueueOnMainThread(() =>
                {
                    LockScene.Instance.gameObject.SetActive(false);
                    if (XocDiaScreen.Instance != null)
                    {
                        XocDiaScreen.Instance.ReceiveRegisterBoss(idXdregisBoss);
                    }
                });
                break;
            
            case (int)TofuCMD.XOCDIA_XOCDIA_REGISTER_BOSS:
                memoryStream = new MemoryStream(pack.getBody());
                UBus = new BinaryReader(memoryStream);
                // Same shape as CMD_XOCDIA_REGISTER_BOSS, but delivered to BauCuaScreen.
                int idXdregisBossBc = SerializationUtil.ReadInt(UBus);

                ThreadControl.QueueOnMainThread(() =>
                {
                    LockScene.Instance.gameObject.SetActive(false);
                    if (BauCuaScreen.Instance != null)
                    {
                        BauCuaScreen.Instance.ReceiveRegisterBoss(idXdregisBossBc);
                    }
                });
                break;
            case (int)TofuCMD.CMD_XOCDIA_GET_BET:
                // The body is not read. It tells XocDiaScreen that betting has started.
                memoryStream = new MemoryStream(pack.getBody());
                UBus = new BinaryReader(memoryStream);

                ThreadControl.QueueOnMainThread(() =>
                {
                    if (XocDiaScreen.Instance != null)
                    {
                        XocDiaScreen.Instance.ReceiveStartBet();
                    }
                });
                break;
            case (int)TofuCMD.XOCDIA_XOCDIA_GET_BET:
                // Same as CMD_XOCDIA_GET_BET, but for BauCuaScreen.
                memoryStream = new MemoryStream(pack.getBody());
                UBus = new BinaryReader(memoryStream);

                ThreadControl.QueueOnMainThread(() =>
                {
                    if (BauCuaScreen.Instance != null)
                    {
                        BauCuaScreen.Instance.ReceiveStartBet();
                    }
                });
                break;
            case (int)TofuCMD.CMD_XOCDIA_BET:
                memoryStream = new MemoryStream(pack.getBody());
                UBus = new BinaryReader(memoryStream);

                // idBet selects the case. A value of 0 calls BossNhan2Keo and nothing more is
                // read. Any non-zero value is followed by two long arrays, the player's bets and
                // the bet counts.
                int idBet = SerializationUtil.ReadInt(UBus);
                bool isCanKeo = false;
                bool huyKeoChan = false;
                bool huyKeoLe = false;

                if (idBet == 0)
                {
                    ThreadControl.QueueOnMainThread(() =>
                    {
                        if (XocDiaScreen.Instance != null)
                        {
                            Debug.Log("XOCDIA_BET:" + idBet);
                            XocDiaScreen.Instance.BossNhan2Keo();
                        }
                    });
                }
                else
                {
                    // Reached only for non-zero ids, so idBet < 1 means negative. Example: -100
                    // sets isCanKeo and huyKeoChan, -101 sets isCanKeo and huyKeoLe, -5 sets
                    // isCanKeo only, and 7 leads to a plain ReceiveBet.
                    if (idBet < 1)
                    {
                        isCanKeo = true;
                        if (idBet == -100)
                        {
                            huyKeoChan = true;
                        }
                        else if (idBet == -101)
                        {
                            huyKeoLe = true;
                        }
                    }

                    long[] myBets = SerializationUtil.deserializeLongArray(UBus);
                    long[] countBets = SerializationUtil.deserializeLongArray(UBus);

                    ThreadControl.QueueOnMainThread(() =>
                    {
                        if (XocDiaScreen.Instance != null)
                        {
                            Debug.Log("XOCDIA_BET:" + idBet);
                            if (isCanKeo)
                            {
                                XocDiaScreen.Instance.ReceiveBossCanKeo(idBet, huyKeoLe, huyKeoChan, myBets, countBets);
                            }
                            else
                            {
                                XocDiaScreen.Instance.ReceiveBet(idBet, myBets, countBets);
                            }

                        }
                    });
                }
                break;
            case (int)TofuCMD.XOCDIA_XOCDIA_BET:
                memoryStream = new MemoryStream(pack.getBody());
                UBus = new BinaryReader(memoryStream);

                // BauCua bets have no special ids: every bet reads an id followed by two long
                // arrays.
                int idBetBC = SerializationUtil.ReadInt(UBus);


                long[] myBetsBC = SerializationUtil.deserializeLongArray(UBus);
                long[] countBetsBC = SerializationUtil.deserializeLongArray(UBus);

                ThreadControl.QueueOnMainThread(() =>
                {
                    if (BauCuaScreen.Instance != null)
                    {
                        BauCuaScreen.Instance.ReceiveBet(idBetBC, myBetsBC, countBetsBC);
                    }
                });

                break;

            case (int)TofuCMD.CMD_XOCDIA_HUY_CUOC:
                memoryStream = new MemoryStream(pack.getBody());
                UBus = new BinaryReader(memoryStream);

                // A cancelled bet id, then the player's bets and the bet counts as long arrays.
                int cacelIdBet = SerializationUtil.ReadInt(UBus);
                long[] cancelMyBets = SerializationUtil.deserializeLongArray(UBus);
                long[] cancelcountBets = SerializationUtil.deserializeLongArray(UBus);

                ThreadControl.QueueOnMainThread(() =>
                {
                    if (XocDiaScreen.Instance != null)
                    {
                        XocDiaScreen.Instance.ReceiveCancelBet(cacelIdBet, cancelMyBets, cancelcountBets);
                    }
                });
                break;
            case (int)TofuCMD.XOCDIA_XOCDIA_HUY_CUOC:
                memoryStream = new MemoryStream(pack.getBody());
                UBus = new BinaryReader(memoryStream);

                // Same shape as the XocDia cancel, but delivered to BauCuaScreen.
                int cacelIdBetBC = SerializationUtil.ReadInt(UBus);
                long[] cancelMyBetsBC = SerializationUtil.deserializeLongArray(UBus);
                long[] cancelcountBetsBC = SerializationUtil.deserializeLongArray(UBus);

                ThreadControl.QueueOnMainThread(() =>
                {
                    if (BauCuaScreen.Instance != null)
                    {
                        BauCuaScreen.Instance.ReceiveCancelBet(cacelIdBetBC, cancelMyBetsBC, cancelcountBetsBC);
                    }
                });
                break;
            case (int)TofuCMD.CMD_XOCDIA_AFK_NOTIFY:
                // There is no body. It plays the alert sound and shows the AFK notice.
                ThreadControl.QueueOnMainThread(() =>
                {
                    SoundManager.Instance.alert();
                    ThongBao.Instance.ShowAFK();
                });
                break;
            case (int)TofuCMD.CMD_XOCDIA_REVERT_BET:
                memoryStream = new MemoryStream(pack.getBody());
                UBus = new BinaryReader(memoryStream);

                // A reverted bet id, then the player's bets and the bet counts as long arrays.
                int revertIdBet = SerializationUtil.ReadInt(UBus);
                long[] revertMyBets = SerializationUtil.deserializeLongArray(UBus);
                long[] revertcountBets = SerializationUtil.deserializeLongArray(UBus);

                ThreadControl.QueueOnMainThread(() =>
                {
                    if (XocDiaScreen.Instance != null)
                    {
                        XocDiaScreen.Instance.ReceiveRevertBet(revertIdBet, revertMyBets, revertcountBets);
                    }
                });
                break;
            case (int)TofuCMD.XOCDIA_XOCDIA_REVERT_BET:
                memoryStream = new MemoryStream(pack.getBody());
                UBus = new BinaryReader(memoryStream);

                // Same shape as the XocDia revert, but delivered to BauCuaScreen.
                int revertIdBetBC = SerializationUtil.ReadInt(UBus);
                long[] revertMyBetsBC = SerializationUtil.deserializeLongArray(UBus);
                long[] revertcountBetsBC = SerializationUtil.deserializeLongArray(UBus);

                ThreadControl.QueueOnMainThread(() =>
                {
                    if (BauCuaScreen.Instance != null)
                    {
                        BauCuaScreen.Instance.ReceiveRevertBet(revertIdBetBC, revertMyBetsBC, revertcountBetsBC);
                    }
                });
                break;

            #endregion

            #region bingo
            case (int)TofuCMD.CMD_BINGO_INFO_LIST:
                memoryStream = new MemoryStream(pack.getBody());
                UBus = new BinaryReader(memoryStream);

                // Body order: a notice text, then the BingoInfo list. Both go to BingoMainScript
                // only if it exists, after LockScene is hidden.
                string thongbao = SerializationUtil.ReadString(UBus);
                Array listBingoInfo = SerializationUtil.deserializeArray(UBus, typeof(BingoInfo));
                Debug.Log("Bingoinfo list no: " + listBingoInfo.GetLength(0));
                List<BingoInfo> listBingo = new List<BingoInfo>();
                for (int i = 0; i < listBingoInfo.Length; i++)
                {
                    listBingo.Add((BingoInfo)listBingoInfo.GetValue(i));                    

                }
                ThreadControl.QueueOnMainThread(() =>
                {
                    if (BingoMainScript.Instance != null)
                    {
                        LockScene.Instance.gameObject.SetActive(false);
                        BingoMainScript.Instance.receiveBingoInfoList(listBingo,thongbao);
                    }
                });
                break;
            case (int)TofuCMD.CMD_BINGO_INFO:
                memoryStream = new MemoryStream(pack.getBody());
                UBus = new BinaryReader(memoryStream);
                // The bingo history list goes to BingoMainScript when it exists.
                Array listBingoGet = SerializationUtil.deserializeArray(UBus, typeof(Bingo));
                List<Bingo> listBingoHistory = new List<Bingo>();
                for(int i =0; i < listBingoGet.GetLength(0); i++)
                {
                    listBingoHistory.Add((Bingo)listBingoGet.GetValue(i));
                }
                ThreadControl.QueueOnMainThread(() =>
                {
                    if (BingoMainScript.Instance != null)
                    {
                        LockScene.Instance.gameObject.SetActive(false);
                        BingoMainScript.Instance.receiveBingoHistory(listBingoHistory);
                    }
                });
                break;
            case (int)TofuCMD.CMD_BINGO_DETAIL:
                memoryStream = new MemoryStream(pack.getBody());
                UBus = new BinaryReader(memoryStream);
                // One Bingo detail goes to BingoMainScript when it exists.
                Bingo bingo = (Bingo)SerializationUtil.deserialize(UBus, typeof(Bingo));
                ThreadControl.QueueOnMainThread(() =>
                {
                    if (BingoMainScript.Instance != null)
                    {
                        LockScene.Instance.gameObject.SetActive(false);
                        BingoMainScript.Instance.receiveBingoDetail(bingo);
                    }
                });
                break;
            case (int)TofuCMD.CMD_BINGO_USER_INFO:
                memoryStream = new MemoryStream(pack.getBody());
                UBus = new BinaryReader(memoryStream);

                // Body order: user ids, then field codes, then for each user one value per field
                // code, in code order. Code 1 reads a user name string, code 2 reads a display
                // name string, and any other code reads an int rank. Example: ids [5, 9] with
                // codes [1, 2, 3] read string, string, int for user 5, then the same for user 9.
                int[] arrUserIds = SerializationUtil.deserializeIntArray(UBus);
                int[] param = SerializationUtil.deserializeIntArray(UBus);

                List<BingoUserInfoModel> listBingoUserInfoModel = new List<BingoUserInfoModel>();
                // Declared outside the loop, so a user whose codes leave out a field keeps the
                // previous user's value.
                string userName = string.Empty;
                string displayName = string.Empty;
                int rank = 0;
                for (int i = 0; i < arrUserIds.GetLength(0); i++)
                {
                    for (int j = 0; j < param.GetLength(0); j++)
                    {
                        if (param[j] == 1)
                        {
                            userName = SerializationUtil.ReadString(UBus);
                        }
                        else if (param[j] == 2)
                        {
                            displayName = SerializationUtil.ReadString(UBus);
                        }
                        else
                        {
                            rank = SerializationUtil.ReadInt(UBus);
                        }
                    }
                    // Each model gets only the id, user name and display name.
                    BingoUserInfoModel bingoUser = new BingoUserInfoModel(arrUserIds[i],userName,displayName);
                    listBingoUserInfoModel.Add(bingoUser);
                }
                ThreadControl.QueueOnMainThread(() =>
                {
                    if (BingoMainScript.Instance != null)
                    {
                        LockScene.Instance.gameObject.SetActive(false);
                        BingoMainScript.Instance.receiveUserInfo(listBingoUserInfoModel);
                    }
                });
                break;
            case (int)TofuCMD.CMD_BINGO_BET_RESULT:
                memoryStream = new MemoryStream(pack.getBody());
                UBus = new BinaryReader(memoryStream);
                // The int array result goes out with the receiver id from the header, so the
                // queued action captures pack itself.
                int[] arrReturn = SerializationUtil.deserializeIntArray(UBus);
                
                ThreadControl.QueueOnMainThread(() =>
                {
                    if (BingoMainScript.Instance != null)
                    {
                        LockScene.Instance.gameObject.SetActive(false);
                        BingoMainScript.Instance.receiveBingoBetResult(arrReturn, pack.to.id);
                    }
                });
                    break;
            case (int)TofuCMD.CMD_USER_GET_BINGO_RESULT:
                memoryStream = new MemoryStream(pack.getBody());
                UBus = new BinaryReader(memoryStream);
                // Wire order is bingo id, winning cell, winner id. The call takes bingo id, winner
                // id, then cell.
                int idBingo = SerializationUtil.ReadInt(UBus);
                int cellWin = SerializationUtil.ReadInt(UBus);
                int idWin = SerializationUtil.ReadInt(UBus);
               
                ThreadControl.QueueOnMainThread(() =>
                {
                    if (BingoMainScript.Instance != null)
                    {
                        LockScene.Instance.gameObject.SetActive(false);
                        BingoMainScript.Instance.receiveBingoResult(idBingo, idWin, cellWin);
                    }
                });
                break;
                #endregion

            case (int)TofuCMD.CMD_CHANGE_AVATAR:
                memoryStream = new MemoryStream(pack.getBody());
                UBus = new BinaryReader(memoryStream);
                // The avatar URL goes to EnergyCount.ChangeAvatar, but only while UserInfo exists.
                string avaUrl = SerializationUtil.ReadString(UBus);
                ThreadControl.QueueOnMainThread(() =>
                {
                    if (UserInfo.Instance != null)
                    {
                        LockScene.Instance.gameObject.SetActive(false);
                        EnergyCount.Instance.ChangeAvatar(avaUrl);
                    }
                });
                break;

            case (int)TofuCMD.CMD_XOCDIA_SOLO_REQUEST:
                Debug.Log("receive solo : tidfRom " + pack.from.id + " , tidTo: " + pack.to.id);
                // A request addressed to its own sender is ignored. Returning here skips the
                // cleanup, but no stream has been created at this point.
                if (pack.to.id == pack.from.id)
                {
                    return;
                }
                // Only the addressed player handles the request. Every other player does nothing.
                if (pack.to.id == Config.user.id)
                {
                    memoryStream = new MemoryStream(pack.getBody());
                    UBus = new BinaryReader(memoryStream);
                    XocDiaDatBienModel datbienModel = new XocDiaDatBienModel();
                    datbienModel.idFrom = pack.from.id;
                    datbienModel.idTo = pack.to.id;
                    // The received type is flipped with 1 - x, so 0 becomes 1 and 1 becomes 0,
                    // before it reaches the screen.
                    datbienModel.soloType = 1-SerializationUtil.ReadInt(UBus);
                    datbienModel.amount = SerializationUtil.ReadLong(UBus);
                    datbienModel.tidFrom = pack.from;
                    datbienModel.tidTo = pack.to;

                    ThreadControl.QueueOnMainThread(() =>
                    {
                        if (XocDiaScreen.Instance != null)
                        {
                            LockScene.Instance.gameObject.SetActive(false);
                            XocDiaScreen.Instance.receiveDatBienRequest(datbienModel);
                        }
                    });
                }
                break;
            case (int)TofuCMD.CMD_XOCDIA_SOLO_RESPONSE:
                Debug.Log("receive solo response: tidfRom " + pack.from.id + " , tidTo: " + pack.to.id);
                // A response addressed to its own sender is ignored, before any stream is opened.
                if (pack.to.id == pack.from.id)
                {
                    return;
                }
                // Three views of one response: the addressed player, the player who sent it, and
                // everyone else. Each reads an accept flag, where any non-zero value counts as
                // true, and on acceptance also reads a type and an amount.
                if (pack.to.id == Config.user.id)
                {
                    memoryStream = new MemoryStream(pack.getBody());
                    UBus = new BinaryReader(memoryStream);
                    int acceptInt = SerializationUtil.ReadInt(UBus);
                    Debug.Log("accept1: "+acceptInt);
                    bool isAccept = (acceptInt == 0 ? false : true);
                    XocDiaDatBienModel datbienModel = new XocDiaDatBienModel();
                    datbienModel.idFrom = pack.from.id;
                    datbienModel.idTo = pack.to.id;

                    if (isAccept)
                    {
                        // Addressed player: the type is flipped with 1 - x, as in the request.
                        datbienModel.soloType = 1-SerializationUtil.ReadInt(UBus);
						
                        datbienModel.amount = SerializationUtil.ReadLong(UBus);
                    }
                    Debug.Log(" amount: " + datbienModel.amount);
                    ThreadControl.QueueOnMainThread(() =>
                    {
                        if (XocDiaScreen.Instance != null)
                        {
                            LockScene.Instance.gameObject.SetActive(false);
                            XocDiaScreen.Instance.receiveDatBienResponse(datbienModel, isAccept);
                        }
                    });
                }
                else if (pack.from.id == Config.user.id)
                {
                    memoryStream = new MemoryStream(pack.getBody());
                    UBus = new BinaryReader(memoryStream);
                    int acceptInt = SerializationUtil.ReadInt(UBus);
                    bool isAccept = (acceptInt == 0 ? false : true);
                    XocDiaDatBienModel datbienModel = new XocDiaDatBienModel();
                    datbienModel.idFrom = pack.from.id;
                    datbienModel.idTo = pack.to.id;
                    Debug.Log("accept2: " + acceptInt);
                    if (isAccept)
                    {
                        // Sending player: the type is stored as received, without the flip used in
                        // the other two branches.
                        datbienModel.soloType = SerializationUtil.ReadInt(UBus);
                        datbienModel.amount = SerializationUtil.ReadLong(UBus);
                    }
                    Debug.Log(" amount: " + datbienModel.amount);
                    ThreadControl.QueueOnMainThread(() =>
                    {
                        if (XocDiaScreen.Instance != null)
                        {
                            LockScene.Instance.gameObject.SetActive(false);
                            XocDiaScreen.Instance.receiveDatBienResponse(datbienModel, isAccept);
                        }
                    });
                }
                else
                {
                    memoryStream = new MemoryStream(pack.getBody());
                    UBus = new BinaryReader(memoryStream);
                    int acceptInt = SerializationUtil.ReadInt(UBus);
                    bool isAccept = (acceptInt == 0 ? false : true);
                    XocDiaDatBienModel datbienModel = new XocDiaDatBienModel();
                    datbienModel.idFrom = pack.from.id;
                    datbienModel.idTo = pack.to.id;
                    Debug.Log("accept3: " + acceptInt);
                    if (isAccept)
                    {
						// Onlookers get the flipped type and go to receiveOtherDatBienResponse.
						datbienModel.soloType = 1-SerializationUtil.ReadInt(UBus);
                        datbienModel.amount = SerializationUtil.ReadLong(UBus);
                    }
                    ThreadControl.QueueOnMainThread(() =>
                    {
                        if (XocDiaScreen.Instance != null)
                        {
                            LockScene.Instance.gameObject.SetActive(false);
                            XocDiaScreen.Instance.receiveOtherDatBienResponse(datbienModel, isAccept);
                        }
                    });
                }
                break;
            case (int)TofuCMD.CMD_XOCDIA_WAIT_CAN_KEO:
                // There is no body. It hides LockScene and starts the boss CanKeo step on
                // XocDiaScreen.
                ThreadControl.QueueOnMainThread(() =>
                {
                    if (XocDiaScreen.Instance != null)
                    {
                        LockScene.Instance.gameObject.SetActive(false);
                        XocDiaScreen.Instance.BossBeginCanKeo();
                    }
                });
                break;
            case (int)TofuCMD.XOCDIA_WAIT_CAN_KEO:
                // The BauCua variant only hides LockScene, and only when the screen exists.
                ThreadControl.QueueOnMainThread(() =>
                {
                    if (BauCuaScreen.Instance != null)
                    {
                        LockScene.Instance.gameObject.SetActive(false);
                    }
				});
                    break;
            case (int)TofuCMD.CMD_XOCDIA_DOI_BOSS_AFTER_WAIT:
                memoryStream = new MemoryStream(pack.getBody());
                UBus = new BinaryReader(memoryStream);

                // Only the value 1 sets the flag. When XocDiaScreen is absent but the selected
                // game is 'xocdia', the flag goes to EnergyCount.WaitXocDiaAwakeFinish instead.
                int iNeedXDRegisBoss = SerializationUtil.ReadInt(UBus);
                bool isNeedRegisBoss = (iNeedXDRegisBoss == 1 ? true : false);
                Debug.Log("receive xocdia wait change boss");
                ThreadControl.QueueOnMainThread(() =>
                {
                    if (XocDiaScreen.Instance != null)
                    {
                        LockScene.Instance.gameObject.SetActive(false);
                        XocDiaScreen.Instance.receiveXocDiaWaitChangeBoss(isNeedRegisBoss);
                        Debug.Log("send to xocdia screen");
                    }
                    else if (Config.gameTID.domain == "xocdia")
                    {
                        EnergyCount.Instance.WaitXocDiaAwakeFinish(isNeedRegisBoss);
                    }
                });
                break;
            case (int)TofuCMD.XOCDIA_DOI_BOSS_AFTER_WAIT:
                memoryStream = new MemoryStream(pack.getBody());
                UBus = new BinaryReader(memoryStream);

                // Same logic as the XocDia version, using BauCuaScreen or
                // EnergyCount.WaitBauCuaAwakeFinish.
                int iNeedXDRegisBossBc = SerializationUtil.ReadInt(UBus);
                bool isNeedRegisBossBc = (iNeedXDRegisBossBc == 1 ? true : false);

                ThreadControl.QueueOnMainThread(() =>
                {
                    if (BauCuaScreen.Instance != null)
                    {
                        LockScene.Instance.gameObject.SetActive(false);
                        BauCuaScreen.Instance.receiveBauCuaWaitChangeBoss(isNeedRegisBossBc);
                    }
                    else if (Config.gameTID.domain == "baucua")
                    {
                        EnergyCount.Instance.WaitBauCuaAwakeFinish(isNeedRegisBossBc);
                    }
                });
                break;

            #region
            case (int)TofuCMD.CMD_BONG_DA_LIST:
                memoryStream = new MemoryStream(pack.getBody());
                UBus = new BinaryReader(memoryStream);
                // Handled directly, not queued. Matches are sorted ascending by remainTime, so 30,
                // 10, 20 becomes 10, 20, 30, and OrderBy keeps ties in the order received.
                Array listBongDa = SerializationUtil.deserializeArray(UBus, typeof(BongDa));
                List<BongDa> listDanhSach = new List<BongDa>();
                Debug.Log(listBongDa.Length);

                for (int i = 0; i < listBongDa.GetLength(0); i++)
                {
                    listDanhSach.Add((BongDa)listBongDa.GetValue(i));
                }
                Debug.Log(listDanhSach.Count);
                listDanhSach = listDanhSach.OrderBy(o => o.remainTime).ToList();
                EnergyCount.Instance.InitListDanhSach(listDanhSach);
                break;
            case (int)TofuCMD.CMD_BONG_DA_LIST_KET_QUA:
                memoryStream = new MemoryStream(pack.getBody());
                UBus = new BinaryReader(memoryStream);
                Array listBongDaKQ = SerializationUtil.deserializeArray(UBus, typeof(BongDa));
                List<BongDa> listKQ = new List<BongDa>();
                Debug.Log(listBongDaKQ.Length);

                for (int i = 0; i < listBongDaKQ.GetLength(0); i++)
                {
                    listKQ.Add((BongDa)listBongDaKQ.GetValue(i));
                }
                Debug.Log(listKQ.Count);
                // Results are sorted descending by remainTime through a custom comparison, so 10,
                // 30, 20 becomes 30, 20, 10. List.Sort is not stable, so equal times may change
                // order.
                listKQ.Sort(delegate (BongDa t1, BongDa t2)
                {
                    if (t2.remainTime > t1.remainTime)
                    {
                        return 1;
                    }
                    else if (t2.remainTime < t1.remainTime)
                    {
                        return -1;
                    }
                    return 0;
                });
                EnergyCount.Instance.InitListResult(listKQ);
                break;
            case (int)TofuCMD.CMD_BONG_DA_LIST_THONG_BAO:
                memoryStream = new MemoryStream(pack.getBody());
                UBus = new BinaryReader(memoryStream);
                // The body is not read. It resets EnergyCount's list, and MS_BONG_DA_LIST does the
                // same.
                EnergyCount.Instance.resetList();
                break;
            case (int)TofuCMD.MS_BONG_DA_LIST:
                memoryStream = new MemoryStream(pack.getBody());
                UBus = new BinaryReader(memoryStream);
                EnergyCount.Instance.resetList();
                break;
            case (int)TofuCMD.CMD_BONG_DA_LIST_BET:
                memoryStream = new MemoryStream(pack.getBody());
                UBus = new BinaryReader(memoryStream);
                // The bet history goes directly to EnergyCount.InitListHistory.
                Array listBongDaBet = SerializationUtil.deserializeArray(UBus, typeof(BongDaHistoryBet));
                List<BongDaHistoryBet> listBet = new List<BongDaHistoryBet>();
                Debug.Log(listBongDaBet.Length);

                for (int i = 0; i < listBongDaBet.GetLength(0); i++)
                {
                    listBet.Add((BongDaHistoryBet)listBongDaBet.GetValue(i));
                }
                Debug.Log(listBet.Count);
                
                EnergyCount.Instance.InitListHistory(listBet);
                break;
            case (int)TofuCMD.CMD_BONG_DA_LHS:
                memoryStream = new MemoryStream(pack.getBody());
                UBus = new BinaryReader(memoryStream);
                // This packet only triggers a new match history request; no data is read.
                ClientRequest.RequestListMatchHistory();
                break;

            #endregion

            #region dap trung
            case (int)TofuCMD.CMD_LIST_GIFTDAPTRUNG:
                memoryStream = new MemoryStream(pack.getBody());
                UBus = new BinaryReader(memoryStream);
                // The item list goes directly to EnergyCount.InitListDapTrung.
                Array listDapTrung = SerializationUtil.deserializeArray(UBus, typeof(ShopItem));
                List<ShopItem> arrDapTrung = new List<ShopItem>();
                for (int i = 0; i < listDapTrung.Length; i++)
                {
                    arrDapTrung.Add((ShopItem)listDapTrung.GetValue(i));
                }
                EnergyCount.Instance.InitListDapTrung(arrDapTrung);

                break;
            case (int)TofuCMD.CMD_WIN_GIFTDAPTRUNG:
                memoryStream = new MemoryStream(pack.getBody());
                UBus = new BinaryReader(memoryStream);

                
                // Body order: an item index, then a result text, which together open the DapTrung
                // scene through EnergyCount.
                int iDapTrung = SerializationUtil.ReadInt(UBus);

                string resultDapTrung = SerializationUtil.ReadString(UBus);

                Debug.Log("vat pham la "+iDapTrung);
                EnergyCount.Instance.OpenDapTrungScene(iDapTrung, resultDapTrung);
                break;
            case (int)TofuCMD.CMD_LIST_GIFTDAPTRUNG_HIS:
                memoryStream = new MemoryStream(pack.getBody());
                UBus = new BinaryReader(memoryStream);
                // History entries go directly to EnergyCount.InitDaptrungHistory.
                Array listDapTrungHis = SerializationUtil.deserializeArray(UBus, typeof(DoiThuongHistory));
                List<DoiThuongHistory> arrDapTrungHis = new List<DoiThuongHistory>();
                for (int i = 0; i < listDapTrungHis.Length; i++)
                {
                    arrDapTrungHis.Add((DoiThuongHistory)listDapTrungHis.GetValue(i));
                }
                EnergyCount.Instance.InitDaptrungHistory(arrDapTrungHis);
                break;
            case (int)TofuCMD.CMD_LIST_GIFTDAPTRUNG_SEND:
                memoryStream = new MemoryStream(pack.getBody());
                UBus = new BinaryReader(memoryStream);

                // Two strings in order, contentDapTrungName then contentDapTrungPhone, passed to
                // InitListThe.
                string contentDapTrungName = SerializationUtil.ReadString(UBus);
                string contentDapTrungPhone = SerializationUtil.ReadString(UBus);
                EnergyCount.Instance.InitListThe(contentDapTrungName, contentDapTrungPhone);
                break;
            case (int)TofuCMD.CMD_LIST_GIFTDAPTRUNG_MESS:
                memoryStream = new MemoryStream(pack.getBody());
                UBus = new BinaryReader(memoryStream);

                // The notice code string goes to EnergyCount.showNotice.
                string noticeCode = SerializationUtil.ReadString(UBus);
                EnergyCount.Instance.showNotice(noticeCode);
                break;
                #endregion

            #region XO_SO

            case (int)TofuCMD.CMD_XO_SO_LIST:
                memoryStream = new MemoryStream(pack.getBody());
                UBus = new BinaryReader(memoryStream);

                // The result list goes to XoSoPopup only if it exists.
                Array listsXoSo = SerializationUtil.deserializeArray(UBus, typeof(XoSo));

                List<XoSo> listXoSo = new List<XoSo>();
                listXoSo.Clear();

                for (int i = 0; i < listsXoSo.Length; i++)
                {
                    listXoSo.Add((XoSo)listsXoSo.GetValue(i));
                }

                ThreadControl.QueueOnMainThread(() =>
                {
                    if (XoSoPopup.Instance != null)
                    {
                        XoSoPopup.Instance.ReceiveXoSoResultList(listXoSo);
                    }
                });
                break;
            case (int)TofuCMD.CMD_XO_SO_BOSS_SUCCESS:
                memoryStream = new MemoryStream(pack.getBody());
                UBus = new BinaryReader(memoryStream);

                // Only the value 1 reaches the popup. Other values are dropped.
                int xoSoBossSuccess = SerializationUtil.ReadInt(UBus);

                ThreadControl.QueueOnMainThread(() =>
                {
                    if (XoSoPopup.Instance != null && xoSoBossSuccess == 1)
                    {
                        XoSoPopup.Instance.ReceiveXoSoBoss();
                    }
                });
                break;
            case (int)TofuCMD.CMD_XOSO_BOSS_LIST:
                memoryStream = new MemoryStream(pack.getBody());
                UBus = new BinaryReader(memoryStream);

                // Body order: a page number, then the boss entries for that page.
                int page = SerializationUtil.ReadInt(UBus);

                Array listsXoBoss = SerializationUtil.deserializeArray(UBus, typeof(BossXoSo));

                List<BossXoSo> listBossXoSo = new List<BossXoSo>();
                listBossXoSo.Clear();

                for (int i = 0; i < listsXoBoss.Length; i++)
                {
                    listBossXoSo.Add((BossXoSo)listsXoBoss.GetValue(i));
                }

                ThreadControl.QueueOnMainThread(() =>
                {
                    if (XoSoPopup.Instance != null)
                    {
                        XoSoPopup.Instance.ReceiveXoSoListBoss(page, listBossXoSo);
                    }
                });
                break;
            case (int)TofuCMD.CMD_XO_SO_BET_SUCCESS:
                memoryStream = new MemoryStream(pack.getBody());
                UBus = new BinaryReader(memoryStream);

                // Only the value 1 reaches the popup.
                int xoSoBetSuccess = SerializationUtil.ReadInt(UBus);

                ThreadControl.QueueOnMainThread(() =>
                {
                    if (XoSoPopup.Instance != null && xoSoBetSuccess == 1)
                    {
                        XoSoPopup.Instance.ReceiveXoSoBetSuccess();
                    }
                });
                break;

            case (int)TofuCMD.CMD_XO_SO_GET_BOSS_INFO_SUCCESS:
                memoryStream = new MemoryStream(pack.getBody());
                UBus = new BinaryReader(memoryStream);

                // The body is not read. It notifies XoSoPopup if it exists.
                ThreadControl.QueueOnMainThread(() =>
                {
                    if (XoSoPopup.Instance != null)
                    {
                        XoSoPopup.Instance.ReceiveXoSoBossInfo();
                    }
                });
                break;
            case (int)TofuCMD.CMD_XO_SO_BET_LIST_APPLY:
                memoryStream = new MemoryStream(pack.getBody());
                UBus = new BinaryReader(memoryStream);
                // Body order: an apply value, a page number, then strings. Config.GetListXoSoBet
                // expands each string into a list of bets, and the lists are joined in order.
                int xoSoBetApply = SerializationUtil.ReadInt(UBus);
                int xoSoBetPage = SerializationUtil.ReadInt(UBus);
                string[] arrBetApply = SerializationUtil.deserializeStringArray(UBus);
                List<XoSoBet> listxoSoBet = new List<XoSoBet>();
                listxoSoBet.Clear();
                for (int i = 0; i < arrBetApply.Length; i++)
                {
                    listxoSoBet.AddRange(Config.GetListXoSoBet(arrBetApply[i]));
                }
                ThreadControl.QueueOnMainThread(() =>
                {
                    if (XoSoPopup.Instance != null)
                    {
                        XoSoPopup.Instance.ReceiveXoSoBetApply(listxoSoBet, xoSoBetPage, xoSoBetApply);
                    }
                });
                break;

            case (int)TofuCMD.CMD_XO_SO_BOSS_REJECT_SUCCESS:
                memoryStream = new MemoryStream(pack.getBody());
                UBus = new BinaryReader(memoryStream);

                // Only the value 1 reaches the popup.
                int xoSoBossRejectSuccess = SerializationUtil.ReadInt(UBus);

                ThreadControl.QueueOnMainThread(() =>
                {
                    if (XoSoPopup.Instance != null && xoSoBossRejectSuccess == 1)
                    {
                        XoSoPopup.Instance.ReceiveXoSoBossRejectSuccess();
                    }
                });
                break;
            case (int)TofuCMD.CMD_XO_SO_GET_HISTORY_BOSS_SUCCESS:
                memoryStream = new MemoryStream(pack.getBody());
                UBus = new BinaryReader(memoryStream);

                // Body order: a page number, then the history entries for that page.
                int pageXoSoHistory = SerializationUtil.ReadInt(UBus);

                Array listsXoSoHistory = SerializationUtil.deserializeArray(UBus, typeof(XoSoHistory));

                List<XoSoHistory> listXoSoHistory = new List<XoSoHistory>();
                listXoSoHistory.Clear();

                for (int i = 0; i < listsXoSoHistory.Length; i++)
                {
                    listXoSoHistory.Add((XoSoHistory)listsXoSoHistory.GetValue(i));
                }

                ThreadControl.QueueOnMainThread(() =>
                {
                    if (XoSoPopup.Instance != null)
                    {
                        XoSoPopup.Instance.ReceiveXoSoHistory(listXoSoHistory, pageXoSoHistory);
                    }
                });
                break;
            case (int)TofuCMD.CMD_XO_SO_GET_BET_HISTORY_SUCCESS:
                memoryStream = new MemoryStream(pack.getBody());
                UBus = new BinaryReader(memoryStream);
                // Body order: a page number, then bet strings, expanded the same way as in
                // CMD_XO_SO_BET_LIST_APPLY.
                int xoSoBetNowPage = SerializationUtil.ReadInt(UBus);
                string[] arrBetNow = SerializationUtil.deserializeStringArray(UBus);
                List<XoSoBet> listxoSoBetNow = new List<XoSoBet>();
                listxoSoBetNow.Clear();
                for (int i = 0; i < arrBetNow.Length; i++)
                {
                    listxoSoBetNow.AddRange(Config.GetListXoSoBet(arrBetNow[i]));
                }

                ThreadControl.QueueOnMainThread(() =>
                {
                    if (XoSoPopup.Instance != null)
                    {
                        XoSoPopup.Instance.ReceiveXoSoHistoryNow(listxoSoBetNow, xoSoBetNowPage);
                    }
                });
                break;
            #endregion
			#region TAI XIU
			case (int)TofuCMD.CMD_TAI_XIU_INFO:
                 memoryStream = new MemoryStream(pack.getBody());
                UBus = new BinaryReader(memoryStream);
				 // No data is read. Receiving this packet sends a new TaiXiu request.
				 ClientRequest.requestTaiXiu();
				 break;
			case (int)TofuCMD.CMD_TAI_XIU_SESSION:
				memoryStream = new MemoryStream(pack.getBody());
				UBus = new BinaryReader(memoryStream);
				 // Body order: the session object, the total Tai bet, the total Xiu bet, then an
				 // int array of gates. Each gate is logged before everything goes to InitTaiXiu,
				 // directly rather than queued.
				 TaiXiu taiXiu = (TaiXiu)SerializationUtil.deserialize(UBus, typeof(TaiXiu));
				 long betTaiTaiXiu = SerializationUtil.ReadLong(UBus);
				 long betXiuTaiXiu = SerializationUtil.ReadLong(UBus);
				 int[] gates = SerializationUtil.deserializeIntArray(UBus);
				 for (int i =0; i<gates.Length; i++)
				 {
					Debug.Log(gates[i]);
				 }
				 EnergyCount.Instance.InitTaiXiu(taiXiu, betTaiTaiXiu, betXiuTaiXiu, gates);
				 break;
			case (int)TofuCMD.CMD_TAI_XIU_SESSION_BET:
				memoryStream = new MemoryStream(pack.getBody());
				UBus = new BinaryReader(memoryStream);
				// Body order: bet type (int), amount (long), the player's balance read as an int,
				// then the player's total bet (long).
				int typeBet = SerializationUtil.ReadInt(UBus);
				long amountBetTaiXiu = SerializationUtil.ReadLong(UBus);
				int myBalanceTaiXiu = SerializationUtil.ReadInt(UBus);
				long myBetTotal = SerializationUtil.ReadLong(UBus);
				EnergyCount.Instance.TaiXiuBet(typeBet, amountBetTaiXiu,myBalanceTaiXiu,myBetTotal);
				break;
			case (int)TofuCMD.CMD_TAI_XIU_SESSION_CLIENT_UPDATE:
				memoryStream = new MemoryStream(pack.getBody());
				UBus = new BinaryReader(memoryStream);
				// Body order: update type, bet quantity, then the Tai and Xiu totals as longs.
				int typeUpdate = SerializationUtil.ReadInt(UBus);
				int quantityBet = SerializationUtil.ReadInt(UBus);
				long updateTaiBetAmount = SerializationUtil.ReadLong(UBus);
				long updateXiuBetAmount = SerializationUtil.ReadLong(UBus);
				EnergyCount.Instance.UpdateTaiXiu(typeUpdate, quantityBet, updateTaiBetAmount, updateXiuBetAmount);
				break;
			case (int)TofuCMD.CMD_TAI_XIU_RESULT:
				memoryStream = new MemoryStream(pack.getBody());
				UBus = new BinaryReader(memoryStream);
				// The result gates go to EnergyCount.TaiXiuResult.
				int[] gatesTx = SerializationUtil.deserializeIntArray(UBus);
				EnergyCount.Instance.TaiXiuResult(gatesTx);
				 break;
			case (int)TofuCMD.CMD_TAI_XIU_END:
				memoryStream = new MemoryStream(pack.getBody());
				UBus = new BinaryReader(memoryStream);
				// The closing balance is read as a long and passed to TaiXiuEnd.
				long balance = SerializationUtil.ReadLong(UBus);
				EnergyCount.Instance.TaiXiuEnd(balance);
				 break;
			case (int)TofuCMD.CMD_TAI_XIU_START:
				memoryStream = new MemoryStream(pack.getBody());
				UBus = new BinaryReader(memoryStream);
				// The remaining time int is passed to TaiXiuStart.
				int timeRemain = SerializationUtil.ReadInt(UBus);
				EnergyCount.Instance.TaiXiuStart(timeRemain);
				 break;
			case (int)TofuCMD.CMD_TAI_XIU_EXCESS_BET_RETURN:
				memoryStream = new MemoryStream(pack.getBody());
				UBus = new BinaryReader(memoryStream);
				// Body order: type, then the returned amount and the returned gem amount, both
				// longs.
				int typeXiu= SerializationUtil.ReadInt(UBus);
				long amountReturn = SerializationUtil.ReadLong(UBus);
				
				long gemReturn = SerializationUtil.ReadLong(UBus);
				EnergyCount.Instance.TaiXiuRefund(typeXiu, amountReturn, gemReturn);
				 break;
			case (int)TofuCMD.CMD_TAI_XIU_RANK:
				memoryStream = new MemoryStream(pack.getBody());
				UBus = new BinaryReader(memoryStream);
				// Body order: the player's own rank, then the top players.
				int myRankTaiXiu = SerializationUtil.ReadInt(UBus);
			 	Array listUserInfoModel = SerializationUtil.deserializeArray(UBus, typeof(UserInfoModel));
				List<UserInfoModel> arrTopTaiXiu = new List<UserInfoModel>();
				arrTopTaiXiu.Clear();
				for (int i=0; i < listUserInfoModel.Length; i++)
				{
				 	arrTopTaiXiu.Add((UserInfoModel)listUserInfoModel.GetValue(i));
				}
				EnergyCount.Instance.TaiXiuRank(myRankTaiXiu, arrTopTaiXiu);
				break;
			case (int)TofuCMD.CMD_TAI_XIU_LIST_RESULT:
				memoryStream = new MemoryStream(pack.getBody());
				UBus = new BinaryReader(memoryStream);
				// MatchLog history goes to EnergyCount.TaiXiuHistory.
				Array listHistoryTaiXiu = SerializationUtil.deserializeArray(UBus, typeof(MatchLog));
				List<MatchLog> arrHistoryTaiXiu = new List<MatchLog>();
				arrHistoryTaiXiu.Clear();
				for (int i=0; i < listHistoryTaiXiu.Length; i++)
				{
				 	arrHistoryTaiXiu.Add((MatchLog)listHistoryTaiXiu.GetValue(i));
				}
				EnergyCount.Instance.TaiXiuHistory(arrHistoryTaiXiu);
				break;
			case (int)TofuCMD.CMD_RETRIEVE_POPUP:
				memoryStream = new MemoryStream(pack.getBody());
				UBus = new BinaryReader(memoryStream);
				// The message text is passed to showRetrievePopUp.
				string messages= SerializationUtil.ReadString(UBus);
				EnergyCount.Instance.showRetrievePopUp(messages);
				 break;
			#endregion


			#region Phom
			case (int)TofuCMD.CMD_BA_CAY_WAIT_CHANGE_BOSS:
				memoryStream = new MemoryStream(pack.getBody());
				UBus = new BinaryReader(memoryStream);
				// Two ids are read in order. Only the second, the new boss id, goes to
				// SetRegisterBoss.
				int idBaCay = SerializationUtil.ReadInt(UBus);
				int idBaCayNewBoss = SerializationUtil.ReadInt(UBus);
				ThreadControl.QueueOnMainThread(() =>
				{
					if (BaCayScreen.Instance != null)
					{
						BaCayScreen.Instance.SetRegisterBoss(idBaCayNewBoss);
					}
				});
			break;
			// Same gating as the XocDia request, but the body is only an amount, and the amount is
			// not altered.
			case (int)TofuCMD.CMD_BACAY_SOLO_REQUEST:
				Debug.Log("receive solo : tidfRom " + pack.from.id + " , tidTo: " + pack.to.id);
				if (pack.to.id == pack.from.id)
				{
					return;
				}
				if (pack.to.id == Config.user.id)
				{
					memoryStream = new MemoryStream(pack.getBody());
					UBus = new BinaryReader(memoryStream);
					BaCayDanhBienModel datbienModel = new BaCayDanhBienModel();
					datbienModel.idFrom = pack.from.id;
					datbienModel.idTo = pack.to.id;
					datbienModel.amount = SerializationUtil.ReadLong(UBus);
					datbienModel.tidFrom = pack.from;
					datbienModel.tidTo = pack.to;

					ThreadControl.QueueOnMainThread(() =>
					{
						if (BaCayScreen.Instance != null)
						{
							LockScene.Instance.gameObject.SetActive(false);
							BaCayScreen.Instance.receiveDatBienRequest(datbienModel);
						}
					});
				}
				break;
			case (int)TofuCMD.CMD_BACAY_SOLO_RESPONSE:
				Debug.Log("receive solo response: tidfRom " + pack.from.id + " , tidTo: " + pack.to.id);
				if (pack.to.id == pack.from.id)
				{
					return;
				}
				// The addressed player and the sender share one branch and both use
				// receiveDatBienResponse. Everyone else uses receiveOtherDatBienResponse. Only an
				// amount follows an acceptance.
				if (pack.to.id == Config.user.id || pack.from.id == Config.user.id)
				{
					memoryStream = new MemoryStream(pack.getBody());
					UBus = new BinaryReader(memoryStream);
					int acceptInt = SerializationUtil.ReadInt(UBus);
					bool isAccept = (acceptInt == 0 ? false : true);
					BaCayDanhBienModel datbienModel = new BaCayDanhBienModel();
					datbienModel.idFrom = pack.from.id;
					datbienModel.idTo = pack.to.id;
					Debug.Log("accept1: " + isAccept);
					if (isAccept)
					{
						datbienModel.amount = SerializationUtil.ReadLong(UBus);
					}
					ThreadControl.QueueOnMainThread(() =>
					{
						if (BaCayScreen.Instance != null)
						{
							LockScene.Instance.gameObject.SetActive(false);
							BaCayScreen.Instance.receiveDatBienResponse(datbienModel, isAccept);
						}
					});
				}
				else
				{
					memoryStream = new MemoryStream(pack.getBody());
					UBus = new BinaryReader(memoryStream);
					int acceptInt = SerializationUtil.ReadInt(UBus);
					bool isAccept = (acceptInt == 0 ? false : true);
					BaCayDanhBienModel datbienModel = new BaCayDanhBienModel();
					datbienModel.idFrom = pack.from.id;
					datbienModel.idTo = pack.to.id;
					Debug.Log("accept3: " + acceptInt);
					if (isAccept)
					{
						datbienModel.amount = SerializationUtil.ReadLong(UBus);
					}
					ThreadControl.QueueOnMainThread(() =>
					{
						if (BaCayScreen.Instance != null)
						{
							LockScene.Instance.gameObject.SetActive(false);
							BaCayScreen.Instance.receiveOtherDatBienResponse(datbienModel, isAccept);
						}
					});
				}
				break;
				case (int)TofuCMD.CMD_BACAY_TIENTUONG:
				memoryStream = new MemoryStream(pack.getBody());
                UBus = new BinaryReader(memoryStream);
                // Body order: bettor id, bet type, amount. Type 0 shows a bet with its amount,
                // type 1 calls ReceiveVaoGa, and any other type is only logged.
                int idUserbet = SerializationUtil.ReadInt(UBus);
                int typeBet1 = SerializationUtil.ReadInt(UBus);
                long amountBet = SerializationUtil.ReadLong(UBus);

                ThreadControl.QueueOnMainThread(() =>
                {
                    if (BaCayScreen.Instance != null)
                    {

                        if (typeBet1 == 0)
                        {

                            BaCayScreen.Instance.ReceiveBet(idUserbet, amountBet);
                        }
                        else if (typeBet1 == 1)
                        {
                            BaCayScreen.Instance.ReceiveVaoGa(idUserbet);
                        }
                        else
                        {

                            Debug.Log("bet ba cay loi ne ba con oi");
                        }
                    }
                });
                break;
                case (int)TofuCMD.CMD_BA_CAY_KE_CUA_RESPONSE:
                memoryStream = new MemoryStream(pack.getBody());
                UBus = new BinaryReader(memoryStream);

                // A zero first value means failure and is only logged. Otherwise a long amount
                // follows and is shown with the header's from and to ids.
                int amountKeCuaResult = SerializationUtil.ReadInt(UBus);
                if (amountKeCuaResult == 0)
                {
                    Debug.Log("kecuafail");
                }
                else
                {
                    long amountKeCua = SerializationUtil.ReadLong(UBus);
                    int idTo = pack.to.id;
                    int idFrom = pack.from.id;
                    ThreadControl.QueueOnMainThread(() =>
                    {
                        if (BaCayScreen.Instance != null)
                        {
                            BaCayScreen.Instance.ReceiveKeCua(amountKeCua, idFrom, idTo);
                        }
                    });
                }
                break;
            case (int)TofuCMD.CMD_BA_CAY_NEW_BOSS:
                memoryStream = new MemoryStream(pack.getBody());
                UBus = new BinaryReader(memoryStream);

                // Only the value 1 sets the flag. It is handled directly through EnergyCount, not
                // queued.
                int iNeedBCRegisBoss = SerializationUtil.ReadInt(UBus);
                bool isNeedRegisBosses = (iNeedBCRegisBoss == 1 ? true : false);
                Debug.Log("receive bacay wait change boss");
                EnergyCount.Instance.ChangeBossBaCay(isNeedRegisBosses);
                break;
            #endregion
            case (int)TofuCMD.CMD_USER_COUNT_CHAT:
                memoryStream = new MemoryStream(pack.getBody());
                UBus = new BinaryReader(memoryStream);
                // Config.ccu is updated and shown on the game list immediately, outside the
                // main-thread queue.
                Config.ccu = SerializationUtil.ReadInt(UBus);
                if (ListGameScreen.Instance != null)
                {
                    ListGameScreen.Instance.ShowCCU(Config.ccu);
                }
                break;
                #region NAPNEW
                case (int)TofuCMD.CMD_TAKE_USER_PAYMENT_HISTORY:
                memoryStream = new MemoryStream(pack.getBody());
                UBus = new BinaryReader(memoryStream);

                // Payment history goes to TheNewShop, with no fallback screen.
                Array listPayHis = SerializationUtil.deserializeArray(UBus, typeof(PaymentHistory));
                List<PaymentHistory> arrPaymentHistory = new List<PaymentHistory>();
                for (int i = 0; i < listPayHis.Length; i++)
                {
                    arrPaymentHistory.Add((PaymentHistory)listPayHis.GetValue(i));
                }

                ThreadControl.QueueOnMainThread(() =>
                {
                    TheNewShop.Instance.ShowListPaymentHistory(arrPaymentHistory);
                });
                break;
                case (int)TofuCMD.CMD_TAKE_USER_HISTORY:
                memoryStream = new MemoryStream(pack.getBody());
                UBus = new BinaryReader(memoryStream);

                // Transfer history goes to TheNewShop, with no fallback screen.
                Array listTransHis = SerializationUtil.deserializeArray(UBus, typeof(TransferHistory));
                List<TransferHistory> arrTransferHistory = new List<TransferHistory>();
                for (int i = 0; i < listTransHis.Length; i++)
                {
                    arrTransferHistory.Add((TransferHistory)listTransHis.GetValue(i));
                }

                ThreadControl.QueueOnMainThread(() =>
                {
                    TheNewShop.Instance.ShowListTransferHistory(arrTransferHistory);
                });
                break;
                case (int)TofuCMD.CMD_USER_INIT_URL_DOI_THE:
                // There is no body. It opens the transfer history view in TheNewShop.
                ThreadControl.QueueOnMainThread(() =>
                {
                    TheNewShop.Instance.ClickTransferHistory();
                });
                break;
                #endregion

        }

        // Closes the reader and stream opened by whichever branch parsed a body. The queued
        // actions only use locals, so closing here does not cut off data they still need.
        if (UBus != null)
            UBus.Close();
        if (memoryStream != null)
        {
            memoryStream.Close();
            memoryStream.Dispose();
        }
    }
}
