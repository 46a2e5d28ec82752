/*
 * Builds the menu scenes in code: a logo scene that creates the network object and its cross-wired
 * components, the main menu, the stage picker, the end-of-match screen, and a loading scene that
 * holds only a camera. Every builder makes a camera through MenuCamera, and the menus hang their
 * touch handler on it. The handler's fields are mostly set by hand to buttons from Button and text
 * from P.Font. Groups shown later start deactivated through Off. Only BuildEndMenu fills fields
 * through P.LinkAll, keyed by object names.
 */
using System.Collections.Generic;
using UnityEngine;
using P = Prefabs;

public static partial class Scenes
{
	static void RegisterMenus()
	{
		Engine.RegisterScene("Logo", BuildLogo);
		Engine.RegisterScene("MainMenu", BuildMainMenu);
		// The lambda discards MenuCamera's return value, so the loading scene is just a camera.
		Engine.RegisterScene("Loading", () => MenuCamera());
		Engine.RegisterScene("VSPCMenu", BuildVSPCMenu);
		Engine.RegisterScene("EndMenu", () => BuildEndMenu(false));
		Engine.RegisterScene("EndMenu Local", () => BuildEndMenu(true));
	}

	/// <summary>
	/// Makes a named button object with a solid (non-trigger) 2.5 by 1.2 by 0.2 BoxCollider. z
	/// defaults to 0, and with a null parent the position is in world space.
	/// </summary>
	static GameObject Button(string name, GameObject parent, float x, float y, float z = 0)
	{
		GameObject b = P.Obj(name, parent, x, y, z);
		P.Box(b, 2.5f, 1.2f, 0.2f, 0, false);
		return b;
	}

	/// <summary>
	/// Child object at the parent's origin carrying one AudioSource, which is returned rather than
	/// the object.
	/// </summary>
	static AudioSource Sound(string name, GameObject parent)
	{
		return P.Obj(name, parent, 0, 0, 0).AddComponent<AudioSource>();
	}

	/// <summary>
	/// Deactivates go and returns it, so a freshly built object can be hidden inline, for example
	/// inside an array initializer.
	/// </summary>
	static GameObject Off(GameObject go)
	{
		go.active = false;
		return go;
	}

	static GameObject MenuCamera()
	{
		// The camera sits at z -10 and is tagged MainCamera; it also carries an AudioListener.
		GameObject cam = P.Obj("Main Camera", null, 0, 0, -10);
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		cam.AddComponent<AudioListener>();
		return cam;
	}

	static void BuildLogo()
	{
		// The components on NetWork are wired to each other by hand below, not through LinkAll.
		GameObject net = new GameObject("NetWork");
		Game_Information info = net.AddComponent<Game_Information>();
		// The string is "Real" when Program.Real is set, else "Mini".
		info.miniOrReal = Program.Real ? "Real" : "Mini";
		info.version = 1;
		net.AddComponent<NetworkView>();
		net.AddComponent<DontDes>();
		SceneControl sc = net.AddComponent<SceneControl>();
		NConnect nc = net.AddComponent<NConnect>();
		InstantiatePlayer ip = net.AddComponent<InstantiatePlayer>();
		BatterScore bs = net.AddComponent<BatterScore>();
		TestAddTypeNum tn = net.AddComponent<TestAddTypeNum>();
		net.AddComponent<GoogleIABEventListener>();
		// SceneControl and NConnect each get the shared BatterScore and InstantiatePlayer and a
		// reference to each other; BatterScore also gets InstantiatePlayer.
		sc.batterScore = nc.batterScore = bs;
		sc.instantiatePlayer = nc.instantiatePlayer = bs.instantiatePlayer = ip;
		sc.nConnect = nc;
		nc.sceneControl = sc;
		nc.testAddTypeNum = tn;
		sc.startBattleSound = Sound("StartBattleSound", net);
		sc.menuBGM = Sound("MenuBGM", net);
		// This AudioListener sits on NetWork itself; MenuCamera, called below, adds another on its
		// camera.
		sc.audioListener = net.AddComponent<AudioListener>();
		// Each Tank0n property builds or fetches its prefab through Engine.Prefab with Prefabs'
		// tank builder.
		ip.tank01 = P.Tank01;
		ip.tank02 = P.Tank02;
		ip.tank03 = P.Tank03;
		ip.tank04 = P.Tank04;
		ip.tank05 = P.Tank05;
		ip.tank06 = P.Tank06;
		ip.tank07 = P.Tank07;
		MenuCamera();
		GameObject bg = P.Obj("LogoBackground", null, 0, 0, 5);
		// The exSprite goes on the same background object and is handed to MiniOrReal_Logo.
		bg.AddComponent<MiniOrReal_Logo>().bgTexture = bg.AddComponent<exSprite>();
	}

