/*
 * Toggles every object in allButtons on or off; the first call hides them, since value starts
 * true.
 */
using UnityEngine;

public class DisableMenus : MonoBehaviour {

	public GameObject[] allButtons;
	bool value = true;

	// Use this for initialization
	void Start () {
	}
	
	public void HideMenus()
	{
		value = !value;
		foreach(GameObject gObj in allButtons)
		{
			gObj.SetActive(value);
		}
	}
}
