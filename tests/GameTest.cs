using System;
using System.Collections;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is one static scene, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test is a new run of the game with its saves in a folder of its own.</summary>
public abstract class GameTest : IDisposable
{
	readonly string saves = Path.Combine(Path.GetTempPath(), "trex-tests-" + Guid.NewGuid().ToString("N"));

	protected GameTest()
	{
		ResetPrefs();
		EngineHost.Reset();
		EngineHost.Log = message => { };
		Application.persistentDataPath = saves;
	}

	public void Dispose()
	{
		Assert.Empty(EngineHost.Errors);
		EngineHost.Reset();
		if (Directory.Exists(saves))
			Directory.Delete(saves, true);
	}

	static readonly FieldInfo[] prefs = typeof(UserPrefs).GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
	static readonly object[] newProcess = Array.ConvertAll(prefs, field => field.GetValue(null));

	// UserPrefs' statics as a new process has them.
	protected static void ResetPrefs()
	{
		for (int i = 0; i < prefs.Length; i++)
			prefs[i].SetValue(null, newProcess[i] is Hashtable ? new Hashtable() : newProcess[i]);
	}

	protected void StartGame() { SceneBuilder.StartGame(saves); }

	/// <summary>The game quits, writing its prefs as on quit, and starts again from its saves.</summary>
	protected void Restart()
	{
		PreviewLabs.PlayerPrefs.Flush();
		ResetPrefs();
		StartGame();
	}

	protected static GameObject Player { get { return GameObject.FindWithTag("Player"); } }
	protected static PlayerStatsSystem Stats { get { return Player.GetComponent<PlayerStatsSystem>(); } }
	protected static PlayerCollisionSystem Collision { get { return Player.GetComponent<PlayerCollisionSystem>(); } }
	protected static GameObject Hud { get { return GameObject.FindWithTag("InGameHud"); } }
	protected static void Enter(string name) { EngineHost.Enter(Player, GameObject.Find(name)); }
	protected static void Leave(string name) { EngineHost.Exit(Player, GameObject.Find(name)); }
	protected static void Press(string button) { Hud.GetComponent<ControllerUi>().onButtonPress(button); }
	protected static bool Shown(string button) { return Hud.transform.Find("Buttons/" + button).gameObject.activeSelf; }

	protected static GameObject Spawn(string prefab)
	{
		GameObject spawned = UnityEngine.Object.Instantiate(Resources.Load(prefab)) as GameObject;
		EngineHost.Step();
		return spawned;
	}

	protected static GameObject Make(string name, GameObject parent, params Type[] components)
	{
		return SceneBuilder.Make(name, parent, components);
	}

	protected static Color BodyColor(GameObject animal)
	{
		return animal.transform.Find("TRex_HP").GetComponent<SkinnedMeshRenderer>().material.color;
	}

	protected static Text PanelText(string name) { return GameObject.Find(name).GetComponentInChildren<Text>(); }
}
