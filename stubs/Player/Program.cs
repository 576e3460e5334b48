// The start: stands in for the Unity player. It builds the first scene (the kept managers the game expects
// from it), loads "MSplash", runs frames and reads typed commands from standard input in place of touches.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using UnityEngine;

public static class Player
{
    static readonly Type[] keptManagers = {
        typeof(LockScene), typeof(ThreadControl), typeof(EnergyCount), typeof(SoundManager), typeof(Toat), typeof(Toat2),
        typeof(ThongBao), typeof(ThongBaoDisConnect), typeof(DestroyThread), typeof(LoadAssetFromAssetBundle),
        typeof(PluginAPI), typeof(App360Plugin), typeof(Native)
    };

    // What the saved scenes and prefabs hold that the code relies on: "Scene-or-prefab.field... what" (the words: Host.Held).
    static readonly string[] sceneTable = {
        "LiengScreen.listPlayer 4 as player#", "LiengScreen.listDiemLabel 4 as diem in listPlayer", "LiengScreen.listPosChiaBai 4",
        "LiengScreen.listPlayer.avatarPlayer none", "LiengScreen.listPlayer.goldLabel kids 1",
        "TienLenBaseScreen.listPlayer 4 as player#", "MauBinhScreen.listPlayer 4 as player#", "TaLaScreen.listPlayer 4 as player#",
        "TienLenBaseScreen.startButton off", "MauBinhScreen.startButton off", "TaLaScreen.startButton off",
        "XocDiaScreen.listPlayer 6 as player#", "XocDiaScreen.listTongCuoc 6 as cua#", "XocDiaScreen.listMyCuoc 6 as cuaMy# in listTongCuoc",
        "XocDiaScreen.listPlayer.txtName in userObj", "XocDiaScreen.listPlayer.txtChip in userObj",
        "XocDiaScreen.listCuaWin 6 as win in listTongCuoc", "XocDiaScreen.dia.listResults 4 as quan#",
        "XocDiaScreen.datBienManager.popup.manager find", "XocDiaScreen.datBienManager.popup.txtContent blank",
        "BauCuaScreen.listName 6 as player#", "BauCuaScreen.listGoldWin 6 as goldWin in listName", "BauCuaScreen.listChat 6 as chat in listName",
        "BauCuaScreen.listEmotion 6 as emotion in listName", "BauCuaScreen.listTongCuoc 6 as cua#",
        "BauCuaScreen.listMyCuoc 6 as cuaMy# in listTongCuoc", "BauCuaScreen.dia.listResults 6 as xucxac#",
        "BauCuaScreen.dia.listSpriteKq 3 as kq# in showMatchResult",
        "BaCayScreen.listName 6 as player#", "BaCayScreen.listCard 6 as card in listName", "BaCayScreen.listBet 6 as bet in listName",
        "BaCayScreen.listBien 6 as bien in listName", "BaCayScreen.listGoldWin 6 as goldWin in listName",
        "BaCayScreen.listChat 6 as chat in listName", "BaCayScreen.listEmotion 6 as emotion in listName",
        "ManageTableScreen.moneyType 2 send ShowListBet", "ManageTableScreen.typeCreate 2", "BetGameGroup.listBetGame 4 as bet#",
        "TutorialPopup.listObjectTuts 3 as tut#",
        "PopupMission.missionItemPrefab.textGiftItem 2", "PopupMission.missionItemPrefab.iconGift 2",
        "BingoBoard.mainScript none", "BingoBoard.model off", "BingoBoard.winMessage text Bạn đã trúng thưởng!",
        "BingoBoard.loseMessage text Bạn không trúng thưởng", "BingoBoard.waitMessage text Đang chờ quay số",
        "BingoBoard.betMessage text Chọn ô và đặt cược", "BingoBoard.textKetThuc text Đã kết thúc",
        "theNewShop.listTab 7 pick 0 send ChangeTab", "theNewShop.listMethod 4 pick 0 send Request", "popUpCard.cardType 3 pick 0", "popUpSMS.telco 3 pick 0",
        "SwitchGemScreen.shopType 5 send setType", "SwitchGemScreen.buygold 2 send setPaymentType",
        "SwitchGemScreen.buygem 4 send setPaymentType", "SwitchGemScreen.autoScrollableAreaVip up 2",
        "UserInfo.groupSortBt 3", "SettingPopup.vibrate send setVibrate", "SettingPopup.mode send setupmode",
        "Notifications.checkAlwaysHide send setAlwaysHide",
        "RankPopup.listMenuRankOld 3 with ItemMenuRank", "RankPopup.listMenuRankOld#0.rankName text rankwin",
        "RankPopup.listMenuRankOld#1.rankName text rankchip", "RankPopup.listMenuRankOld#2.rankName text ranklevel",
        "chatBox.group 6 as phrase# send OnChatIconClick pick 0", "chatBox.group#0 text Chào cả bàn", "chatBox.group#1 text Nhanh lên nào",
        "chatBox.group#2 text Chơi hay quá", "chatBox.group#3 text Đen quá", "chatBox.group#4 text Đánh đi chứ", "chatBox.group#5 text Hẹn gặp lại",
        "listEmotion.group 12 as icon# send OnEmotionIconClick",
    };

