using UnityEngine;

/// <summary>
/// Made once by the main menu and kept for the gameplay scene.
/// </summary>
public class GameManager : SingletonForScripts<GameManager>
{
	public enum GameState
	{
		GamePlay
	}

	public GameState CurrentState;

	public void SetGameState(GameState state)
	{
		CurrentState = state;
	}

	/// <summary>
	/// Runs after PlyerSaveData has loaded the prefs: every den writes or reads its record, and the
	/// saved quality is applied.
	/// </summary>
	public void LoadDataAfterUserPrefLoad()
	{
		foreach (GameObject den in GameObject.FindGameObjectsWithTag("DenArea"))
		{
			den.GetComponent<DenScript>().Call_At_Start();
		}
		SingletonForScripts<QualitySetting>.Instance.GameQuality = (QualitySetting.Quality)UserPrefs.GameQuality;
		SingletonForScripts<QualitySetting>.Instance.setQuality();
	}

	/// <summary>
	/// Each special attack's button is shown while it has charges; without any, its lock button,
	/// which opens the buy popup, is shown instead.
	/// </summary>
	public void SpecialAttackButtons()
	{
		ShowAttackOrLock("PowerAttack", UserPrefs.PowerAttack > 0);
		ShowAttackOrLock("ElectricAttack", UserPrefs.ElectricAttack > 0);
	}

	void ShowAttackOrLock(string attack, bool hasCharges)
	{
		UIReferenceManager ui = SingletonForScripts<UIReferenceManager>.Instance;
		if (hasCharges)
		{
			ui.ShowButton(attack);
			ui.HideButton(attack + "Lock");
		}
		else
		{
			ui.HideButton(attack);
			ui.ShowButton(attack + "Lock");
		}
	}
}
