/*
 * Checks how the pack and UserPrefs are saved and loaded. A first run writes the leader's record,
 * a restart rebuilds the pack from the records, Save and Load round-trip the static fields and
 * both Hashtables, and SaveData writes one member's record. Records have the form
 * DataKey|name|sex|position|colour under the keys "1", "2" and so on.
 */
using System.Collections;
using System.Reflection;
using UnityEngine;
using UnityStandardAssets.Utility;
using Xunit;

public class SaveTests : GameTest
{
	[Fact]
	public void StartAGame_FirstRunMakesTheLeaderAndALaterRunRebuildsThePack()
	{
		StartGame();
		GameObject leader = Player;
		string leaderName = leader.name;
		// A first run puts the leader at (100, 0, 200) under key 1 and shows its row first. The
		// HUD stays at alpha 0 for about a second, and the tutorial shows.
		Assert.Equal(new Vector3(100, 0, 200), leader.transform.position);
		Assert.StartsWith(leader.GetComponent<Controller>().DataKey + "|Rex|M|(100.0, 0.0, 200.0)|FFFFFF", (string)UserPrefs.PlayerRecord["1"]);
		Assert.Same(leader.transform.Find("FollowTarget"), Camera.main.GetComponent<SmoothFollow>().target);
		Assert.Equal(leaderName, GameObject.Find("PlayerStatsArea").transform.GetChild(0).GetComponent<PlayerHealthSystem>().LionName.text);
		CanvasGroup hud = Hud.GetComponent<CanvasGroup>();
		Assert.Equal(0, hud.alpha);
		EngineHost.Run(1.1f);
		Assert.Equal(1, hud.alpha);
		Assert.True(GameObject.Find("TutorialManager").transform.Find("Tutorial").gameObject.activeSelf);

		UserPrefs.PlayerRecord["2"] = "Fang3|Fang|M|(1.0, 0.0, 2.0)|00FF00";
		UserPrefs.PlayerRecord["3"] = "Ash4|Ash|F|(3.0, 0.0, 4.0)|0000FF";
		UserPrefs.hasCub = true;
		UserPrefs.Save();
		// After the restart, each record becomes a member: M or F sets isFemale, and the hex
		// colour 0000FF becomes (0, 0, 1). The tutorial no longer shows.
		Restart();
		Assert.Equal(leaderName, Player.name);
		Assert.False(GameObject.Find("Fang").GetComponent<Controller>().isFemale);
		Assert.True(GameObject.Find("Ash").GetComponent<Controller>().isFemale);
		Assert.Equal(new Color(0, 0, 1), BodyColor(GameObject.Find("Ash")));
		// Three rows and the cub's.
		Assert.Equal(4, GameObject.Find("PlayerStatsArea").transform.childCount);
		Assert.NotNull(GameObject.Find("Cub(Clone)"));
		Assert.False(GameObject.Find("TutorialManager").transform.Find("Tutorial").gameObject.activeSelf);
	}

	/// <summary>
	/// From level 6, the cub is replaced by a partner named from Constants.Lion_Names. After a
	/// restart, hasCub is false, isGrownCubUp is true, and the grown partner is not rebuilt.
	/// </summary>
	[Fact]
	public void StartAGame_FromLevel6TheCubGrowsIntoAPartnerOnce()
	{
		UserPrefs.CurrentLevel = 6;
		UserPrefs.hasCub = true;
		StartGame();
		GameObject grown = GameObject.FindWithTag("PlayerPartner");
		Assert.Contains(grown.name, Constants.Lion_Names);
		Assert.Null(GameObject.Find("Cub(Clone)"));
		Restart();
		Assert.False(UserPrefs.hasCub);
		Assert.True(UserPrefs.isGrownCubUp);
		Assert.Empty(GameObject.FindGameObjectsWithTag("PlayerPartner"));
	}

	/// <summary>
	/// AttackPowerLevel, FirstTimeGameRun and the two Hashtables are left out of the field
	/// comparison; the tables are checked on their own.
	/// </summary>
	static FieldInfo[] SavedFields()
	{
		return System.Array.FindAll(typeof(UserPrefs).GetFields(BindingFlags.Static | BindingFlags.Public),
			f => f.FieldType != typeof(Hashtable) && f.Name != "AttackPowerLevel" && f.Name != "FirstTimeGameRun");
	}