	static void BuildMainMenu()
	{
		GameObject cam = MenuCamera();
		MainMenuTouch mt = cam.AddComponent<MainMenuTouch>();
		mt.touchButtonSound = Sound("TouchButtonSound", cam);

		GameObject box = P.Obj("TankBox", null, 0, 0, 5);
		TankShowRotate rot = box.AddComponent<TankShowRotate>();
		// Eight slots are spaced 60 apart on x (0, 60, ..., 420). Only the first seven get Mini
		// and Real model parts because slot 8 breaks out first, which is why mini and real have
		// length 7.
		rot.tanks = new Transform[8];
		GameObject[] mini = new GameObject[7], real = new GameObject[7];
		for (int n = 1; n <= 8; n++)
		{
			rot.tanks[n - 1] = P.Obj("Tank0" + n, box, 60 * (n - 1), 0, 0).transform;
			if (n == 8)
				break;
			mini[n - 1] = P.Part("Mini", rot.tanks[n - 1].gameObject, 0, 0, 0).gameObject;
			real[n - 1] = P.Part("Real", rot.tanks[n - 1].gameObject, 0, 0, 0).gameObject;
		}
		mt.tankShowRotate = rot;
		mt.tankBox = box.transform;

		GameObject info = P.Obj("PlayerInfo", null, 0, 0, 0);
		PlayerInfoShow pi = info.AddComponent<PlayerInfoShow>();
		// The name text is held by MainMenuTouch; level, experience and stats go to
		// PlayerInfoShow.
		mt.playerName = P.Font(info, "PlayerName", -11, 9, 0, "");
		pi.playerLevel = P.Font(info, "PlayerLevel", -13, 7.5f, 0, "l0");
		pi.playerExp = P.Font(info, "PlayerExp", -11, 7.5f, 0, "0");
		// ExpLeft is created as a child of ExpBar and then scaled 3 by 0.3.
		pi.expLeft = P.Obj("ExpLeft", P.Obj("ExpBar", info, -12, 6.5f, 0), 0, 0, 0).transform;
		pi.expLeft.localScale = new Vector3(3, 0.3f, 1);
		pi.playerHP = P.Font(info, "PlayerHP", -12, 5, 0, "");
		pi.PlayerAtk = P.Font(info, "PlayerAtk", -12, 4, 0, "");
		pi.PlayerSpd = P.Font(info, "PlayerSpd", -12, 3, 0, "");
		mt.playerInfoShow = pi;

		GameObject connect = P.Obj("ConnectObj", null, 0, 0, 0);
		Button("VsPC", connect, -8, -4);
		Button("1vs1", connect, -4, -4);
		Button("2vs2", connect, 0, -4);
		Button("PlayWithFriend1vs1", connect, 4, -4);
		mt.connectObj = connect.transform;
		// Button returns the button object, so .transform.parent hands back the group built around
		// it (UnlockFont, Lv30Font or RestoreGroup).
		mt.unlockFont = Button("Buy", P.Obj("UnlockFont", null, 0, 0, 0), 0, -6).transform.parent;
		mt.lv30Font = Button("Lv30ToUnlock", P.Obj("Lv30Font", null, 0, 0, 0), 4, -6).transform.parent;
		mt.restore = Button("Restore", P.Obj("RestoreGroup", null, 0, 0, 0), 8, -6).transform.parent;
		// The left arrow starts hidden; the right arrow starts visible.
		mt.left = Off(Button("Left", null, -6, 0)).transform;
		mt.right = Button("Right", null, 6, 0).transform;
		GameObject more = Button("ShowNewGameDownLoad", null, 12, 6);
		MiniOrReal mr = cam.AddComponent<MiniOrReal>();
		mr.miniTanks = mini;
		mr.realTanks = real;
		// MiniOrReal receives the more-games button's new MeshRenderer and both icon materials
		// loaded from Resources.
		mr.moerGamesIcon = more.AddComponent<MeshRenderer>();
		mr.realIconMaterial = (Material)Resources.Load("RealIcon", typeof(Material));
		mr.miniIconMaterial = (Material)Resources.Load("MiniIcon", typeof(Material));
		// Ten top-level objects: the connect group, both arrows, the more-games button and six
		// buttons made inline.
		mt.buttons = new[] { connect, mt.left.gameObject, mt.right.gameObject, Button("BuyExp", null, -8, 6), Button("SoundButton", null, 12, 8), more,
			Button("ShowRoom", null, 12, -8), Button("LvUpTo30", null, -12, -8), Button("CleanData", null, -8, -8), Button("UnlockAllTank", null, -4, -8) };

		mt.loginWall = P.Obj("LoginWall", null, 0, 0, 0);
		// The login wall holds the prompt, a name field carrying an exSpriteFont, and a confirm
		// button.
		mt.messageFont = P.Font(mt.loginWall, "Message", 0, 4, 0, "your name: letters, digits or _ (1-12)");
		mt.userNameFont = Button("Textfield_userName", mt.loginWall, 0, 2).AddComponent<exSpriteFont>();
		Button("confirm", mt.loginWall, 0, -1);

		mt.loadingWall = P.Obj("LoadingWall", null, 0, 0, 1);
		mt.loadingWallFont = P.Font(null, "LoadingWallFont", 0, 1, 0, "").gameObject;
		// The loading, warning, friend and join arrays each list the objects of one group, and
		// every object in them starts hidden.
		mt.loadingWallGroup = new[] { Off(mt.loadingWall), Off(mt.loadingWallFont), Off(Button("MatchCancel", null, 8, -2)) };
		mt.warningWallGroup = new[] { Off(P.Font(null, "WarningWall", 0, 3, 0, "a new version is out").gameObject),
			Off(Button("WarningWallCancel", null, -8, 2)), Off(Button("WarningWallUpdate", null, 8, 2)) };
		mt.playWithFriendFrame = new[] { Off(P.Obj("BlackBackGround", null, 0, 0, 1)), Off(Button("Host", null, -4, 4)),
			Off(Button("Join", null, 4, 4)), Off(Button("CancelHostOrJoin", null, 8, 4)) };
		GameObject friend = Button("Textfield_FriendName", null, -4, -2);
		mt.friendNameText = friend.AddComponent<exSpriteFont>();
		mt.JoinFrame = new[] { Off(friend), Off(Button("ConnectToFriend", null, 0, -2)), Off(Button("CancelConnectToFriend", null, 4, -2)) };
		mt.warningFrame = new[] { Off(P.Font(null, "WarningFrame", 0, 0, 0, "can't start a server here").gameObject),
			Off(Button("CancelCanNotStartServer", null, -8, -2)) };
	}

