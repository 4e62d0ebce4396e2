using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Sits on the LevelManager-tagged object: XP, levels and the den stats panel.
/// </summary>
public class LevelManager : MonoBehaviour
{
	public GameObject DenStats;

	/// <summary>
	/// XP is counted within the current level; reaching the level's XP moves to the next level and
	/// keeps the rest.
	/// </summary>
	public void IncreaseInXp(float xp)
	{
		UserPrefs.CurrentLevelXP += xp;
		while (UserPrefs.CurrentLevel < Constants.LevelXP.Length - 1 && UserPrefs.CurrentLevelXP >= Constants.LevelXP[UserPrefs.CurrentLevel])
		{
			UserPrefs.CurrentLevelXP -= Constants.LevelXP[UserPrefs.CurrentLevel];
			UserPrefs.CurrentLevel++;
		}
		// Shown one higher, as PlayerSelectionSystem shows it.
		GameObject.Find("Level").GetComponentInChildren<Text>().text = "Lvl : " + (UserPrefs.CurrentLevel + 1);
		UserPrefs.saveXp();
	}
}
