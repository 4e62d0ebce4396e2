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
	/// Each special attack's lock button, which opens the buy popup, is shown while it has no
	/// charges. The attack button stays: CurrentPower blanks its label at 0.
	/// </summary>
	public void SpecialAttackButtons()
	{
		ShowLock("PowerAttack", UserPrefs.PowerAttack > 0);
		ShowLock("ElectricAttack", UserPrefs.ElectricAttack > 0);
	}

	void ShowLock(string attack, bool hasCharges)
	{
		UIReferenceManager ui = SingletonForScripts<UIReferenceManager>.Instance;
		if (hasCharges)
			ui.HideButton(attack + "Lock");
		else
			ui.ShowButton(attack + "Lock");
	}
}
