/*
 * Lets the player recolor the material on the TRex_HP child of the player-tagged object,
 * previewing the color on a UI swatch and charging five gems to apply it.
 */
using UnityEngine;
using UnityEngine.UI;

public class ColorPicker : MonoBehaviour {

	public Image ColorImage;
	public Image SetColor;
	/// <summary>
	/// Holds the last color given to the setter, which Apply writes again; it stays default clear
	/// black until the setter runs.
	/// </summary>
	private Color finalColor;
	public void ResetColor()
	{
		
		
		GameObject.FindWithTag("Player").transform.FindChild("TRex_HP").GetComponent<SkinnedMeshRenderer>().material.color  = Color.white;
		SetColor.color  = Color.white;
	}
	public Color color
	{
		get
		{

			return GameObject.FindWithTag("Player").transform.FindChild("TRex_HP").GetComponent<SkinnedMeshRenderer>().material.color;
		}
		set
		{
			finalColor = value;
	
			SetColor.color  = value;
			GameObject.FindWithTag("Player").transform.FindChild("TRex_HP").GetComponent<SkinnedMeshRenderer>().material.color = finalColor;
		}	
	}
	public void Apply()
	{
		SingletonForScripts<SoundManager>.Instance.playGameEffectSound("Click");
		// With fewer than five gems, nothing is charged and a shortage popup appears.
		if(UserPrefs.Gems >=5)
		{
			GameObject.FindWithTag("Player").transform.FindChild("TRex_HP").GetComponent<SkinnedMeshRenderer>().material.color = finalColor;
			UserPrefs.Gems-=5;
			UserPrefs.Save();
			
			
			Instantiate(Resources.Load("UI/Purchase Successfully"));		
		}
		else
		{
			Instantiate(Resources.Load("UI/ShortOfCoins"));
			
		}
		
		
		// The ColorCamera child is hidden whether or not the purchase succeeded.
		if(GameObject.FindWithTag("Player").transform.FindChild("ColorCamera"))
		{
			GameObject.FindWithTag("Player").transform.FindChild("ColorCamera").gameObject.SetActive(false);
		}
	}
	
	
}
