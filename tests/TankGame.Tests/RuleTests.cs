/*
 * Checks game rules against shared PlayerPrefs and live scene objects. The DataEncryption tests
 * call the encoders and decoders directly. The ownership test writes a pref before GetAll, so the
 * loaded state reflects it. The remaining tests start the game with the inherited helpers, drive
 * it with Run commands and assert on prefs, component fields, shown text and the loaded level. An
 * environment variable supplies the NAT input and TestPurchase supplies purchases.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class RuleTests : Game
{
	[Fact]
	public void DataEncryption_RoundTripsScoreLevelAndExp()
	{
		int v = 84000;
		Assert.Equal(v, DataEncryption.InfoDecodeScore(DataEncryption.InfoEncryptionScore(v)));
		Assert.Equal(v, DataEncryption.InfoDecodeLevel(DataEncryption.InfoEncryptionLevel(v)));
		Assert.Equal(v, DataEncryption.InfoDecodeExp(DataEncryption.InfoEncryptionExp(v)));
	}

	/// <summary>
	/// Each row names a decoder, a saved string and the int that string must decode to. The "not
	/// hex" row requires malformed input to decode to 0 rather than throw.
	/// </summary>
	[Theory]
	[InlineData("Exp", "bf", 0)]
	[InlineData("Exp", "not hex", 0)]
	[InlineData("T1", "c9", 0)]
	[InlineData("T2", "ea", 1)]
	[InlineData("Other", "gH", 0)]
	[InlineData("Other", "zz", 1)]
	public void DataEncryption_DecodesDefaultsAndTampering(string field, string saved, int value)
	{
		// The decoder is looked up by name, so each field must match a public static InfoDecode
		// method that takes a string and returns int. A wrong name gives a null MethodInfo, and
		// then CreateDelegate throws.
		Func<string, int> decode = (Func<string, int>)Delegate.CreateDelegate(typeof(Func<string, int>), typeof(DataEncryption).GetMethod("InfoDecode" + field));
		Assert.Equal(value, decode(saved));
	}

	/// <summary>
	/// 999 experience is still level 1 and 44999 is level 16. 90000 reaches level 30, while the
	/// stored experience is capped at 84000, as the Math.Min checks require.
	/// </summary>
	[Theory]
	[InlineData(0, 0)]
	[InlineData(999, 1)]
	[InlineData(44999, 16)]
	[InlineData(90000, 30)]
	public void PlayerInformation_LevelFromExp(int exp, int level)
	{
		Player_Information.GetAll();
		Player_Information.SetExperience(exp);
		Assert.Equal(level, Player_Information.GetLevel());
		Assert.Equal(Math.Min(exp, 84000), Player_Information.GetExperience());
		Assert.Equal(level, DataEncryption.InfoDecodeLevel((string)Pref("Level")));
		Assert.Equal(Math.Min(exp, 84000), DataEncryption.InfoDecodeExp((string)Pref("Experience")));
	}

	/// <summary>
	/// With empty prefs, tank 1 is owned and tank 2 is not. The same saved Level value makes tank 2
	/// owned but leaves tank 8 unowned, and a value under is_ownTank05 marks tank 5 as owned.
	/// </summary>
	[Theory]
	[InlineData(1, null, null, true)]
	[InlineData(2, null, null, false)]
	[InlineData(2, "Level", "a1", true)]
	[InlineData(5, "is_ownTank05", "gH", true)]
	[InlineData(8, "Level", "a1", false)]
	public void PlayerInformation_TankOwnership(int tank, string key, string saved, bool owned)
	{
		if (key != null)
			PlayerPrefs.SetString(key, saved);
		Player_Information.GetAll();
		Assert.Equal(owned, Player_Information.CheckOwnTank(tank));
	}

	/// <summary>
	/// An empty name and a name with a space or "!" both show nothing. A 14-character name is cut
	/// to its first 12 but stays red, and only the valid 12-character name turns the message white.
	/// </summary>
	[Theory]
	[InlineData("", "", false)]
	[InlineData("abcdefghijklmn", "abcdefghijkl", false)]
	[InlineData("bad name!", "", false)]
	[InlineData("abcdefghij_9", "abcdefghij_9", true)]
	public void MainMenuTouch_Registration(string typed, string shown, bool good)
	{
		Begin("wait 1");
		MainMenuTouch mt = Camera.main.GetComponent<MainMenuTouch>();
		Assert.Equal(shown, mt.Registration(typed));
		Assert.Equal(good ? Color.white : Color.red, mt.messageFont.topColor);
		Assert.Null(Pref("PlayerName"));
	}

	/// <summary>
	/// buyalltanks grants tank 5 and the other tanks but leaves level 0 ("l0"). maxlevel grants
	/// tank 2 with level 30 and the max stat labels.
	/// </summary>
	[Theory]
	[InlineData("buyalltanks", 5, 0, "l0")]
	[InlineData("maxlevel", 2, 30, "l30")]
	public void Purchase_UnpaidByDefaultPaidOnlyByTestCall(string sku, int tank, int level, string levelText)
	{
		Player();
		Assert.Contains("owned: none", Run("wait 3"));
		Assert.False(Player_Information.CheckOwnTank(tank));
		GoogleIABManager.TestPurchase(sku);
		Run("wait 0.1");
		Assert.Equal(levelText, Text("PlayerLevel"));
		Begin("wait 1");
		Assert.True(Player_Information.CheckOwnTank(tank));
		Assert.Equal(level, Player_Information.GetLevel());
		if (sku == "buyalltanks")
			Assert.All(new[] { 3, 4, 6, 7 }, n => Assert.True(Player_Information.CheckOwnTank(n)));
		else
			Assert.Equal(new[] { "max", "HP : 250", "attack : 100", "speed : 100" }, new[] { "PlayerExp", "PlayerHP", "PlayerAtk", "PlayerSpd" }.Select(Text));
	}

	/// <summary>
	/// Each rooms entry is a comment followed by two place counts, with entries separated by
	/// semicolons. A choice of "host X" expects the game to register its own room with comment X,
	/// "none" expects no connection at all, and any other choice names the room it must connect to.
	/// </summary>
	[Theory]
	[InlineData("PublicIPIsConnectable", "", "host NAT fully")]
	[InlineData("PublicIPIsConnectable", "NAT fully 2/2;NAT Port 1/2", "room2")]
	[InlineData("PublicIPIsConnectable", "Filter 1/2", "host NAT fully")]
	[InlineData("LimitedNATPunchthroughPortRestricted", "NAT fully 2/2", "host NAT Port")]
	[InlineData("PublicIPPortBlocked", "NAT Port 1/2;NAT fully 1/2", "room2")]
	[InlineData("PublicIPPortBlocked", "NAT Port 1/2", "none")]
	public void NConnect_ChoosesRoomByNatCommentAndFreePlaces(string nat, string rooms, string choice)
	{
		Environment.SetEnvironmentVariable("TANKGAME_NAT", nat);
		Player();
		foreach (string r in rooms.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
		{
			// The last space splits the comment from the counts: "NAT Port 1/2" gives comment "NAT
			// Port" and the counts 1 and 2.
			string[] places = r.Substring(r.LastIndexOf(' ') + 1).Split('/');
			MasterServer.ListRoom("TankOfMini 1vs1", r.Substring(0, r.LastIndexOf(' ')), int.Parse(places[0]), int.Parse(places[1]));
		}
		string said = Run("tap 1vs1", "wait 8");
		// Substring(5) drops the "host " prefix, so "host NAT fully" expects the comment "NAT
		// fully".
		if (choice.StartsWith("host"))
			Assert.Contains("net: room registered TankOfMini 1vs1 \"" + choice.Substring(5) + "\"", said);
		else if (choice == "none")
			Assert.True(!said.Contains("net: connecting") && !Network.isServer && On("MatchCancel"));
		else
			Assert.Contains("net: connected to " + choice, said);
	}

	/// <summary>
	/// An empty field is the honest run and must stay server in the battle. Otherwise hp, atk or
	/// spd is raised by reflection after spawn, and the hit that follows must end in a disconnect
	/// and the local end screen.
	/// </summary>
	[Theory]
	[InlineData("", 0)]
	[InlineData("hp", 30)]
	[InlineData("atk", 5)]
	[InlineData("spd", 5)]
	public void CheckPlayerProperty_HonestHitPassesTamperingDisconnects(string field, int cheat)
	{
		Player();
		Run("tap VsPC", "tap MiniOfTank", "tap Stage01", "wait 3.5");
		PlayerProperty pp = Find<PlayerProperty>("Tanker_1");
		if (field != "")
			typeof(PlayerProperty).GetField(field).SetValue(pp, (int)typeof(PlayerProperty).GetField(field).GetValue(pp) + cheat);
		Obj("Tanker_1").GetComponentInChildren<PlayerCollider>().networkView.RPC("BeHit", RPCMode.All, 20);
		string said = Run("wait 6");
		Assert.Equal(field == "", Network.isServer);
		Assert.Equal(field == "" ? "Modern Local" : "EndMenu Local", Application.loadedLevelName);
		Assert.Equal(field != "", said.Contains("net: disconnected"));
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void AIColliders_TowerBulletTakesTheTowerRule(bool big)
	{
		Stage.Mini(1, "MiniOfTank", 2);
		Func<dynamic> target = () => big ? (dynamic)Stage.All<AIBigTankProperty>().FirstOrDefault() : Stage.All<AITankProperty>().FirstOrDefault(t => t.team == "B");
		Assert.True(Stage.Until(() => target() != null, 25));
		dynamic ai = target();
		int was = ai.hp;
		PaoProperty pao = Find<PaoProperty>("A_Pao1");
		pao.OpenFire();
		// The bullet nearest the tower's fire point is taken as the one just fired. It is moved
		// onto the AI so the hit lands within the short wait.
		Stage.All<BulletProperty>().OrderBy(b => (b.transform.position - pao.firepoint.transform.position).magnitude).First().transform.position = ai.transform.position;
		Run("wait 0.05");
		// The tower rule is three times s_grenadeDamage, credited to "defensive tower", for both
		// AI kinds.
		Assert.Equal(was - GlobalStaticValue.s_grenadeDamage * 3, (int)ai.hp);
		Assert.Equal("defensive tower", (string)ai.whoLastHit);
	}

	[Theory]
	[InlineData(1, 1, 1, 1, 60, 200, 40, 200)]
	[InlineData(5, 2, 2, 1, 35, 500, 50, 1000)]
	[InlineData(12, 3, 3, 1, 35, 800, 64, 1000)]
	[InlineData(13, 1, 1, 1, 60, 1200, 66, 1000)]
	[InlineData(25, 3, 2, 2, 60, 1500, 90, 1000)]
	[InlineData(26, 3, 1, 3, 60, 1500, 92, 1000)]
	[InlineData(27, 3, 0, 4, 60, 1500, 94, 1000)]
	public void LocalStage_LevelTables(int stage, int aTanks, int bTanks, int bigTanks, float reload, int paoHp, int paoAtk, int baseHp)
	{
		PlayerPrefs.SetInt("PassSceneLevel", stage - 1);
		Player();
		Run("tap VsPC", "tap MiniOfTank");
		// Nine stages per page: stage 12 needs 11 / 9 = 1 right tap, stage 27 needs 26 / 9 = 2,
		// and stages 1 to 9 need none.
		for (int page = 0; page < (stage - 1) / 9; page++)
			Run("tap JiuGongGeRightButton", "wait 1");
		Run("tap Stage" + stage.ToString("00"));
		Assert.Equal("Modern Local", Application.loadedLevelName);
		Assert.Equal(new[] { aTanks, bTanks, bigTanks }, new[] { "A_TankBox1", "B_TankBox2", "B_BigTankBox" }.Select(n => Find<Start_point_Local>(n).tanknumber));
		Assert.Equal(reload, Find<Start_point_Local>("B_BigTankBox").reload_time);
		Assert.Equal(reload, Find<Start_point_Local>("A_TankBox2").Level());
		PaoProperty pao = Find<PaoProperty>("B_Pao1");
		Assert.Equal(new[] { paoHp, paoHp, paoAtk }, new[] { pao.maxhp, pao.hp, pao.atk });
		Assert.Equal(baseHp, Find<BaseProperty>("A_Base").maxhp);
		Assert.Equal(baseHp, Find<BaseProperty>("B_Base").hp);
	}
}
