/*
 * Holds the chosen graphics tier and applies the saved shadow setting to the UniStorm weather
 * component. Start caches that component and then, from the UserPrefs flags, calls the matching
 * toggle on the QualitySetting found on the LevelManager-tagged object. setQuality later maps
 * GameQuality to a Unity quality level through a coroutine.
 */
using UnityEngine;
using System.Collections;

public class QualitySetting : SingletonForScripts<QualitySetting>
{
	public enum Quality
	{
		Low,
        Medium,
        High
	}

	public Quality GameQuality;

	public GameObject GameAnimal1, GameAnimal2;
	public bool Shadow = true, Blood = true;
    public UniStormMobileWeatherSystem_C Uni;

	// Use this for initialization
	public void Start ()
	{
        if (GameObject.FindWithTag("UniStorm"))
        {
            Uni = GameObject.FindWithTag("UniStorm").GetComponent<UniStormMobileWeatherSystem_C>();
            // When a UniStorm-tagged object exists, its component is cached in Uni and the tier is
            // forced to Low before the saved flags are applied.
            GameQuality = Quality.Low;
        }
        
		if(!UserPrefs.isShadow)
		    GameObject.FindWithTag("LevelManager").GetComponent<QualitySetting>().DisableShadow();

        if (UserPrefs.isShadow)
            GameObject.FindWithTag("LevelManager").GetComponent<QualitySetting>().EnableShadow();

        if (!UserPrefs.isBlood)
            GameObject.FindWithTag("LevelManager").GetComponent<QualitySetting>().DisableBlood();

        if (UserPrefs.isBlood)
            GameObject.FindWithTag("LevelManager").GetComponent<QualitySetting>().EnableBlood();
			        		
	}

    /// <summary>
    /// Needs Uni to have been found in Start or assigned, and sets all three UniStorm shadow flags
    /// together.
    /// </summary>
    public void EnableShadow()
    {
        Uni.shadowsLightning = true;
        Uni.shadowsDuringDay = true;
        Uni.shadowsDuringNight = true;
        
    }

    public void DisableShadow()
    {
        Uni.shadowsLightning = false;
        Uni.shadowsDuringDay = false;
        Uni.shadowsDuringNight = false;
      
    }

    public void EnableBlood()
    {
        

    }

    public void DisableBlood()
    {
       

    }

	public void setQuality()
	{
		StartCoroutine(LoadingQuality());
	}
	IEnumerator LoadingQuality()
	{
		if(GameQuality == Quality.Low)
        {
			// Levels 0, 3 and 5 are indices into the project's quality list, and true applies the
			// expensive changes at once.
			QualitySettings.SetQualityLevel(0,true); // low
        }
		if(GameQuality == Quality.Medium)
        {
			QualitySettings.SetQualityLevel(3,true); // medium
        }
		if(GameQuality == Quality.High)
        {
			QualitySettings.SetQualityLevel(5,true); // high
        }
		yield return new WaitForSeconds(1);
        
	} 
	

}
