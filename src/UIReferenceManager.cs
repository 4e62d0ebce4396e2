using UnityEngine;

/// <summary>
/// Sits on the HUD. Buttons are shown and hidden by name; the HUD itself is hidden through its
/// CanvasGroup, so it stays active and scripts can still look inside it.
/// </summary>
public class UIReferenceManager : SingletonForScripts<UIReferenceManager>
{
	public GameObject[] Buttons;

	public void ShowButton(string buttonName)
	{
		System.Array.Find(Buttons, b => b.name == buttonName).SetActive(true);
	}

	public void HideButton(string buttonName)
	{
		System.Array.Find(Buttons, b => b.name == buttonName).SetActive(false);
	}

	public void ShowHud()
	{
		SetHud(1, true);
	}

	public void HideHud()
	{
		SetHud(0, false);
	}

	void SetHud(float alpha, bool interactable)
	{
		CanvasGroup hud = GetComponent<CanvasGroup>();
		hud.alpha = alpha;
		hud.interactable = interactable;
		hud.blocksRaycasts = interactable;
	}
}
