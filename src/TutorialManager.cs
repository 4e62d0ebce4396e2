using UnityEngine;

/// <summary>
/// Shows the tutorial on the first game only.
/// </summary>
public class TutorialManager : MonoBehaviour
{
	public GameObject Tutorial;

	public void Tutorial_Start()
	{
		if (UserPrefs.IsTutorialFinished)
			return;

		Tutorial.SetActive(true);
		UserPrefs.IsTutorialFinished = true;
		UserPrefs.Save();
	}
}