	[Fact]
	public void SaveAndLoad_EveryFieldAndBothTablesComeBackFromTheFile()
	{
		// Each field gets a value unlike its default: 7 for int, 37.5 for float, the flipped bool,
		// and the string for any other type.
		foreach (FieldInfo field in SavedFields())
			field.SetValue(null, field.FieldType == typeof(int) ? 7 : field.FieldType == typeof(float) ? 37.5f
				: field.FieldType == typeof(bool) ? !(bool)field.GetValue(null) : (object)"SkullCollect=2,");
		UserPrefs.PlayerRecord["1"] = "Rex1|Rex|M|(1.0, 0.0, 2.0)|FFFFFF";
		UserPrefs.PlayerRecord["2"] = "Ash2|Ash|F|(3.0, 0.0, 4.0)|FF0000";
		UserPrefs.DenRecord["1"] = "Home Den|True|2.5";
		object[] saved = System.Array.ConvertAll(SavedFields(), f => f.GetValue(null));
		UserPrefs.Save();

		ResetPrefs();
		EngineHost.Reset();
		UserPrefs.Load();
		Assert.Equal(saved, System.Array.ConvertAll(SavedFields(), f => f.GetValue(null)));
		// FirstTimeGameRun is true after a save is loaded, while a Load with no save leaves it
		// false.
		Assert.True(UserPrefs.FirstTimeGameRun);
		Assert.Equal("Ash2|Ash|F|(3.0, 0.0, 4.0)|FF0000", UserPrefs.PlayerRecord["2"]);
		Assert.Equal(2, UserPrefs.PlayerRecord.Count);
		Assert.Equal("Home Den|True|2.5", UserPrefs.DenRecord["1"]);
	}

	[Fact]
	public void SaveAndLoad_MissingKeysKeepTheStaticValueAndOnlyKeys1ToCountAreWritten()
	{
		UserPrefs.Load();
		Assert.Equal(5, UserPrefs.Gems);
		Assert.Equal(0, UserPrefs.CurrentLevelXP);
		Assert.False(UserPrefs.FirstTimeGameRun);

		UserPrefs.PlayerRecord["1"] = "a";
		UserPrefs.PlayerRecord["3"] = "c";
		// Save writes only keys 1 to Count, here 1 and 2. With no key 2 and key 3 never written,
		// only key 1 comes back, even after saving twice.
		UserPrefs.Save();
		UserPrefs.Save();
		ResetPrefs();
		EngineHost.Reset();
		UserPrefs.Load();
		Assert.Equal("a", UserPrefs.PlayerRecord["1"]);
		Assert.Equal(1, UserPrefs.PlayerRecord.Count);
	}

	[Fact]
	public void SaveAPackMember_AKnownIdIsOverwrittenInPlace()
	{
		StartGame();
		Controller leader = Player.GetComponent<Controller>();
		leader.Name = "Max";
		Player.transform.position = new Vector3(1, 0, 2);
		Stats.PlayerStatsHandler.SaveData();
		// Saving the leader's row again replaces key 1 rather than adding a record.
		Assert.Equal(leader.DataKey + "|Max|M|(1.0, 0.0, 2.0)|FFFFFF", UserPrefs.PlayerRecord["1"]);
		Assert.Equal(1, UserPrefs.PlayerRecord.Count);
	}

	[Fact]
	public void SaveAPackMember_ARecordSurvivesSetDataAndSaveDataAndANewIdIsAdded()
	{
		StartGame();
		Controller partner = Spawn("TRexNPCPrefabs/T-RexPartner").GetComponent<Controller>();
		partner.Data = "Ash12|Ash|F|(1.0, 0.0, 2.0)|FF0000";
		partner.SetData();
		Assert.Equal("Ash", partner.name);
		partner.SaveData();
		Assert.Equal(partner.Data, UserPrefs.PlayerRecord["2"]);
		Controller other = Spawn("TRexNPCPrefabs/T-RexPartner").GetComponent<Controller>();
		// Ash1 is a prefix of Ash12, yet it is saved as a new record under key 3 while key 2 is
		// left alone, and both survive a restart.
		other.Data = "Ash1|Ash|F|(1.0, 0.0, 2.0)|FF0000";
		other.SetData();
		other.SaveData();
		Restart();
		Assert.Equal(partner.Data, UserPrefs.PlayerRecord["2"]);
		Assert.Equal(other.Data, UserPrefs.PlayerRecord["3"]);
	}
}
