using UnityEngine;

/// <summary>
/// Shows and hides the scene's effects by name.
/// </summary>
public class EffectReferance : SingletonForScripts<EffectReferance>
{
	public GameObject[] Effects;

	public void ShowEffect(string effectName)
	{
		System.Array.Find(Effects, e => e.name == effectName).SetActive(true);
	}

	public void HideEffect(string effectName)
	{
		System.Array.Find(Effects, e => e.name == effectName).SetActive(false);
	}
}