	static void BuildVSPCMenu()
	{
		GameObject cam = MenuCamera();
		MainMenuTouch mt = cam.AddComponent<MainMenuTouch>();
		mt.touchButtonSound = Sound("TouchButtonSound", cam);
		// The main-menu fields MainMenuTouch also has get bare objects and an empty buttons array
		// here.
		mt.connectObj = P.Obj("ConnectObj", null, 0, 0, 0).transform;
		mt.unlockFont = P.Obj("UnlockFont", null, 0, 0, 0).transform;
		mt.lv30Font = P.Obj("Lv30Font", null, 0, 0, 0).transform;
		mt.buttons = new GameObject[0];

		mt.chooseScene = P.Obj("ChooseScene", null, 0, 0, 0);
		// The background sits at z -1 and the two scene buttons at z -2, while the stage tiles
		// stay at z 0.
		P.Box(P.Obj("ChooseSceneBackGround", mt.chooseScene, 0, 0, -1), 30, 20, 0.2f, 0, false);
		Button("MiniOfTank", mt.chooseScene, -4, 0, -2);
		Button("NewYork", mt.chooseScene, 4, 0, -2);
		mt.stageLevelFont = Off(P.Font(null, "StageLevelFont", 0, 8, 0, "select a stage").gameObject);

		mt.jiuGongGePage = P.Obj("JiuGongGePage", null, 0, 0, 0);
		// 27 tiles form three pages of a 3x3 grid. With i = (n-1) % 9, x = page*20 + (i%3 - 1)*4
		// and y = 4 - (i/3)*4; e.g. n = 14 gives i = 4, page 1, x = 20, y = 0.
		for (int n = 1; n <= 27; n++)
		{
			int i = (n - 1) % 9;
			GameObject tile = P.Obj("Stage" + n.ToString("00"), mt.jiuGongGePage, (n - 1) / 9 * 20 + (i % 3 - 1) * 4, 4 - i / 3 * 4, 0);
			tile.tag = "Stage Level";
			P.Box(tile, 3, 3, 0.2f, 0, false);
			P.Obj(tile.name + "Border", tile, 0, 0, 0).AddComponent<exSpriteBorder>();
			P.Font(tile, tile.name + "Num", 0, 0, 0, n.ToString());
		}
		// Both objects are made with object initializers and only given a name; they are not
		// attached to any GameObject.
		mt.stageLevelButtonUnLock = new exGUIBorder { name = "StageLevelButtonUnLock" };
		mt.stageLevelButtonExAtlas = new exAtlas { name = "StageLevelAtlas" };
		// The page arrows start hidden.
		mt.jiuGongGeLeftButton = Off(Button("JiuGongGeLeftButton", null, -13, 0, -2)).transform;
		mt.jiuGongGeRightButton = Off(Button("JiuGongGeRightButton", null, 13, 0, -2)).transform;
		Button("Local Back", null, -12, -8, -2);
	}

