/*
 * Each test loads a VsPC stage with the tank whose skill sits on SkillButton1 and taps it. It then
 * checks the swapped mini model and the physical or damage effect. It times the effect with Until
 * against Time.time and confirms the return to the default BodyNo01 model. Several tests then
 * leave for the main menu and require that no WhiteSmoke clone remains.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class SkillTests : Stage
{
	/// <summary>
	/// Returns the names of the mini renderers that are enabled and active, in array order, with
	/// "_mini" removed, so "BodyNo05_mini" is reported as "BodyNo05". An empty array means no part
	/// of the model is shown.
	/// </summary>
	static string[] Model(PlayerProperty p) { return p.tankRenderer.tankRendererArray_mini.Where(Shown).Select(r => r.name.Replace("_mini", "")).ToArray(); }

	[Fact]
	public void GrenadeBarrageThrowsSixRisingVolleysThatBlastAnEnemyTower()
	{
		PlayerProperty p = Mini(7);
		Run("stick left 0 80 3.5");
		Assert.NotNull(Part(p, "TankUp/Gun/grenade_emitter/grenade_left/grenade_left_Point"));
		Run("tap SkillButton1");
		Dictionary<GrenadeProperty, float> speed = new Dictionary<GrenadeProperty, float>();
		// done always returns false, so this samples every frame for the full 0.5 s. It records
		// each grenade's speed in the first frame it moves.
		Until(() =>
		{
			foreach (GrenadeProperty g in All<GrenadeProperty>().Where(g => !speed.ContainsKey(g) && g.rigidbody.velocity.magnitude > 0))
				speed[g] = g.rigidbody.velocity.magnitude;
			return false;
		}, 0.5f);
		Assert.Equal(12, speed.Count);
		Assert.All(speed.Keys, g => Assert.Equal(p.atk, g.damage));
		// Taking even positions keeps one speed per volley of two. The six speeds must be
		// non-decreasing, and the last must exceed 1.3 times the first, e.g. 10 then above 13.
		float[] volleys = speed.Values.Where((v, i) => i % 2 == 0).ToArray();
		Assert.Equal(volleys.OrderBy(v => v), volleys);
		Assert.True(volleys[5] > volleys[0] * 1.3f);
		Assert.True(Until(() => Obj("B_Pao1") == null, 3));
	}

	[Fact]
	public void HideDarkensTankAndBarsAndLiftsItsColliderForThreeSeconds()
	{
		PlayerProperty p = Mini(4);
		Renderer bar = Part(p, "TankDown/Blood Volume With Player/Background").renderer;
		Run("tap SkillButton1");
		float t0 = Time.time;
		Assert.Empty(Model(p));
		Assert.False(bar.enabled || Part(p, "TankDown/Blood Volume With Player/PlayerName").renderer.enabled);
		// While hidden, the lower collider sits at local y 100. It must return to 1 between 2.8
		// and 3.2 s after the tap.
		Assert.Equal(100, p.tankdowncollider.transform.localPosition.y);
		Assert.NotNull(Obj("WhiteSmoke(Clone)"));
		Assert.True(Until(() => p.tankdowncollider.transform.localPosition.y == 1, 4));
		Assert.InRange(Time.time - t0, 2.8f, 3.2f);
		Assert.Equal(new[] { "BodyNo01", "GunNo01", "TurretNo01" }, Model(p));
		Assert.True(bar.enabled);
	}

	[Fact]
	public void LargenGrowsTheTankStopsItsDrivingAndShotsDo250ForEightSeconds()
	{
		PlayerProperty p = Mini(5);
		Run("tap SkillButton1");
		float t0 = Time.time;
		Assert.Equal(new[] { "BodyNo05", "GunNo05", "TurretNo05" }, Model(p));
		// The x scale grows to 1.5 for the body and 0.9 for the turret and gun. Position z must
		// then hold to two decimals while the left stick is pushed.
		Assert.Equal(new[] { 1.5f, 0.9f, 0.9f }, new[] { "TankDown/Body", "TankUp/Turret", "TankUp/Gun" }.Select(s => Part(p, s).localScale.x));
		Vector3 at = p.transform.position;
		Run("stick left 0 80 1");
		Assert.Equal(at.z, p.transform.position.z, 2);
		Run("stick right 0 0 0");
		Assert.Equal(250, All<BulletProperty>().Single(b => b.is_player).damage);
		Assert.True(Until(() => !p.touchaddforce.is_largen, 8));
		Assert.InRange(Time.time - t0, 7.85f, 8.15f);
		Assert.Equal(new[] { "BodyNo01", "GunNo01", "TurretNo01" }, Model(p));
		Assert.Equal(1, Part(p, "TankDown/Body").localScale.x);
		Run("stick left 0 80 1", "wait 1.1", "stick right 0 0 0");
		Assert.True((p.transform.position - at).magnitude > 3);
		Assert.Equal(p.atk, All<BulletProperty>().Last(b => b.is_player).damage);
		// Shortening the cooldown to 3 s lets the second tap land at 3.5 s. The default model
		// showing 8.5 s after the first tap proves that tap did not start a fresh eight-second
		// effect.
		p.GetComponent<RayTouchSkillButton>().largenCD = 3;
		Run("tap SkillButton1", "wait 3.5", "tap SkillButton1", "wait 5");
		Assert.Equal(new[] { "BodyNo01", "GunNo01", "TurretNo01" }, Model(p));
	}

	[Fact]
	public void LevitationLiftsTheTankToHoverHeightForTenSeconds()
	{
		PlayerProperty p = Mini(2, "NewYork");
		float ground = p.transform.position.y;
		Run("tap SkillButton1");
		float t0 = Time.time;
		Assert.Equal(new[] { "BodyNo02_1", "BodyNo02_2", "BodyNo02_3", "GunNo02" }, Model(p));
		// The tank rises to y 15 within 3 s and holds that height to one decimal with drag 1.
		// About 10 s after the tap, drag is back to 0.1 and Y rotation is frozen.
		Assert.True(Until(() => p.transform.position.y >= 15, 3));
		Run("wait 2");
		Assert.Equal(15, p.transform.position.y, 1);
		Assert.Equal(1, p.rigidbody.drag);
		Assert.True(Until(() => Shown(p.tankRenderer.tankBodyNo01), 9));
		Assert.InRange(Time.time - t0, 9.9f, 10.2f);
		Assert.DoesNotContain(Model(p), m => m.StartsWith("BodyNo02"));
		Assert.Equal(0.1f, p.rigidbody.drag);
		Assert.Equal(RigidbodyConstraints.FreezeRotationY, p.rigidbody.constraints);
		// The tank is not back at its starting height. After it drives, one more second of waiting
		// must leave its position unchanged.
		Assert.NotEqual(ground, p.transform.position.y);
		Run("stick left 0 80 1", "wait 2");
		Vector3 at = p.transform.position;
		Run("wait 1");
		Assert.Equal(at, p.transform.position);
		p.GetComponent<RayTouchSkillButton>().levitationCD = 3;
		// With the shortened cooldown, the second tap leaves the default model showing at once.
		Run("tap SkillButton1", "wait 3.5", "tap SkillButton1");
		Assert.Equal(new[] { "BodyNo01", "GunNo01", "TurretNo01" }, Model(p));
		Run("tap Menu", "tap MainmenuButton");
		Assert.Null(Obj("WhiteSmoke(Clone)"));
	}

	[Fact]
	public void MinifyShrinksTheTankAndCutsItsShotsForEightSeconds()
	{
		PlayerProperty p = Mini(6);
		Run("tap SkillButton1");
		float t0 = Time.time;
		Assert.Equal(new[] { "BodyNo06", "BodyNo06_1", "TurretNo06" }, Model(p));
		Assert.True(Part(p, "TankDown/Body").localScale.x < 1);
		Run("stick right 0 0 0");
		// Shots do 75% of atk, truncated: atk 45 gives (int)33.75 = 33.
		Assert.Equal((int)(p.atk * 0.75f), All<BulletProperty>().Single(b => b.is_player).damage);
		Assert.True(Until(() => !p.touchaddforce.is_minify, 8.5f));
		Assert.InRange(Time.time - t0, 7.85f, 8.15f);
		Assert.Equal(new[] { "BodyNo01", "GunNo01", "TurretNo01" }, Model(p));
		Assert.Equal(1, Part(p, "TankDown/Body").localScale.x);
		Run("tap Menu", "tap MainmenuButton");
		Assert.Null(Obj("WhiteSmoke(Clone)"));
	}

	[Fact]
	public void RotateShootTurnsTheNextShotIntoAFanOfTwelve()
	{
		PlayerProperty p = Mini(3);
		Run("tap SkillButton1");
		Assert.Equal(new[] { "BodyNo03", "GunNo03", "TurretNo03" }, Model(p));
		// The button's collider stays off while the fan shot is armed and is enabled again once
		// is_rotateShoot clears.
		Assert.False(Obj("SkillButton1").collider.enabled);
		HashSet<BulletProperty> shots = new HashSet<BulletProperty>();
		Run("stick right 0 0 0");
		// Samples every bullet for 0.8 s. The one shot must yield 13 bullets, twelve of them fan
		// bullets, whose yaws rounded to whole degrees give at least six directions.
		Until(() => { shots.UnionWith(All<BulletProperty>()); return false; }, 0.8f);
		Assert.Equal(13, shots.Count);
		Assert.Equal(12, shots.Count(b => b.is_rotateShoot));
		Assert.True(shots.Select(b => System.Math.Round(b.transform.eulerAngles.y)).Distinct().Count() >= 6);
		Assert.True(Until(() => !p.touchaddforce.is_rotateShoot, 5));
		Assert.Equal(new[] { "BodyNo01", "GunNo01", "TurretNo01" }, Model(p));
		Assert.True(Obj("SkillButton1").collider.enabled);
		Run("tap Menu", "tap MainmenuButton");
		Assert.Null(Obj("WhiteSmoke(Clone)"));
	}

	[Fact]
	public void SpeedUpRaisesTankSpeedWithAFlickeringFlameForFiveSeconds()
	{
		PlayerProperty p = Mini();
		Run("tap SkillButton1");
		float t0 = Time.time;
		// During the skill, speed is (int)(spd × 2.5), e.g. spd 30 gives 75. It returns to spd
		// about 5 s after the tap.
		Assert.Equal((int)(p.spd * 2.5f), p.touchaddforce.tankspd);
		Transform flame = Part(p, "TankDown/SpeedUpEffectPoint/SpeedUpEffect/up_L");
		float z = flame.localScale.z;
		// The flame's z scale must change within three frames.
		Engine.Step();
		Engine.Step();
		Engine.Step();
		Assert.NotEqual(z, flame.localScale.z);
		float fast = p.transform.position.z;
		Run("stick left 0 80 1");
		fast = p.transform.position.z - fast;
		Assert.True(Until(() => !p.touchaddforce.is_speedup, 5));
		Assert.InRange(Time.time - t0, 4.9f, 5.1f);
		Assert.Equal(p.spd, p.touchaddforce.tankspd);
		Run("wait 1");
		Assert.Null(Part(p, "TankDown/SpeedUpEffectPoint/SpeedUpEffect"));
		float slow = p.transform.position.z;
		Run("stick left 0 80 1");
		// The distance driven in one second with the skill must exceed 1.3 times the distance
		// driven after it ends. By then the effect object has been gone for a second.
		Assert.True(fast > 1.3f * (p.transform.position.z - slow));
	}
}
