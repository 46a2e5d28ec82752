/*
 * Checks the menu flow: the boot path from Logo to MainMenu, the name wall, browsing tanks,
 * billing, sound, the store link, the room list and stage selection. Most cases first call
 * Player() to save a name and boot into MainMenu, then drive the menus with tap, type and wait
 * commands and read labels and prefs. The last case plays a whole local stage by steering with
 * computed stick inputs until the end screen loads. It then checks the experience, the level and
 * the unlocked stage.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : Game
{
	[Fact]
	public void LogoLoadsProfileStartsBannerAndBillingThenMainMenu()
	{
		PlayerPrefs.SetString("PlayerName", "Ann");
		// Experience and level are stored through DataEncryption, in the same encoded form the
		// game reads back.
		PlayerPrefs.SetString("Experience", DataEncryption.InfoEncryptionExp(3500));
		PlayerPrefs.SetString("Level", DataEncryption.InfoEncryptionLevel(3));
		// With no command lines, the output is the boot alone. The game stays on Logo until the 1
		// s wait that follows.
		string boot = Begin();
		Assert.Contains("iab: init", boot);
		Assert.Contains("ad: banner smartBanner at BottomCenter shown", boot);
		Assert.Equal("Logo", Application.loadedLevelName);
		string menu = Run("wait 1");
		Assert.Contains("scene: MainMenu", menu);
		Assert.Equal("l3", Text("PlayerLevel"));
		Assert.Equal("500", Text("PlayerExp"));
		Assert.Equal("HP : 115", Text("PlayerHP"));
		Assert.Null(Obj("LoginWall"));
		// The billing query appears only after a further 2.5 s in MainMenu, not at boot.
		Assert.Contains("iab: query buyalltanks,maxlevel", Run("wait 2.5"));
		// Menu tank previews use the mini model only. No Real child is created.
		Assert.NotNull(Obj("Tank01").transform.Find("Mini"));
		Assert.Null(Obj("Tank01").transform.Find("Real"));
	}

	[Fact]
	public void FirstRunRefusesBadNameSavesGoodOneAndNextRunSkipsTheWall()
	{
		// The name "bad name!" is refused. The message turns red, nothing is saved and the wall
		// stays up over the 1vs1 button.
		Begin("wait 1", "tap Textfield_userName", "type bad name!", "tap confirm");
		Assert.Equal(Color.red, Find<exSpriteFont>("Message").topColor);
		Assert.Null(Pref("PlayerName"));
		Assert.True(On("LoginWall"));
		Assert.False(On("1vs1"));
		Run("tap Textfield_userName", "type Tanker_1", "tap confirm");
		Assert.Equal("Tanker_1", Pref("PlayerName"));
		Assert.Null(Obj("LoginWall"));
		Assert.True(On("1vs1"));
		// The second Begin boots again with the same prefs folder. The saved name therefore skips
		// the wall this time.
		Begin("wait 1");
		Assert.Null(Obj("LoginWall"));
		Assert.True(On("1vs1"));
		Assert.Equal("Tanker_1", Player_Information.GetPlayerName());
	}

	[Fact]
	public void LeftRightShowOwnershipButtonsPerTank()
	{
		Player();
		InstantiatePlayer ip = Find<InstantiatePlayer>("NetWork");
		// tankNum starts at 1. One Right shows tank 2, which needs level 30, and the next Right
		// shows tank 3, which can be bought. No play buttons appear for either.
		Run("tap Right");
		Assert.Equal(2, ip.tankNum);
		Assert.True(On("Lv30ToUnlock") && !On("Buy") && !On("1vs1"));
		Run("tap Right", "wait 1");
		Assert.True(On("Buy") && !On("Lv30ToUnlock") && !On("2vs2"));
		// The 1 s wait lets TankBox finish sliding. The range allows one unit either side of -120.
		Assert.InRange(Obj("TankBox").transform.position.x, -121, -119);
		// Five more taps take the count from 3 to 8. On the last tank the Right button is hidden,
		// and seven Lefts return to tank 1, where the Left button is hidden.
		for (int n = 4; n <= 8; n++)
			Run("tap Right");
		Assert.Equal(8, ip.tankNum);
		Assert.False(On("Buy") || On("Lv30ToUnlock") || On("1vs1") || On("Right"));
		for (int n = 7; n >= 1; n--)
			Run("tap Left");
		Assert.True(On("1vs1") && On("PlayWithFriend1vs1") && !On("Buy") && !On("Left"));
	}

	[Fact]
	public void BuyGoesToBillingWhichAnswersUnpaid()
	{
		Player();
		// Waiting 3 s passes the 2.5 s billing query before prefs are recorded.
		Run("wait 3");
		var before = PlayerPrefs.Dump();
		string said = Run("tap Right", "tap Lv30ToUnlock", "tap Right", "tap Buy", "tap BuyExp", "wait 1");
		Assert.Contains("iab: purchase maxlevel -> failed (unpaid)", said);
		Assert.Contains("iab: purchase buyalltanks -> failed (unpaid)", said);
		// Both unpaid purchases leave every saved pref unchanged.
		Assert.Equal(before, PlayerPrefs.Dump());
		Assert.True(On("Buy"));
		Assert.Equal("l0", Text("PlayerLevel"));
		Assert.False(Player_Information.CheckOwnTank(3));
	}

	[Fact]
	public void SoundStoreLinkAndRoomList()
	{
		Player();
		AudioSource bgm = Obj("MenuBGM").GetComponent<AudioSource>();
		Assert.True(bgm.isPlaying);
		Run("tap SoundButton");
		Assert.False(bgm.isPlaying);
		// The mute choice is saved as int 0, and a later Begin boots with the music still stopped.
		Assert.Equal(0, Pref("MenuBGM"));
		Begin("wait 1");
		Assert.False(Obj("MenuBGM").GetComponent<AudioSource>().isPlaying);
		Run("tap SoundButton");
		Assert.True(Obj("MenuBGM").GetComponent<AudioSource>().isPlaying);
		Assert.Equal(1, Pref("MenuBGM"));
		Assert.Contains("url: market://search?q=pub:Example Studio", Run("tap ShowNewGameDownLoad"));
		// The room command adds a listed 1vs1 room. After two ShowRoom taps NConnect is still out
		// of test mode. The third tap plus 6 s switches it on and prints the room line.
		Run("room 1vs1 NAT fully", "tap ShowRoom", "tap ShowRoom");
		Assert.False(Find<NConnect>("NetWork").is_TestMode);
		string list = Run("tap ShowRoom", "wait 6");
		Assert.True(Find<NConnect>("NetWork").is_TestMode);
		Assert.Contains("gui: 1v1 1/2 GUID :room1 comment : NAT fully", list);
	}

	[Fact]
	public void StageSelectStartsUnlockedStageOnly()
	{
		// With PassSceneLevel 1, stages 1 and 2 are open. Only their borders get a guiBorder, and
		// tapping Stage03 stays in VSPCMenu.
		PlayerPrefs.SetInt("PassSceneLevel", 1);
		Player();
		Run("tap VsPC");
		Assert.Equal("VSPCMenu", Application.loadedLevelName);
		Assert.Contains("scene: MainMenu", Run("tap Local Back"));
		Run("tap VsPC", "tap MiniOfTank");
		exSpriteBorder[] borders = Obj("JiuGongGePage").GetComponentsInChildren<exSpriteBorder>();
		Assert.Equal(new[] { "Stage01Border", "Stage02Border" }, borders.Where(b => b.guiBorder != null).Select(b => b.name));
		Run("tap Stage03");
		Assert.Equal("VSPCMenu", Application.loadedLevelName);
		Assert.False(Network.isServer);
		// Paging right and back left before tapping Stage02 loads the stage, makes this instance
		// the server and sets lvNum to 2.
		Run("tap JiuGongGeRightButton", "wait 1", "tap JiuGongGeLeftButton", "wait 1", "tap Stage02");
		Assert.Equal("Modern Local", Application.loadedLevelName);
		Assert.True(Network.isServer);
		Assert.Equal(2, LocalSceneLevel_Information.lvNum);
	}

	[Fact]
	public void WonNewStageGivesExpAndUnlocksTheNext()
	{
		// The win adds 100, and 83950 + 100 would be 84050. Yet 84000 is expected later, together
		// with level 30 shown as "max", so experience stops at 84000 here.
		PlayerPrefs.SetString("Experience", DataEncryption.InfoEncryptionExp(83950));
		PlayerPrefs.SetString("Level", DataEncryption.InfoEncryptionLevel(29));
		Player();
		Run("tap VsPC", "tap MiniOfTank", "tap Stage01", "wait 3.5");
		Transform tank = Obj("Tanker_1").transform;
		// Each round first drives to B_Pao1 while it exists, then to B_Pao2, then to (10, 0, 44).
		// It turns the view toward +z for a tower or -x for the base, and releases the right stick
		// to fire. The loop gives up after 80 rounds or as soon as the scene changes.
		for (int round = 0; round < 80 && Application.loadedLevelName == "Modern Local"; round++)
		{
			// Obj returns a GameObject, and converting it to bool gives false when no such object
			// remains.
			bool pao1 = Obj("B_Pao1"), pao2 = Obj("B_Pao2");
			Vector3 at = pao1 ? new Vector3(-8, 0, 2) : pao2 ? new Vector3(7, 0, 2) : new Vector3(10, 0, 44);
			Vector3 aim = pao1 || pao2 ? Vector3.forward : -1 * Vector3.right;
			// Up to 40 pushes of 0.1 s at 80 pixels move the tank until it is within 1 unit of the
			// target on the ground plane. The loop stops early when the fight ends.
			for (int i = 0; i < 40 && Fighting(tank) && Flat(at - tank.position).magnitude > 1; i++)
				Stick("left", Flat(at - tank.position), 80, 0.1f);
			// The sign of the cross product's y picks the turning side. The push shrinks as the
			// view lines up: at 90 degrees off, the dot product is 0 and the push is 15 + 150 =
			// 165 pixels, while at a dot of 0.99 it is 16.5. Turning stops at a dot of 0.997.
			for (int i = 0; i < 20 && Fighting(tank) && Vector3.Dot(Eye(tank), aim) < 0.997f; i++)
				Stick("right", Vector3.Cross(Eye(tank), aim).y > 0 ? Vector3.right : -1 * Vector3.right, 15 + 150 * (1 - Vector3.Dot(Eye(tank), aim)), 0.2f);
			Run("stick right 0 0 0.1", "wait 1");
		}
		Assert.Equal("EndMenu Local", Application.loadedLevelName);
		Assert.True(On("win"));
		Assert.Equal("+100", Text("player01_exp"));
		Assert.Equal(1, Pref("PassSceneLevel"));
		Assert.Equal(84000, DataEncryption.InfoDecodeExp((string)Pref("Experience")));
		Assert.Equal(100, DataEncryption.InfoDecodeScore((string)Pref("Score")));
		Run("wait 1");
		Assert.Equal(84000, Player_Information.GetOldExperience());
		Assert.Equal(new[] { "l30", "max" }, new[] { Text("PlayerLevel"), Text("PlayerExp") });
		Assert.True(Find<AudioSource>("levelUpSound").isPlaying);
		Assert.Contains("scene: MainMenu", Run("tap Back"));
		Run("tap VsPC", "tap MiniOfTank");
		Assert.NotNull(Find<exSpriteBorder>("Stage02Border").guiBorder);
	}

	/// <summary>
	/// The tank counts as fighting only while the local stage is loaded and the tank still holds a
	/// camera.
	/// </summary>
	static bool Fighting(Transform tank) { return Application.loadedLevelName == "Modern Local" && tank.GetComponentInChildren<Camera>() != null; }

	static Vector3 Flat(Vector3 v) { return new Vector3(v.x, 0, v.z); }

	static Vector3 Eye(Transform tank) { return Flat(tank.GetComponentInChildren<Camera>().transform.forward).normalized; }

	/// <summary>
	/// Changes a world direction into stick axes relative to where the camera faces. x projects
	/// onto the camera's right, (f.z, 0, -f.x), and y projects onto its forward f. For example,
	/// facing f = (0, 0, 1) with world (1, 0, 0) at 80 pixels gives "stick left 80 0 0.1". The
	/// invariant culture keeps a point as the decimal mark.
	/// </summary>
	static void Stick(string side, Vector3 world, float pixels, float seconds)
	{
		Vector3 f = Eye(Obj("Tanker_1").transform), d = world.normalized * pixels;
		Run(string.Format(System.Globalization.CultureInfo.InvariantCulture, "stick {0} {1:0} {2:0} {3}", side, Vector3.Dot(d, new Vector3(f.z, 0, -f.x)), Vector3.Dot(d, f), seconds));
	}
}