	/// <summary>
	/// Builds the end screen; refs collects texts, sounds and score rows by name for the score
	/// component's LinkAll.
	/// </summary>
	static void BuildEndMenu(bool local)
	{
		GameObject cam = MenuCamera();
		cam.AddComponent<EndMenuTouch>().buttonSound = Sound("ButtonSound", cam);
		Button("Back", null, 10, -8);
		Dictionary<string, object> refs = new Dictionary<string, object>();
		GameObject winLose = P.Obj("WinLose", null, 0, 7, 0);
		foreach (string w in new[] { "win", "lose", "disconnect" })
			refs[w] = Off(P.Font(winLose, w, 0, 0, 0, w).gameObject);
		refs["winloseSize"] = winLose.AddComponent<exSpriteBorder>();
		refs["playerLevel"] = P.Font(null, "PlayerLevel", -10, -5, 0, "");
		refs["playerExp"] = P.Font(null, "PlayerExp", -6, -5, 0, "");
		Transform expLeft = P.Obj("ExpLeft", P.Obj("ExpBar", null, -8, -6, 0), 0, 0, 0).transform;
		expLeft.localScale = new Vector3(3, 0.3f, 1);
		refs["expLeft"] = expLeft;
		foreach (string w in new[] { "winSound", "levelUpSound", "failureSound", "disconnectSound", "ScoringSound" })
			refs[w] = Sound(w, cam);
		refs["teamAFrame"] = P.Obj("TeamAFrame", null, 0, 2.93f, 0).transform;
		refs["teamBFrame"] = P.Obj("TeamBFrame", null, 0, -0.5738632f, 0).transform;
		// One row when local, four otherwise. Odd rows go under teamAFrame and even rows under
		// teamBFrame, and rows 3 and 4 drop 1.5; e.g. player03 is A's second row at y -1.5.
		for (int n = 1; n <= (local ? 1 : 4); n++)
		{
			GameObject row = P.Obj("player0" + n, ((Transform)refs[n % 2 == 1 ? "teamAFrame" : "teamBFrame"]).gameObject, 0, n > 2 ? -1.5f : 0, 0);
			refs[row.name] = row;
			// Columns sit at x = -8 + c*4, that is -8, -4, 0, 4 and 8. The last column is exp when
			// local and score otherwise, and each cell is keyed as the row name plus the column,
			// such as player01_name.
			string[] cols = { "name", "killplayer", "killtank", "death", local ? "exp" : "score" };
			for (int c = 0; c < cols.Length; c++)
				refs[row.name + "_" + cols[c]] = P.Font(row, row.name + "_" + cols[c], -8 + c * 4, 0, 0, "");
		}
		if (local)
			P.Add<ScoreLocal>(cam);
		else
			P.Add<Score>(cam);
		P.LinkAll(refs);
	}
}
