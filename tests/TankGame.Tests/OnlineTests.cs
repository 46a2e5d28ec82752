/*
 * Checks the online 1vs1 flow against the loopback GameServer and rooms added by the room command.
 * It covers random matching, version, silent-server and cancel stops, and friend hosting and
 * joining. It also covers the battle start, death and kill counting, the networked state each tank
 * writes, and leaving to the score screen. Match boots a named player and spends 6 s matching, and
 * Battle adds the 4 s after which the host unpauses. One theory calls the BatterScore RPC methods
 * directly to check how kills and the win are credited.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class OnlineTests : Game
{
	static string Match()
	{
		Player();
		return Run("tap 1vs1", "wait 6");
	}

	static string Battle()
	{
		string said = Match();
		return said + Run("wait 4");
	}

	[Theory]
	[InlineData(null)]
	[InlineData("PublicIPNoServerStarted")]
	public void RandomMatchHostsARoomWhenNoneFitsThenLoadsModern(string nat)
	{
		// Both NAT values, unset and PublicIPNoServerStarted, are expected to host a room with the
		// same "NAT fully" comment.
		Environment.SetEnvironmentVariable("TANKGAME_NAT", nat);
		string said = Match();
		Assert.Contains("net: room registered TankOfMini 1vs1 \"NAT fully\"", said);
		Assert.Contains("scene: Loading", said);
		Assert.Equal("Modern", Application.loadedLevelName);
		Assert.True(Network.isServer);
		// Nothing shown clears uploads, so only the last three entries are compared. Sorting them
		// means their arrival order does not matter.
		Assert.Equal(new[] { "1v1", "full", "server" }, GameServer.uploads.Skip(GameServer.uploads.Count - 3).OrderBy(u => u));
	}

	[Theory]
	[InlineData("version", "WarningWall")]
	[InlineData("silent", "WarningFrame")]
	[InlineData("cancel", "1vs1")]
	public void OtherVersionSilentServerOrCancelStopTheMatch(string how, string shown)
	{
		// The fixture does not reset TANKGAME_SERVER, and GameServer.version is a static. The
		// finally block puts both back so later tests still reach a matching server.
		string server = Environment.GetEnvironmentVariable("TANKGAME_SERVER"), version = GameServer.version;
		try
		{
			if (how == "version")
				GameServer.version = "2";
			if (how == "silent")
				Environment.SetEnvironmentVariable("TANKGAME_SERVER", "http://127.0.0.1:1/");
			Player();
			Run("room 1vs1 NAT fully", "tap 1vs1");
			if (how == "cancel")
				Run("tap MatchCancel");
			string said = Run("wait " + (how == "silent" ? 16 : 6));
			Assert.True(On(shown));
			Assert.False(On("LoadingWall"));
			// In all three cases no networking output appears, and the game stays in MainMenu with
			// the loading wall hidden.
			Assert.DoesNotContain("net: ", said);
			Assert.Equal("MainMenu", Application.loadedLevelName);
		}
		finally
		{
			GameServer.version = version;
			Environment.SetEnvironmentVariable("TANKGAME_SERVER", server);
		}
	}

	[Fact]
	public void FriendHostsWithItsNameAndJoinerWaitsForThatRoom()
	{
		Player();
		// The host's room comment carries the player name in lower case, "tanker_1".
		Assert.Contains("net: room registered TankOfMini 1vs1 \"NAT fully,tanker_1\"", Run("tap PlayWithFriend1vs1", "tap Host", "wait 6"));
		Assert.Equal("Modern", Application.loadedLevelName);
		Player();
		// The name typed as "Bob" is looked for as "bob". The only listed room belongs to alice,
		// so the joiner keeps waiting and does not connect.
		Run("room 1vs1 NAT fully,alice", "tap PlayWithFriend1vs1", "tap Join", "tap Textfield_FriendName", "type Bob", "tap ConnectToFriend");
		string said = Run("wait 8");
		Assert.Contains("net: host list TankOfMini 1vs1: 1 room(s)", said);
		Assert.DoesNotContain("net: connecting", said);
		Assert.True(On("LoadingWall"));
		// Once a room commented "bob" is added, the joiner connects to it within 4 s as a client.
		said = Run("room 1vs1 NAT fully,bob", "wait 4");
		Assert.Contains("net: connected to room2 (NAT fully,bob)", said);
		Assert.Equal("Modern", Application.loadedLevelName);
		Assert.True(Network.isClient && On("WaitUI"));
	}

	[Fact]
	public void HostStartsTheBattleAndSpawnsItsTankAtItsBornPoint()
	{
		Match();
		// Right after matching, Modern loads paused, with time scale 0 and WaitUI shown. The next
		// 4 s start the battle.
		Assert.Equal(0, Time.timeScale);
		Assert.True(On("WaitUI"));
		Run("wait 4");
		Assert.Equal(1, Time.timeScale);
		Assert.False(On("WaitUI"));
		InstantiatePlayer ip = Find<InstantiatePlayer>("NetWork");
		Assert.Equal(0, ip.ID);
		Assert.Equal("A", Find<PlayerProperty>("Tanker_1").playerteam);
		Assert.InRange((Obj("A_BornPoint1").transform.position - Obj("Tanker_1").transform.position).magnitude, 0, 0.1f);
		Assert.True(Find<AudioSource>("StartBattleSound").isPlaying);
		Run("wait 5.5");
		// AI tanks appear only after another 5.5 s.
		Assert.Contains(Engine.SceneObjects(), g => g.GetComponent<AITankProperty>() != null);
	}

	[Fact]
	public void BattleCountsDeathsKillsScoresPunishesRespawnAndCreditsTheWinningTeam()
	{
		Battle();
		Run("wait 5.5");
		BatterScore bs = Find<BatterScore>("NetWork");
		Assert.Equal("Tanker_1", bs.player01_name);
		// The first team-B AI tank gets a 1000-damage hit with whoLastHit set to the player. That
		// kill is credited to player01.
		AITankProperty ai = Engine.SceneObjects().Select(g => g.GetComponent<AITankProperty>()).First(p => p != null && p.team == "B");
		ai.whoLastHit = "Tanker_1";
		ai.GetComponentInChildren<AITankCollider>().networkView.RPC("AIBeHit", RPCMode.AllBuffered, 1000);
		PlayerProperty me = Find<PlayerProperty>("Tanker_1");
		PlayerDeathPunishment punish = me.GetComponent<PlayerDeathPunishment>();
		// The punishment time equals the death count. After the death-th death the tank is
		// reviving 1 + death seconds later (2 s, then 3 s), and back to NORMAL 1.2 s after that.
		for (int death = 1; death <= 2; death++)
		{
			me.whoLastHit = "AITank";
			me.GetComponentInChildren<PlayerCollider>().networkView.RPC("BeHit", RPCMode.All, 1000);
			Assert.Equal(death, punish.time);
			Run("wait " + (1 + death));
			Assert.Equal(me.RENASCENCE, me.STATE);
			Run("wait 1.2");
			Assert.Equal(me.NORMAL, me.STATE);
		}
		// Two deaths, no player kills, one AI tank kill and a score of 10.
		Assert.Equal(new[] { 2, 0, 1, 10 }, new[] { bs.player01_death, bs.player01_killplayer, bs.player01_killtank, bs.player01_score });
		// Damage equal to B_Base's hp destroys it, so team A wins and EndMenu loads.
		Obj("B_Base").networkView.RPC("BaseBeHit", RPCMode.All, Find<BaseProperty>("B_Base").hp);
		Run("wait 0.2");
		Assert.Equal("A", bs.whoTeamWin);
		Assert.Equal("EndMenu", Application.loadedLevelName);
		// 510 is the 10 earned above plus the 500 that the winning-team credit adds in the
		// BatterScore theory.
		Assert.Equal(510, DataEncryption.InfoDecodeScore((string)Pref("Score")));
	}

	[Fact]
	public void OwnerWritesItsTankAndAIStateEachSend()
	{
		Battle();
		// Driving forward for 1 s moves the tank off its born point, so the sent position has to
		// follow it.
		Run("stick left 0 80 1", "wait 4.5");
		GameObject tank = Obj("Tanker_1");
		PlayerSerializeNetworking ps = tank.GetComponent<PlayerSerializeNetworking>();
		Assert.True(tank.networkView.isMine);
		Assert.NotEqual(Obj("A_BornPoint1").transform.position, tank.transform.position);
		Assert.InRange((tank.transform.position - ps.sendPos).magnitude, 0, 0.5f);
		// The owner's last written state holds exactly five values in this order: position,
		// lower-body rotation, upper-body rotation, turret-point rotation and gun rotation. The AI
		// writes only its position.
		Assert.Equal(new object[] { ps.sendPos, ps.sendTankDownRot, ps.sendTankUpRot, ps.sendTurretPointRot, ps.sendGunRot }, tank.networkView.lastState.values);
		AISerializeNetworking ai = Engine.SceneObjects().Select(g => g.GetComponent<AISerializeNetworking>()).First(a => a != null);
		Assert.InRange((ai.transform.position - ai.sendPos).magnitude, 0, 0.5f);
		Assert.Equal(new object[] { ai.sendPos }, ai.networkView.lastState.values);
	}

	[Fact]
	public void FpsLabelAndTestStartServerWorkWhenAttachedAndNoSceneHoldsConnect()
	{
		Player();
		// No scene loaded here holds a Connect component, so the two components added next must
		// work without one.
		Assert.DoesNotContain(Engine.SceneObjects(), g => g.GetComponent<Connect>() != null);
		GameObject debug = new GameObject("Debug");
		debug.AddComponent<Test_FPS>();
		// The FPS label must print two digits before the point (10 to 99) and two after.
		Assert.Matches(@"gui: [1-9]\d\.\d\d", Run("wait 1"));
		// The @ prefix lets the field named bool be used although bool is a keyword.
		debug.AddComponent<TestStartServer>().@bool = true;
		Assert.Contains("net: server started (3 connections, port " + Network_Information.GetConnectPort() + ")", Run("wait 0.1"));
		Assert.True(Network.isServer);
	}

	/// <summary>
	/// player04, dave, dies to the killer, whose kill is worth 40, and the killer also destroys an
	/// AI tank worth 10. A killer who is in the winning team gets 40 + 10 + 500 = 550, and the
	/// teammate gets only 500. In team A, carol (player03) gets 550 and alice (player01) 500. In
	/// team B, bob (player02) gets 550 and dave (player04) 500. An unknown killer and the
	/// "Disconnect" result credit nobody.
	/// </summary>
	[Theory]
	[InlineData("carol", "A", 0, 0, 1, 0, 500, 0, 550, 0)]
	[InlineData("bob", "B", 0, 1, 0, 0, 0, 550, 0, 500)]
	[InlineData("eve", "Disconnect", 0, 0, 0, 0, 0, 0, 0, 0)]
	public void BatterScore_CreditsTheKillerByNameAndTheWinningTeam(string killer, string team, params int[] killsThenScores)
	{
		Player();
		BatterScore bs = Find<BatterScore>("NetWork");
		bs.player01_name = "alice";
		bs.player02_name = "bob";
		bs.player03_name = "carol";
		bs.player04_name = "dave";
		bs.RPCPlayerIsDeath(3, killer, 40);
		bs.RPCAITankIsDeath(killer, 10);
		bs.RPCWhoTeamWin(team);
		Assert.Equal(1, bs.player04_death);
		// The first four values are the player kills of players 1 to 4, and the last four are
		// their scores. The AI tank kills are expected to match the player kills.
		Assert.Equal(killsThenScores, new[] { bs.player01_killplayer, bs.player02_killplayer, bs.player03_killplayer, bs.player04_killplayer,
			bs.player01_score, bs.player02_score, bs.player03_score, bs.player04_score });
		Assert.Equal(killsThenScores.Take(4), new[] { bs.player01_killtank, bs.player02_killtank, bs.player03_killtank, bs.player04_killtank });
	}

	[Fact]
	public void LeavingAnOnlineBattleShowsTheScoresAndBackCleansThemUp()
	{
		Battle();
		string said = Run("tap Menu", "tap MainmenuButton");
		Assert.Equal("EndMenu", Application.loadedLevelName);
		Assert.Contains("net: disconnected", said);
		Assert.True(On("disconnect"));
		Assert.Equal("Tanker_1", Text("player01_name"));
		Run("tap Back");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		// Going back to MainMenu clears the score names to the empty string.
		Assert.Equal("", Find<BatterScore>("NetWork").player01_name);
	}
}
