/*
 * Exercises stage-world rules on the local maps through the Stage helpers. These cover lane and
 * big AI tanks that spawn, follow path points and engage, and player shots that credit kills and
 * score. They also cover NewYork big tanks and cars, tower messages and capture, base victory,
 * moving walls, self-removing effects and backgrounding. Tests read component fields and Text
 * labels and shorten setups by writing hp fields or sending hit RPCs directly.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class WorldTests : Stage
{
	/// <summary>
	/// Returns the first AI tank spawned from the named box, or null when none exists yet.
	/// </summary>
	static AITankProperty Lane(string box) { return All<AITankProperty>().FirstOrDefault(a => a.boxname == box); }

	[Fact]
	public void TankBoxesSpawnLaneTanksThatFollowTheirPathPoints()
	{
		Mini();
		// Two lane tanks per team must exist within 6 s.
		Assert.True(Until(() => All<AITankProperty>().Count == 4, 6));
		Run("wait 0.1");
		AITankProperty a = Lane("A_TankBox1"), b = Lane("B_TankBox1");
		Assert.Equal(new[] { "A", "A", "B", "B" }, All<AITankProperty>().Select(t => t.team).OrderBy(t => t));
		Assert.True((Obj("A_TankBox1").transform.position - a.transform.position).magnitude < 2);
		// Team A's tank first heads for PathPoint_L0 and team B's for PathPoint_L3, and B's
		// collider is on layer 10.
		Assert.Equal("PathPoint_L0", a.move_target.name);
		Assert.Equal("PathPoint_L3", b.move_target.name);
		Assert.Equal(10, b.GetComponentInChildren<AITankCollider>().gameObject.layer);
		// The target advances to L1 only once the tank is within 3 units of L0.
		Assert.True(Until(() => a.move_target.name == "PathPoint_L1", 5));
		Assert.True((a.transform.position - Obj("PathPoint_L0").transform.position).magnitude < 3);
		Vector3 at = a.transform.position;
		Run("wait 1");
		// The displacement dotted with the unnormalized vector to L1 must exceed 3, so the tank
		// moved toward L1 and not back.
		Assert.True(Vector3.Dot(a.transform.position - at, Obj("PathPoint_L1").transform.position - at) > 3);
	}

	[Fact]
	public void LaneTankStopsAndFiresAtAnEnemyInItsRadarAndDropsItWhenItDies()
	{
		PlayerProperty p = Mini();
		// After driving forward for 4.4 s, B's lane tank must switch to FIRE with the player's
		// lower collider as its enemy, and its bullets must carry its atk.
		Run("stick left 0 80 4.4");
		AITankProperty b = Lane("B_TankBox1");
		Assert.True(Until(() => b.STATE == b.FIRE, 2));
		Assert.Same(p.tankdowncollider, b.enemy);
		Assert.True(Until(() => All<BulletProperty>().Any(s => s.tankname == "AITank" && s.team == "B"), 0.5f));
		Assert.Equal(b.atk, All<BulletProperty>().First(s => s.tankname == "AITank").damage);
		Vector3 at = b.transform.position;
		Assert.True(Until(() => p.STATE == p.DESTROY, 3));
		// The firing tank stays still until the player is destroyed. Within 0.2 s it then clears
		// its tanks list and returns to MOVE.
		Assert.Equal(at, b.transform.position);
		Run("wait 0.2");
		Assert.Empty(b.tanks);
		Assert.Equal(b.MOVE, b.STATE);
		Run("wait 1");
		Assert.NotEqual(at, b.transform.position);
	}

	[Fact]
	public void PlayerShotsLowerLaneTankHpAndTheKillCreditsThePlayer()
	{
		PlayerProperty p = Mini();
		Run("stick left -80 0 0.45");
		Assert.True(Until(() => Lane("B_TankBox1") != null, 6));
		AITankProperty b = Lane("B_TankBox1");
		Run("wait 1");
		string said = Fire();
		// A single Fire call is expected to take 2 × atk off the lane tank, credited to Tanker_1.
		Assert.Equal(b.maxhp - 2 * p.atk, b.hp);
		Assert.Equal("Tanker_1", b.whoLastHit);
		// The Left bar's x scale is 3 × hp / maxhp, so full health gives 3 and half health gives
		// 1.5.
		Assert.Equal(3f * b.hp / b.maxhp, b.transform.Find("Blood Volume/Left").localScale.x, 3);
		Assert.Contains("HpDown(Clone) \"-80\"", said);
		BatterScore score = Find<BatterScore>("NetWork");
		Assert.Equal(0, score.player01_score);
		Fire();
		// Unity's bool conversion is false for a destroyed object. The kill adds one killtank and
		// 10 score.
		Assert.False(b);
		Assert.Equal(new[] { 1, 10 }, new[] { score.player01_killtank, score.player01_score });
	}

	[Fact]
	public void MiniBigTankSpawnsLevelScaledPatrolsShowsItsNameAndEngages()
	{
		Mini(1, "MiniOfTank", 2);
		Assert.True(Until(() => All<AIBigTankProperty>().Any(), 25));
		AIBigTankProperty big = All<AIBigTankProperty>().Single();
		// Level-2 values: 120 for both max and current hp, 44 atk and 5 spd.
		Assert.Equal(new[] { 120, 120, 44, 5 }, new[] { big.maxhp, big.hp, big.atk, big.spd });
		Assert.Equal("B", big.team);
		Vector3 at = big.transform.position;
		Run("wait 3.5");
		Assert.StartsWith("PathPoint", big.move_target.name);
		Assert.True((big.transform.position - at).magnitude > 10);
		Assert.Equal("BigAITank", big.transform.Find("Blood Volume/AIName").GetComponent<exSpriteFont>().text);
		Assert.True(Until(() => big.STATE == big.FIRE, 8));
		Assert.NotNull(big.enemy);
		Assert.True(Until(() => All<BulletProperty>().Any(s => s.tankname == "Computer" && s.damage == big.atk), 3));
	}

	[Fact]
	public void NewYorkBigTanksPatrolAndTheLastOneDestroyedWinsTheStage()
	{
		PlayerProperty p = Mini(1, "NewYork");
		AIBigTankProperty_RealTank[] bigs = All<AIBigTankProperty_RealTank>().ToArray();
		Assert.Equal(3, bigs.Length);
		Assert.All(bigs, b => Assert.StartsWith("PathPoint", b.move_target.name));
		Assert.Equal("3", Text("Count"));
		// Zeroing two tanks' hp removes them within a second and drops the Count label to "1".
		bigs[0].hp = bigs[1].hp = 0;
		bigs[2].hp = 80;
		Assert.True(Until(() => !bigs[0] && !bigs[1], 1));
		Assert.Equal("1", Text("Count"));
		BatterScore score = Find<BatterScore>("NetWork");
		// Fires up to 16 times until the first hit lands, which must take hp from 80 to 40. A bar
		// scale of 1.2 = 3 × 40 / maxhp means maxhp is 100.
		for (int i = 0; i < 16 && bigs[2].hp == 80; i++)
			Fire();
		Assert.Equal(40, bigs[2].hp);
		Assert.Equal(1.2f, bigs[2].transform.Find("Blood Volume/Left").localScale.x, 3);
		for (int i = 0; i < 4 && Application.loadedLevelName == "RealTank_Modern"; i++)
			Fire();
		Assert.Equal("EndMenu Local", Application.loadedLevelName);
		Assert.Equal("A", score.whoTeamWin);
		Assert.Equal(540, score.player01_score);
	}

	[Fact]
	public void NewYorkPlayerKilledLosesTheStage()
	{
		Mini(1, "NewYork");
		BatterScore score = Find<BatterScore>("NetWork");
		// Left alone, the player is killed within 60 s. B wins, the player has one death and no
		// exp, and RealPassSceneLevel stays unsaved.
		Assert.True(Until(() => Application.loadedLevelName == "EndMenu Local", 60));
		Run("wait 0.1");
		Assert.Equal("B", score.whoTeamWin);
		Assert.True(On("lose"));
		Assert.Equal(new[] { "1", "+0" }, new[] { Text("player01_death"), Text("player01_exp") });
		Assert.Null(Pref("RealPassSceneLevel"));
	}

	[Fact]
	public void NewYorkCarsDriveTheCarPathShowAndDropABoxWhenShot()
	{
		Mini(1, "NewYork");
		Assert.True(Until(() => All<CarAI>().Count == 2, 4));
		CarAI car = All<CarAI>()[0];
		Assert.StartsWith("CarPathPoint", car.moveTarget.name);
		Assert.False(car.carRenderer[0].enabled);
		Vector3 at = car.transform.position;
		Run("wait 1");
		Assert.True((car.transform.position - at).magnitude > 10);
		// Cars start with their first renderer hidden. One must become fully shown, with a solid
		// collider, within 20 s.
		Assert.True(Until(() => All<CarAI>().Any(c => c.carRenderer.All(r => r.enabled) && !c.carCollider.isTrigger), 20));
		Dictionary<CarAI, Vector3> was = new Dictionary<CarAI, Vector3>();
		Assert.True(Until(() => All<CarAI>().Any(c =>
		{
			// v is the car's movement since the previous frame, and x is projected (z + 56) / 5 +
			// 2 frames ahead, e.g. 12 frames at z = -6. A car qualifies when its z is within ±50
			// and the projected x is within 0.8 of zero; it is then shot and must be gone.
			Vector3 now = c.transform.position, v = was.ContainsKey(c) ? now - was[c] : Vector3.zero;
			was[c] = now;
			if (Mathf.Abs(now.z) > 50 || Mathf.Abs(now.x + v.x * ((now.z + 56) / 5 + 2)) > 0.8f)
				return false;
			car = c;
			return true;
		}), 30));
		Vector3 hit = car.transform.position;
		Run("stick right 0 0 0", "wait 0.3");
		Assert.False(car);
		// Whichever box drops must land within 5 units of where the car was hit.
		GameObject box = Obj("HPBox(Clone)") ?? Obj("SkillBox(Clone)");
		Assert.True((box.transform.position - hit).magnitude < 5);
	}

	[Fact]
	public void TowerShotDownReportsFiftyTwentyAndDestroyed()
	{
		PlayerProperty p = Mini();
		PaoProperty pao = Find<PaoProperty>("B_Pao1");
		Assert.Equal(200, pao.maxhp);
		Fire();
		Fire();
		// Two shots take 80 off the 200 hp with no message. The 50%, 20% and destroyed messages
		// follow on the next three shots, and bTeamTowerA's x scale drops to 0.
		Assert.Equal(120, pao.hp);
		Assert.Equal("", Text("Message"));
		Fire();
		Assert.Equal("team B B_Pao1 hp 50%", Text("Message"));
		Fire();
		Assert.Equal("team B B_Pao1 hp 20%", Text("Message"));
		string said = Fire();
		Assert.Equal("team B B_Pao1 destroyed", Text("Message"));
		Assert.Contains("- B_Pao1", said);
		Assert.Equal(0, Obj("bTeamTowerA").transform.localScale.x);
	}

	[Fact]
	public void EnemyBaseAtZeroWinsForTheOtherTeamAndLoadsTheLocalEndScreen()
	{
		PlayerProperty p = Mini();
		Run("stick left 80 0 0.5", "wait 1");
		// Gate hp is set to atk so one shot breaks the gate. Base hp is set to 30 so the next shot
		// ends the stage with A winning and 500 score.
		Find<WallHp>("B_Gate").hp = p.atk;
		Fire();
		BaseProperty b = Find<BaseProperty>("B_Base");
		b.hp = 30;
		string said = Fire();
		Assert.Contains("scene: EndMenu Local", said);
		BatterScore score = Find<BatterScore>("NetWork");
		Assert.Equal("A", score.whoTeamWin);
		Assert.Equal(500, score.player01_score);
		Assert.True(On("win"));
	}

	[Fact]
	public void PlayerAloneInTowerCapturesItForTeamA()
	{
		PlayerProperty p = Mini();
		TankBoxCapture_Local tower = Find<TankBoxCapture_Local>("Tower a");
		// Moving left and then forward for 2.9 s leaves the player alone inside Tower a.
		Run("stick left -80 0 0.45", "stick left 0 80 2.9");
		Assert.Equal("A", tower.whoTeamEnter);
		Assert.True(tower.glowLight_blue.gameObject.activeSelf);
		float yaw = tower.glowLight_blue.transform.eulerAngles.y;
		Run("wait 1");
		Assert.NotEqual(yaw, tower.glowLight_blue.transform.eulerAngles.y);
		Assert.True(tower.energy < 0);
		// The team A bar follows energy as -energy / 10 × 2, e.g. energy -5 gives 1 and the
		// captured value -10 gives 2.
		Assert.Equal(-tower.energy / 10 * 2, tower.energyVolume.teamA_Energy.transform.localScale.x, 2);
		Assert.True(tower.energyVolume.teamA_Texture.enabled);
		string said = "";
		// Waits in half-second runs until a team captures or game time reaches 20 s. The output is
		// gathered so the tint change can be checked.
		while (tower.whoTeamCapture == "" && Time.time < 20)
			said += Run("wait 0.5");
		Assert.Equal("A", tower.whoTeamCapture);
		Assert.Equal(-10, tower.energy);
		Assert.Equal("team A captured Tower a", Text("Message"));
		Assert.Contains("towerA tint: none -> (0, 0, 1, 1)", said);
		Assert.Equal("Tower/shixiangtanke_blue", tower.towerUpMaterial.sharedMaterial.name);
		// Capturing the tower gives A_TankBox1 a second tank.
		Assert.Equal(2, Find<Start_point_Local>("A_TankBox1").tanknumber);
	}

	[Fact]
	public void TowerWonBackFromTeamBTakesItsBoxBonus()
	{
		Mini();
		TankBoxCapture_Local tower = Find<TankBoxCapture_Local>("Tower a");
		// Waits until B has captured the tower and no team is inside, which gives B_TankBox1 two
		// tanks.
		Assert.True(Until(() => tower.whoTeamCapture == "B" && tower.whoTeamEnter == "", 50));
		Assert.Equal(2, Find<Start_point_Local>("B_TankBox1").tanknumber);
		All<AIBigTankCollider>().Single().networkView.RPC("AIBeHit", RPCMode.All, 1000);
		Run("stick left -80 0 0.45", "stick left 0 80 2.9");
		Assert.True(Until(() => tower.energy <= 0, 15));
		Run("wait 0.5");
		// Once energy is zero or below, B's bonus tank is gone and A has not yet gained one, so
		// both boxes hold 1.
		Assert.Equal(new[] { 1, 1 }, new[] { Find<Start_point_Local>("A_TankBox1").tanknumber, Find<Start_point_Local>("B_TankBox1").tanknumber });
	}

	[Fact]
	public void WallsGatesAndPopGunRiseAndFall()
	{
		PlayerProperty p = Mini();
		Run("key w");
		WallUpDown wall = Find<WallUpDown>("Wall3");
		// The w key raises Wall3 to its up height within 2 s.
		Assert.True(Until(() => wall.transform.position.y == wall.up_height, 2));
		Run("stick left 80 0 0.5", "wait 1");
		WallHp gate = Find<WallHp>("B_Gate");
		Fire();
		// One shot takes atk off the B gate's 1000 hp.
		Assert.Equal(1000 - p.atk, gate.hp);
		WallUpDownG own = Find<WallUpDownG>("A_Gate");
		Run("stick left 0 80 0.3", "stick right 200 0 2.5", "wait 1.1");
		// After these moves, A_Gate is in state 3. It drops to normal height within 1 s and rises
		// back within 8 s.
		Assert.Equal(3, own.STATE);
		Assert.True(Until(() => own.transform.position.y == own.normal_height, 1));
		Assert.True(Until(() => own.transform.position.y == own.up_height, 8));
		GunlUpDown gun = Obj("B_PopGun").GetComponentInChildren<GunlUpDown>();
		Assert.Equal(gun.normal_height, gun.transform.position.y);
		Run("stick right 200 0 2.5", "stick left 0 80 4");
		// B_PopGun starts at normal height and must rise within 2 s after the further moves.
		Assert.True(Until(() => gun.transform.position.y == gun.up_height, 2));
	}

	[Fact]
	public void EffectsRemoveThemselvesRenderQueuesAreSetAndTracksFollowTheBody()
	{
		PlayerProperty p = Mini();
		// Both bar backgrounds use render queue 3001.
		Assert.Equal(3001, Obj("B_Pao1").transform.Find("Blood Volume/Background").renderer.material.renderQueue);
		Assert.Equal(3001, Obj("Tower a").transform.Find("EnergyVolume/Background").renderer.material.renderQueue);
		Vector2 stick = new Vector2(Screen.width * 0.75f, Screen.height * 0.35f);
		// A touch that begins and ends on the same right-side point over two frames fires one
		// shot.
		Input.SetTouches(new Touch(stick, TouchPhase.Began));
		Engine.Step();
		Input.SetTouches(new Touch(stick, TouchPhase.Ended));
		Engine.Step();
		Assert.NotNull(Obj("FireEffect(Clone)"));
		Run("wait 0.06");
		// The fire effect removes itself within 0.06 s. Boom appears within 0.5 s and removes
		// itself about 2 s later.
		Assert.Null(Obj("FireEffect(Clone)"));
		Assert.True(Until(() => Obj("Boom(Clone)") != null, 0.5f));
		GameObject boom = Obj("Boom(Clone)");
		float t0 = Time.time;
		Assert.True(Until(() => !boom, 2.5f));
		Assert.InRange(Time.time - t0, 1.95f, 2.1f);
		Run("stick left 80 0 1", "wait 0.2");
		Transform tracks = Part(p, "TankDown/Tracks"), down = Part(p, "TankDown");
		Assert.True(down.eulerAngles.y > 30);
		// After turning, the body's yaw exceeds 30 degrees. Its forward, with the (270, 180, 0)
		// euler offset removed, must match the tracks' forward to two decimals.
		Assert.Equal(0, ((Quaternion.Euler(down.eulerAngles - new Vector3(270, 180, 0)) * Vector3.forward) - tracks.forward).magnitude, 2);
	}

	[Fact]
	public void BackgroundingQuitsOnTheEndScreenButNotInAVsPcBattle()
	{
		Mini();
		// Pausing in a VsPC battle does not quit. The Menu and MainmenuButton taps lead to EndMenu
		// Local, where pausing does quit.
		Assert.DoesNotContain("quit", Run("pause"));
		Run("tap Menu", "tap MainmenuButton");
		Assert.Equal("EndMenu Local", Application.loadedLevelName);
		Assert.Contains("(the game has quit)", Run("pause"));
	}
}