    public static void Start(string ip, string port, string dataPath)
    {
        Host.ResourcesPath = Path.Combine(AppContext.BaseDirectory, "Resources");
        Host.PersistentDataPath = dataPath;
        Directory.CreateDirectory(dataPath);
        // Scenes whose root is not the class named like them (design.md: the start lists them).
        Host.SceneRoots["TienLenMienNamScreen"] = new[] { typeof(TienLenBaseScreen), typeof(TienLenMienNamScreen) };
        Host.SceneRoots["TienLenMienNamDemLaScreen"] = new[] { typeof(TienLenBaseScreen), typeof(TienLenMienNamDemLaScreen) };
        Host.SceneRoots["TienLenMienBacScreen"] = new[] { typeof(TienLenBaseScreen) };
        Host.SceneRoots["XamScreen"] = new[] { typeof(TienLenBaseScreen) };
        Host.SceneRoots["ListGameScreen"] = new[] { typeof(ListGameScreen), typeof(Announecement), typeof(NotAvailable) };
        // Popups whose prefab is named unlike their script.
        Host.Prefabs["chatBox"] = typeof(Chat);
        Host.Prefabs["listEmotion"] = typeof(Emotion);
        foreach (string line in sceneTable) {
            int space = line.IndexOf(' ');
            Host.Held[line.Substring(0, space)] = line.Substring(space + 1);
        }
        LoginScreen.ip = ip;
        LoginScreen.port = port;
        foreach (Type t in keptManagers) {
            GameObject go = new GameObject(t.Name);
            UnityEngine.Object.DontDestroyOnLoad(go);
            go.AddComponent(t);
        }
        LockScene.Instance.LoadLevel("MSplash");
        Host.Frame();
    }

    /// <summary>Runs one typed command and returns what it prints.</summary>
    public static string Run(string line)
    {
        // Each typed line takes the place of the touches a Unity player reads from the screen. It
        // splits into at most three space-separated parts, and the third keeps its inner spaces,
        // so drag and slide split it again.
        string[] parts = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        if (parts.Length == 0) return "";
        try {
            switch (parts[0]) {
                case "show": return Show();
                case "wait": Wait(float.Parse(parts[1], System.Globalization.CultureInfo.InvariantCulture)); return "";
                case "click": return Click(parts[1], parts.Length > 2 ? int.Parse(parts[2]) : 1);
                case "type": return Type(parts[1], parts.Length > 2 ? parts[2] : "");
                case "select": return Select(parts[1], int.Parse(parts[2]));
                case "tap": return Tap(parts[1], parts[2]);
                case "drag": return Drag(parts[1], parts[2].Split(' '));
                case "slide": return Slide(parts[1], parts[2].Split(' '));
                case "pause": Pause(float.Parse(parts[1], System.Globalization.CultureInfo.InvariantCulture)); return "";
                case "quit": Host.Quit(); Host.QuitRequested = true; return "";
                default: return "unknown command: " + parts[0] + "\n";
            }
        } catch (Exception e) {
            return "error: " + (e.InnerException ?? e).Message + "\n";
        }
    }

