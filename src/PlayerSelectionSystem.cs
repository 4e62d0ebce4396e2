/*
 * Holds the top stat bars for the active character and the one-based level label.
 * PlayerHealthSystem pushes current and maximum values in. Fills update only while a Player-tagged
 * object exists whose PlayerStatsSystem marks it active; e.g. health 30 of 120 fills 0.25.
 */
using UnityEngine;
using UnityEngine.UI;


public class PlayerSelectionSystem : MonoBehaviour {
	public Image Speed;
	public Image Health;
	public Image Hunger;
	public Image Thirst;
	
	public GameObject ActivePlayerGameObject;


	void Start () {
		setActivePlayer();
		GameObject.Find("Level").GetComponentInChildren<Text>().text = "Lvl : "+(UserPrefs.CurrentLevel+1);
	}


	public void SetTopStats(float CurrentSpeed,float MaxSpeed
	                        ,float CurrentHealth,float MaxHealth
	                        ,float CurrentHunger,float MaxHunger
	                        ,float CurrentThirst,float MaxThirst)
	{
		if(GameObject.FindWithTag("Player") && GameObject.FindWithTag("Player").GetComponent<PlayerStatsSystem>().isActivePlayer)
		{
			Speed.fillAmount = CurrentSpeed/MaxSpeed;
			Health.fillAmount = CurrentHealth/MaxHealth;
			Hunger.fillAmount = CurrentHunger/MaxHunger;
			Thirst.fillAmount = CurrentThirst/MaxThirst;
		}
	}
	
	
	public void setActivePlayer()
	{
		ActivePlayerGameObject = GameObject.FindWithTag("Player");
	}
}
