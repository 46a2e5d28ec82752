/*
 * Checks the player's tank in the local stage. It covers spawn stats and HUD, driving, aiming and
 * firing, and tower damage with the anti-cheat record. It also covers death and respawn, healing
 * zones and boxes, skill pick-ups and cooldowns, the pause menu, tower bars and righting a tipped
 * tank. Most checks follow the tank's hp, STATE and transforms over simulated time.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayerTests : Stage
{
	[Fact]
	public void TankSpawnsAtBornPointWithLevelStatsTeamColoursAndOwnHud()
	{
		// Level 3 with 3500 experience gives the 115 hp, 46 atk and 73 speed checked below,
		// matching the HP 115 shown in the menu case.
		PlayerPrefs.SetString("Experience", DataEncryption.InfoEncryptionExp(3500));
		PlayerPrefs.SetString("Level", DataEncryption.InfoEncryptionLevel(3));
		PlayerProperty p = Mini();
		Assert.Equal(Obj("A_BornPoint1").transform.position, p.transform.position);
		Assert.Equal(new[] { 115, 115, 46, 73, 73 }, new[] { p.Max_hp, p.hp, p.atk, p.spd, p.touchaddforce.tankspd });
		Assert.Equal("A", p.playerteam);
		BatterScore score = Find<BatterScore>("NetWork");
		Assert.Equal("A", score.localPlayerTeam);
		Assert.Equal("Tanker_1", score.player01_name);
		Assert.Equal("Tank/Materials/TankNo1_blue", p.tankRenderer.tankBodyNo01_mini.sharedMaterial.name);
		// Only the three mini renderers are shown for tank 1, and no Real body exists.
		Assert.Equal(new[] { "BodyNo01_mini", "GunNo01_mini", "TurretNo01_mini" }, p.tankRenderer.tankRendererArray_mini.Where(Shown).Select(r => r.name));
		Assert.Null(Obj("BodyNo01_Real"));
		Assert.Null(Obj("EnemyCount"));
		// The overhead blood bar on the player's own tank is inactive. Its hp is shown on the HUD
		// as "hp:115".
		Assert.False(Obj("Blood Volume With Player").activeSelf);
		Assert.Equal("hp:115", Text("HpShow"));
		Assert.True(On("GlobalBloodVolume") && On("SkillButton1") && On("Menu"));
	}

	[Fact]
	public void LeftStickDrivesRightStickAimsAndItsReleaseFiresAnAtkBullet()
	{
		PlayerProperty p = Mini();
		Vector3 at = p.transform.position;
		// With the stick at 80 pixels for 1 s the tank moves more than 5 units. Up moves it along
		// +z with under 0.1 units of drift in x, and right moves it along +x.
		Run("stick left 0 80 1");
		Assert.True(p.transform.position.z - at.z > 5 && Mathf.Abs(p.transform.position.x - at.x) < 0.1f);
		at = p.transform.position;
		Run("stick left 80 0 1");
		Assert.True(p.transform.position.x - at.x > 5);
		Transform turret = Part(p, "TankUp");
		float yaw = turret.eulerAngles.y;
		// A 100-pixel right push held for 1 s turns the turret by 30 to 45 degrees. Its release
		// fires exactly one bullet carrying the player's atk, team and name.
		Run("stick right 100 0 1");
		Assert.InRange(turret.eulerAngles.y - yaw, 30, 45);
		BulletProperty b = All<BulletProperty>().Single();
		Assert.Equal(new object[] { p.atk, "A", "Tanker_1", true }, new object[] { b.damage, b.team, b.tankname, b.is_player });
		Vector3 from = b.transform.position;
		// One engine step moves the bullet more than 4 units.
		Engine.Step();
		Assert.True((b.transform.position - from).magnitude > 4);
		// Two touches are held at once: the left one stays still and the right one is dragged 100
		// pixels. This checks that aiming still works while the other touch is held.
		Vector2 left = new Vector2(Screen.width * 0.25f, Screen.height * 0.35f), right = new Vector2(Screen.width * 0.75f, Screen.height * 0.35f);
		yaw = turret.eulerAngles.y;
		Input.SetTouches(new Touch(left, TouchPhase.Began), new Touch(right, TouchPhase.Began));
		Engine.Step();
		// The lambda sends both Moved touches again each time it is evaluated, and it never
		// reports success.
		Until(() => { Input.SetTouches(new Touch(left, TouchPhase.Moved), new Touch(right + new Vector2(100, 0), TouchPhase.Moved)); return false; }, 1);
		Assert.InRange(turret.eulerAngles.y - yaw, 30, 45);
	}

	[Fact]
	public void EnemyTowerBulletLowersHpBarAndShowsPopupWithoutTrippingAntiCheat()
	{
		PlayerProperty p = Mini();
		// Driving forward for 4.4 s brings the tank under fire from B_Pao1. The hp lost equals
		// that tower's atk, and the popup reads "-40".
		Run("stick left 0 80 4.4");
		Assert.True(Until(() => p.hp < p.Max_hp, 3));
		Assert.Equal("defensive tower", p.whoLastHit);
		Assert.Equal(p.Max_hp - Find<PaoProperty>("B_Pao1").atk, p.hp);
		// The bar's x scale is 3 times the hp fraction, so it is 3 at full hp.
		Assert.Equal(3f * p.hp / p.Max_hp, Part(p, "TankDown/Blood Volume With Player/Left").localScale.x, 3);
		Assert.Contains(All<PlayerHpDownUI>(), u => u.GetComponent<exSpriteFont>().text == "-40");
		Assert.True(Network.isServer);
		// The anti-cheat record oldHp is expected to stay 20 above hp after damage dealt by the
		// game.
		Assert.Equal(p.hp + 20, p.checkPlayerProperty.oldHp);
	}

	[Fact]
	public void DeathExplodesCreditsTheKillerHidesAndRespawnsAtBornPointAfterPenalty()
	{
		PlayerProperty p = Mini();
		// Staying under the same tower fire for longer ends in DESTROY within 5 s.
		Run("stick left 0 80 4.4");
		Assert.True(Until(() => p.STATE == p.DESTROY, 5));
		Assert.Contains(All<DestroyBoom>(), b => (b.transform.position - p.transform.position).magnitude < 1);
		Assert.Equal("defensive tower destroyed Tanker_1 (team A)", Text("Message"));
		Assert.Equal(1, Find<BatterScore>("NetWork").player01_death);
		Assert.Equal(1, p.GetComponent<PlayerDeathPunishment>().time);
		// A destroyed tank's lower collider is moved up to y = 100. Only after respawn does it
		// return to y = 1.
		Assert.Equal(100, p.tankdowncollider.transform.localPosition.y);
		Assert.True(Until(() => p.STATE == p.RENASCENCE, 1.1f));
		float hidden = Time.time;
		Run("wait 0.1");
		Assert.DoesNotContain(p.tankRenderer.tankRendererArray, r => r.enabled);
		Assert.Equal(Obj("A_BornPoint1").transform.position, p.transform.position);
		Assert.Equal("respawn", Text("Message"));
		Assert.True(Until(() => p.STATE == p.NORMAL, 3));
		// The tank turns NORMAL about 2 s after it was hidden at the born point, within 1.95 to
		// 2.1 s, and with full hp.
		Assert.InRange(Time.time - hidden, 1.95f, 2.1f);
		Assert.True(p.tankRenderer.tankBodyNo01.enabled);
		Assert.Equal(1, p.tankdowncollider.transform.localPosition.y);
		Assert.Equal(p.Max_hp, p.hp);
	}

	[Fact]
	public void HpZoneHealsUpToMaxAndTheHpBoxGivesFifty()
	{
		PlayerProperty p = Mini();
		// Losing 3 hp and then driving right into the healing area restores hp to Max_hp and never
		// above it.
		p.hp -= 3;
		Run("stick left 80 0 0.5", "wait 2");
		Assert.True(Until(() => p.hp == p.Max_hp, 3));
		Run("wait 1");
		Assert.Equal(p.Max_hp, p.hp);
		// Subtracting 60 from InstantiateHP.time makes an HPBox appear within 1 s.
		Find<InstantiateHP>("InstantiateHP").time -= 60;
		Assert.True(Until(() => Obj("HPBox(Clone)") != null, 1));
		int hp = p.hp;
		Run("stick left 40 60 1.4", "wait 0.5");
		Assert.Null(Obj("HPBox(Clone)"));
		// hp equalled Max_hp before the pick-up. With hp + 50 still equal to Max_hp, the box must
		// raise both hp and Max_hp by 50.
		Assert.Equal(hp + 50, p.hp);
		Assert.Equal(p.hp, p.Max_hp);
		Assert.Equal(p.hp + 20, p.checkPlayerProperty.oldHp);
		Assert.True(Find<InstantiateHP>("InstantiateHP").bool2);
	}

	[Fact]
	public void SkillBoxGivesTheChangeButtonAWorkingSkill()
	{
		PlayerProperty p = Mini();
		// A skill box appears within 12 s. Driving over it gives SkillButton2 a Hide component
		// bound to this tank.
		Assert.True(Until(() => Obj("SkillBox(Clone)") != null, 12));
		Run("stick left 0 80 1", "wait 0.5");
		Assert.Null(Obj("SkillBox(Clone)"));
		GameObject button = Obj("SkillButton2");
		Hide given = button.GetComponent<Hide>();
		Assert.NotNull(given);
		Assert.Same(p, given.playerproperty);
		Assert.True(button.collider.enabled);
		Assert.True(Find<InstantiateSkill>("InstantiateSkill").bool2);
		// Using the Hide skill lifts the collider to y = 100 and hides the body, as after a death.
		Run("wait 1", "tap SkillButton2");
		Assert.Equal(100, p.tankdowncollider.transform.localPosition.y);
		Assert.False(p.tankRenderer.tankBodyNo01.enabled);
	}

	[Fact]
	public void SkillButtonActivatesItsSkillAndGreysUntilItsCooldownEnds()
	{
		PlayerProperty p = Mini();
		// The first tap starts the speed-up and greys the button's tint. A tap after the speed-up
		// ends but before the cooldown does nothing.
		float cd = p.GetComponent<RayTouchSkillButton>().speedUpCD, t0 = Time.time;
		Assert.Contains("SkillButton1 tint: none -> (0.5, 0.5, 0.5, 0.2)", Run("tap SkillButton1"));
		Assert.True(p.touchaddforce.is_speedup);
		Assert.True(Until(() => !p.touchaddforce.is_speedup, 6));
		Run("tap SkillButton1");
		Assert.False(p.touchaddforce.is_speedup);
		string said = "";
		// Polling every 0.1 s finds when the tint goes back. This must fall between speedUpCD and
		// speedUpCD + 0.3 s after the first tap.
		while (!said.Contains("SkillButton1 tint") && Time.time - t0 < cd + 1)
			said = Run("wait 0.1");
		Assert.Contains("SkillButton1 tint: (0.5, 0.5, 0.5, 0.2) -> (0.5, 0.5, 0.5, 0.5)", said);
		Assert.InRange(Time.time - t0, cd, cd + 0.3f);
		Run("tap SkillButton1");
		Assert.True(p.touchaddforce.is_speedup);
		Run("tap Menu", "tap MainmenuButton", "tap Back", "tap VsPC", "tap MiniOfTank", "tap Stage01", "wait 3.5");
		// After leaving and starting the stage again, the button shows no leftover tint.
		Assert.DoesNotContain("_TintColor", Run("show Tanker_1/TankUp/TurretPoint/Main Camera/SkillButton1"));
	}

	[Fact]
	public void MenuPausesChangesSensitivityResumesAndLeavesToTheEndScreen()
	{
		PlayerProperty p = Mini();
		Assert.False(On("ResumeButton"));
		Run("tap Menu");
		// The menu pauses the game with time scale 0.
		Assert.Equal(0, Time.timeScale);
		Assert.True(On("ResumeButton") && On("MainmenuButton") && On("Sensitivity"));
		// One Right raises the sensitivity from 1.0 to 1.1, and two Lefts then give 0.9. Each step
		// is 0.1, and the value is saved as RotationSpeed and used for turret rotation.
		Run("tap Right");
		Assert.Equal("1.1", Text("Sensitivity"));
		Assert.Equal(1.1f, (float)Pref("RotationSpeed"), 3);
		Run("tap Left", "tap Left");
		Assert.Equal("0.9", Text("Sensitivity"));
		Assert.Equal(0.9f, p.touchaddforce.playerPrefs_TurretRotationSpeed, 3);
		Run("tap ResumeButton");
		Assert.Equal(1, Time.timeScale);
		Assert.False(On("ResumeButton"));
		// Leaving from the pause menu loads the local end screen and sets time scale back to 1.
		Run("tap Menu", "tap MainmenuButton");
		Assert.Equal("EndMenu Local", Application.loadedLevelName);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void HitsScaleTheTowerBarAndTheHudOverview()
	{
		PlayerProperty p = Mini();
		Transform hud = Obj("bTeamTowerA").transform, bar = Obj("B_Pao1").transform.Find("Blood Volume/Left");
		Assert.Equal(1, hud.localScale.x);
		// One shot lowers B_Pao1's hp by the player's atk. Its bar shows 3 times the hp fraction,
		// the HUD overview shows the fraction itself, and team A's tower entry stays at 1.
		Fire();
		PaoProperty pao = Find<PaoProperty>("B_Pao1");
		Assert.Equal(pao.maxhp - p.atk, pao.hp);
		float left = (float)pao.hp / pao.maxhp;
		Assert.Equal(3 * left, bar.localScale.x, 3);
		Assert.Equal(left, hud.localScale.x, 3);
		Assert.Equal(1, Obj("aTeamTowerA").transform.localScale.x);
	}

	[Fact]
	public void TippedOrSunkenTankIsPutBack()
	{
		PlayerProperty p = Mini();
		RotateControl rc = p.GetComponent<RotateControl>();
		// The tank is tipped to a 70-degree pitch and put 10 units below minHeight. Within 0.6 s
		// its pitch must be back to 30 degrees or less and its height at least minHeight.
		p.transform.eulerAngles = new Vector3(70, 180, 0);
		p.transform.position = new Vector3(-8, rc.minHeight - 10, -30);
		Run("wait 0.6");
		Assert.InRange(p.transform.eulerAngles.x, 0, 30.01f);
		Assert.True(p.transform.position.y >= rc.minHeight);
	}
}