    /// <summary>Runs frames in real time for the given seconds.</summary>
    public static void Wait(float seconds)
    {
        Stopwatch watch = Stopwatch.StartNew();
        do {
            long start = watch.ElapsedMilliseconds;
            Host.Frame();
            int rest = 33 - (int)(watch.ElapsedMilliseconds - start);
            if (rest > 0) Thread.Sleep(rest);
        } while (watch.Elapsed.TotalSeconds < seconds && !Host.QuitRequested);
    }

    // The app in the background for the given seconds (no frames run), then back.
    static void Pause(float seconds)
    {
        Host.Pause(true);
        Thread.Sleep((int)(seconds * 1000));
        Host.Pause(false);
        Host.Frame();
    }

    public static string Show()
    {
        StringBuilder sb = new StringBuilder("scene: " + Host.CurrentScene + "\n");
        foreach (GameObject go in Host.AllObjects()) {
            if (!go.activeInHierarchy) continue;
            foreach (tk2dTextMesh mesh in go.GetComponents<tk2dTextMesh>()) {
                if (!string.IsNullOrEmpty(mesh.text)) sb.Append(PathOf(go.transform)).Append(": ").Append(mesh.text.Replace("\n", " ")).Append('\n');
            }
            foreach (Renderer r in go.GetComponents<Renderer>()) {
                if (r.material.mainTexture != null && r.material.mainTexture.name != "") sb.Append(PathOf(go.transform)).Append(" texture: ").Append(r.material.mainTexture.name).Append('\n');
            }
            // an animation playing (an emotion on a seat) shows as its clip's name in brackets
            foreach (tk2dSpriteAnimator anim in go.GetComponents<tk2dSpriteAnimator>()) {
                if (!string.IsNullOrEmpty(anim.clipName)) sb.Append(PathOf(go.transform)).Append(": [").Append(anim.clipName).Append("]\n");
            }
        }
        return sb.ToString();
    }

    static string PathOf(Transform t)
    {
        return t.parent == null ? t.gameObject.name : PathOf(t.parent) + "/" + t.gameObject.name;
    }

    // "Class.member": the active script of that class (the n-th one, in show order), and its member.
    static object Target(string spec, out MemberInfo member, int n = 1)
    {
        int dot = spec.LastIndexOf('.');
        string typeName = spec.Substring(0, dot), memberName = spec.Substring(dot + 1);
        foreach (GameObject go in Host.AllObjects()) {
            if (!go.activeInHierarchy) continue;
            foreach (Component c in go.GetComponents<Component>()) {
                if (c == null || c.GetType().Name != typeName || --n > 0) continue;
                MemberInfo[] found = c.GetType().GetMember(memberName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static);
                if (found.Length == 0) throw new Exception(typeName + " has no member " + memberName);
                member = found[0];
                return c;
            }
        }
        throw new Exception("no active " + typeName);
    }

    static object ValueOf(object target, MemberInfo member)
    {
        if (member is FieldInfo f) return f.GetValue(target);
        if (member is PropertyInfo p) return p.GetValue(target);
        return null;
    }

    static string Click(string spec, int n)
    {
        object target = Target(spec, out MemberInfo member, n);
        if (member is MethodInfo m) {
            // A method named in a click is called directly by reflection, with every parameter
            // left at its default (null, zero or false), and a returned enumerator is started as a
            // coroutine. The Unity player reaches such a method only through a touch on a button.
            object result = m.Invoke(target, new object[m.GetParameters().Length]);
            if (result is System.Collections.IEnumerator routine) ((MonoBehaviour)target).StartCoroutine(routine);
        } else {
            object value = ValueOf(target, member);
            if (value is tk2dUIItem item) item.SimulateClick();
            else if (value is Component c && c.GetComponent<tk2dUIItem>() != null) c.GetComponent<tk2dUIItem>().SimulateClick();
            else if (value is GameObject go && go.GetComponent<tk2dUIItem>() != null) go.GetComponent<tk2dUIItem>().SimulateClick();
            else throw new Exception(spec + " is not a button");
        }
        Host.Frame();
        return "";
    }

