using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The egg panel: a message while the player stands at the egg, and the hatching itself.
/// </summary>
public class EggInformationManager : SingletonForScripts<EggInformationManager>
{
	public enum EggHatchStates
	{
		HatchAlert,
		HatchingStarted
	}

	public CanvasGroup EggPanel;
	public Text Message;

	public void SwitchState(EggHatchStates state)
	{
		CanvasGroupProperties(1, true);
		if (state == EggHatchStates.HatchAlert)
		{
			Message.text = "The egg can hatch from level 3";
		}
		else
		{
			Message.text = "The egg is hatching";
		}
	}

	public void CanvasGroupProperties(float alpha, bool interactable)
	{
		EggPanel.alpha = alpha;
		EggPanel.interactable = interactable;
	}

	public void HatchEggNow()
	{
		UserPrefs.eggHatched = true;
		UserPrefs.Save();
	}
}
