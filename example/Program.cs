// The host's part at run time: starts the game through the engine stand-in's loop and plays it
// from typed commands, one a line, printing one status line after each.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// Reads commands until input runs out or EngineHost.QuitRequested turns true after a command.
	/// A line that is blank after trimming is skipped and prints no status line; every other line
	/// prints one, even when the command is rejected.
	/// </summary>
	public static void Main()
	{
		SceneBuilder.StartGame(Application.persistentDataPath);
		Console.WriteLine((UserPrefs.FirstTimeGameRun ? "Game loaded from " : "New game, saved in ") + Application.persistentDataPath);
		Status();
		for (string line = Console.ReadLine(); line != null && !EngineHost.QuitRequested; line = Console.ReadLine())
		{
			// Splits at the first space only, so the name keeps its inner spaces: "enter Home Den"
			// gives the verb "enter" and the name "Home Den". Trimming first keeps leading spaces
			// from producing an empty verb.
			string[] words = line.Trim().Split(new[] { ' ' }, 2);
			if (words[0].Length > 0)
			{
				Command(words[0], words.Length > 1 ? words[1] : string.Empty);
				Status();
			}
		}
	}

	/// <summary>
	/// All four lookups run for every verb, before the verb is checked. The branches are tried in
	/// order, so later press branches rely on earlier ones. For example, the existence check on
	/// "Buttons/" + name guards the activeSelf lookup that follows it.
	/// </summary>
	static void Command(string verb, string name)
	{
		GameObject player = GameObject.FindWithTag("Player");
		GameObject hud = GameObject.FindWithTag("InGameHud");
		GameObject target = GameObject.Find(name);
		GameObject popup = OpenPopup();
		float seconds;
		// "wait 1.5" runs 1.5 seconds of game time; the invariant culture makes "." the decimal
		// point. A name that fails to parse, such as "wait x", falls through every branch to the
		// help line.
		if (verb == "wait" && float.TryParse(name, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
			EngineHost.Run(seconds);
		else if ((verb == "enter" || verb == "leave") && target == null)
			Console.WriteLine("Nothing named " + name + " is in the scene.");
		else if (verb == "enter")
			EngineHost.Enter(player, target);
		else if (verb == "leave")
			EngineHost.Exit(player, target);
		else if (verb == "press" && (name == "Buy" || name == "Close") && popup != null)
		{
			// The frame of the click, at whose end a closed popup is gone.
			popup.GetComponent<PopUp>().OnButtonPress(name);
			// Buy and Close reach a popup only when one is open; otherwise "press Buy" goes on to
			// the HUD button checks below.
			EngineHost.Step();
		}
		else if (verb == "press" && !hud.transform.Find("Buttons/" + name))
			Console.WriteLine("There is no button " + name + ".");
		else if (verb == "press" && !hud.transform.Find("Buttons/" + name).gameObject.activeSelf)
			Console.WriteLine("The button " + name + " is not shown.");
		else if (verb == "press" && name == "Attack")
			hud.GetComponent<ControllerUi>().AttackButton();
		else if (verb == "press" && name.EndsWith("Lock"))
			hud.GetComponent<ControllerUi>().OnLockButtonPress(name);
		else if (verb == "press")
			hud.GetComponent<ControllerUi>().onButtonPress(name);
		else
			Console.WriteLine("Commands: wait SECONDS, enter NAME, leave NAME, press BUTTON");
	}

	// The popup opened last, on top of any others.
	static GameObject OpenPopup()
	{
		return GameObject.FindGameObjectsWithTag("PopUp").LastOrDefault();
	}

	/// <summary>
	/// Prints one line. The level is shown one higher than the stored value, so CurrentLevel 0
	/// prints "level 1". The partners, cub and popup parts are left out entirely when absent.
	/// </summary>
	static void Status()
	{
		PlayerStatsSystem stats = GameObject.FindWithTag("Player").GetComponent<PlayerStatsSystem>();
		GameObject hud = GameObject.FindWithTag("InGameHud");
		// Lists only the active buttons, in the order of UIReferenceManager.Buttons. At the start
		// that is "Attack Sprint PowerAttack ElectricAttack PowerAttackLock ElectricAttackLock".
		string shown = string.Join(" ", hud.GetComponent<UIReferenceManager>().Buttons.Where(b => b.activeSelf).Select(b => b.name));
		string partners = string.Join(" ", GameObject.FindGameObjectsWithTag("PlayerPartner").Select(p => p.name));
		string pack = (partners.Length > 0 ? ", partners: " + partners : "") + (UnityEngine.Object.FindObjectOfType<Cub>() ? ", a cub" : "");
		// Instantiate names a copy with a "(Clone)" suffix, which is stripped below so the prefab
		// name is printed.
		GameObject popup = OpenPopup();
		// The invariant culture keeps the output the same under any locale; F2 prints floats with
		// two decimals, e.g. 8.5 as "8.50".
		Console.WriteLine(string.Format(CultureInfo.InvariantCulture,
			"[{0:F2} s] level {1}, XP {2}, gems {3}, hunger {4:F2}, thirst {5:F2}, stamina {6:F2}, health {7:F2}, food stored {8}, HUD {9}, buttons: {10}{11}{12}",
			Time.time, UserPrefs.CurrentLevel + 1, UserPrefs.CurrentLevelXP, UserPrefs.Gems, stats.CurrentHunger, stats.CurrentThirst,
			stats.CurrentSpeedStamina, stats.PlayerStatsHandler.CurrentHealth, UserPrefs.foodStorage,
			hud.GetComponent<CanvasGroup>().alpha > 0 ? "shown" : "hidden", shown,
			pack, popup != null ? ", popup: " + popup.name.Replace("(Clone)", "") : ""));
	}
}
