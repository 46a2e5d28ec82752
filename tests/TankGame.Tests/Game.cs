/*
 * Shared base for the xunit classes that follow. The static constructor runs once per process: it
 * picks a free loopback port, starts the local GameServer, registers the scenes and records the
 * starting value of every static field that can later be rewritten. Each constructed instance
 * resets the engine, writes those recorded values back and gives the game its own prefs folder,
 * which Dispose deletes. The static helpers turn command lines into output text and look up scene
 * objects by name. Parallel runs are switched off because the engine, the statics and the
 * environment variables are process-wide.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Game : IDisposable
{
	static readonly List<KeyValuePair<FieldInfo, object>> statics;
	readonly string prefs = Path.Combine(Path.GetTempPath(), "tankgame-test-" + Guid.NewGuid().ToString("N"));

	static Game()
	{
		// Binding port 0 makes the OS choose a free loopback port. The listener is stopped
		// straight away so that the port is free again, and the port goes into TANKGAME_SERVER
		// before GameServer.Start runs.
		TcpListener free = new TcpListener(IPAddress.Loopback, 0);
		free.Start();
		Environment.SetEnvironmentVariable("TANKGAME_SERVER", "http://127.0.0.1:" + ((IPEndPoint)free.LocalEndpoint).Port + "/");
		free.Stop();
		GameServer.Start();
		Scenes.RegisterAll();
		// The snapshot is taken after Scenes.RegisterAll, so it holds whatever registration left
		// behind. Only non-const, non-readonly static fields of non-generic types in the assembly
		// holding Player_Information are captured. A reference-typed field gets its same object
		// back, so changes made inside that object carry over to later tests.
		statics = typeof(Player_Information).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters)
			.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
			.Where(f => !f.IsLiteral && !f.IsInitOnly).Select(f => new KeyValuePair<FieldInfo, object>(f, f.GetValue(null))).ToList();
	}

	public Game()
	{
		// Restoring the statics after Engine.Reset means the recorded values win over whatever
		// Reset leaves in those fields.
		Engine.Reset();
		foreach (KeyValuePair<FieldInfo, object> s in statics)
			s.Key.SetValue(null, s.Value);
		// The Guid-named folder keeps every instance's saved prefs apart. TANKGAME_NAT is cleared
		// so that a value set by one theory case does not reach the next test.
		Environment.SetEnvironmentVariable("TANKGAME_PREFS", prefs);
		Environment.SetEnvironmentVariable("TANKGAME_NAT", null);
	}

	public void Dispose()
	{
		Engine.Reset();
		if (Directory.Exists(prefs))
			Directory.Delete(prefs, true);
	}

	/// <summary>
	/// Commands.Begin starts the game again and its output comes first. Run then gives the output
	/// of each line in order, joined with no separator.
	/// </summary>
	public static string Begin(params string[] lines) { return Commands.Begin() + Run(lines); }

	public static string Run(params string[] lines) { return string.Concat(lines.Select(Commands.Run)); }

	/// <summary>
	/// Saving a name first skips the name wall. The 1 s wait gets past the Logo scene to MainMenu,
	/// as MenuTests shows.
	/// </summary>
	public static string Player()
	{
		PlayerPrefs.SetString("PlayerName", "Tanker_1");
		return Begin("wait 1");
	}

	/// <summary>
	/// Obj gives the first object with that name, or null. Find and Text therefore throw a
	/// NullReferenceException when no object has the name. On also requires the object to be active
	/// in the hierarchy.
	/// </summary>
	public static GameObject Obj(string name) { return Engine.SceneObjects().FirstOrDefault(g => g.name == name); }

	public static bool On(string name) { return Engine.SceneObjects().Any(g => g.name == name && g.activeInHierarchy); }

	public static T Find<T>(string name) where T : Component { return Obj(name).GetComponent<T>(); }

	public static string Text(string name) { return Find<exSpriteFont>(name).text; }

	/// <summary>
	/// A key that was never saved gives null. Values come back boxed as they were stored, for
	/// example int for SetInt.
	/// </summary>
	public static object Pref(string key) { object v; return PlayerPrefs.Dump().TryGetValue(key, out v) ? v : null; }
}
