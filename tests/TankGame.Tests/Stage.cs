/*
 * Shared harness for the skill and world tests. Mini prepares progress and the chosen tank, enters
 * a VsPC stage and returns Tanker_1. Until, All, Part and Shown inspect the scene one engine step
 * at a time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class Stage : Game
{
	public static PlayerProperty Mini(int tank = 1, string map = "MiniOfTank", int stage = 1)
	{
		if (stage > 1)
			PlayerPrefs.SetInt("PassSceneLevel", stage - 1);
		Player();
		if (tank > 1)
		{
			GoogleIABManager.TestPurchase("buyalltanks");
			if (tank == 2)
				GoogleIABManager.TestPurchase("maxlevel");
			Run("wait 0.1");
			for (int i = 1; i < tank; i++)
				Run("tap Right");
		}
		Run("tap VsPC", "tap " + map, "tap Stage0" + stage, "wait 4");
		Assert.Equal(map == "NewYork" ? "RealTank_Modern" : "Modern Local", Application.loadedLevelName);
		return Find<PlayerProperty>("Tanker_1");
	}

	public static bool Until(Func<bool> done, float seconds)
	{
		// Runs at most seconds / frameTime steps, truncated, and checks done before each step and
		// once more at the end. A span shorter than one frame gets only that final check, and a
		// done that always returns false makes this a fixed-length sampler.
		for (int n = (int)(seconds / Engine.frameTime); n > 0; n--)
		{
			if (done())
				return true;
			Engine.Step();
		}
		return done();
	}

	public static string Fire() { return Run("stick right 0 0 0", "wait 1.05"); }

	public static List<T> All<T>() where T : Component { return Engine.SceneObjects().Select(g => g.GetComponent<T>()).Where(c => c != null).ToList(); }

	public static Transform Part(PlayerProperty p, string path) { return p.transform.Find(path); }

	public static bool Shown(Renderer r) { return r.enabled && r.gameObject.activeSelf; }
}