    // "Class.list i": the i-th element of a list or array field of that script (a card of a hand).
    static Component Item(string spec, string index)
    {
        object target = Target(spec, out MemberInfo member);
        return (Component)((System.Collections.IList)ValueOf(target, member))[int.Parse(index)];
    }

    // A tap on the i-th element, as its collider's click would send.
    static string Tap(string spec, string index)
    {
        // The tap sends the Click message straight to the element, with no touch, raycast or
        // collider hit test of the kind the Unity player performs for a finger.
        Item(spec, index).SendMessage("Click");
        Host.Frame();
        return "";
    }

    // Drags the i-th element onto the j-th one (EasyTouch drag start, move and end).
    static string Drag(string spec, string[] ij)
    {
        // The drag ends at the world position of the j-th element and makes one move step, where a
        // finger on a device would give a stream of moves.
        EasyTouch.Drag(Item(spec, ij[0]).gameObject, Item(spec, ij[1]).transform.position);
        Host.Frame();
        return "";
    }

    // "slide Class.field V [n]": moves the scrollbar of the n-th such script to V (0 to 1).
    static string Slide(string spec, string[] args)
    {
        object target = Target(spec, out MemberInfo member, args.Length > 1 ? int.Parse(args[1]) : 1);
        ((tk2dUIScrollbar)ValueOf(target, member)).Value = float.Parse(args[0], System.Globalization.CultureInfo.InvariantCulture);
        Host.Frame();
        return "";
    }

    // "select Class.field N": taps the N-th toggle (of those on the screen) of a toggle group (or picks the N-th entry of a drop-down menu).
    static string Select(string spec, int index)
    {
        object target = Target(spec, out MemberInfo member);
        if (ValueOf(target, member) is tk2dUIDropDownMenu menu) { menu.SimulateSelect(index); Host.Frame(); return ""; }
        tk2dUIToggleButtonGroup group = ValueOf(target, member) as tk2dUIToggleButtonGroup
            ?? (ValueOf(target, member) as tk2dUIScrollableArea)?.contentContainer.GetComponent<tk2dUIToggleButtonGroup>();
        if (group == null) throw new Exception(spec + " is not a toggle group");
        // the N-th toggle the user sees: a destroyed one (gone from the screen) doesn't count
        for (int i = 0; i <= index && i < group.ToggleBtns.Length; i++) if (group.ToggleBtns[i] == null) index++;
        // Setting the index picks the toggle directly, without a touch on its button.
        group.SelectedIndex = index;
        Host.Frame();
        return "";
    }

    static string Type(string spec, string text)
    {
        object target = Target(spec, out MemberInfo member);
        tk2dUITextInput input = ValueOf(target, member) as tk2dUITextInput;
        if (input == null) throw new Exception(spec + " is not a text input");
        // The whole text is set at once, where a device user types it key by key through the
        // on-screen keyboard.
        input.Text = text;
        Host.Frame();
        return "";
    }
}

public static class Program
{
    public static int Main(string[] args)
    {
        string ip = "127.0.0.1", port = "9000";
        string data = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".game-client");
        for (int i = 0; i + 1 < args.Length; i += 2) {
            if (args[i] == "--ip") ip = args[i + 1];
            else if (args[i] == "--port") port = args[i + 1];
            else if (args[i] == "--data") data = args[i + 1];
        }
        Player.Start(ip, port, data);
        BlockingCollection<string> lines = new BlockingCollection<string>();
        new Thread(() => {
            string line;
            while ((line = Console.ReadLine()) != null) lines.Add(line);
            lines.Add("quit");
        }) { IsBackground = true }.Start();
        while (!Host.QuitRequested) {
            // When no command arrives within 33 ms a frame runs, so frames keep going between
            // commands. While a command runs, only the frames it asks for run.
            if (lines.TryTake(out string command, 33)) {
                Console.Write(Player.Run(command));
                Console.WriteLine(".");
                Console.Out.Flush();
            } else {
                Host.Frame();
            }
        }
        return 0;
    }
}
