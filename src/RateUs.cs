/*
 * Rating popup: SetStar lights the child highlight of the first ID stars. Above 3 it sets
 * timeScale to 1, which the scaled-time Invoke needs, and presses Review on the popup two seconds
 * later; otherwise it destroys the popup and shows the HUD.
 */
using UnityEngine;

public class RateUs : MonoBehaviour {

	public GameObject[] Stars;
	public int StarRate;

	// Use this for initialization
	void Start () {
	
	}

	public void SetStar(int ID)
	{
		for(int i = 0; i < Stars.Length; i++)
		{
			Stars[i].transform.GetChild(0).gameObject.SetActive(false);
		}

		for(int i = 0; i < ID; i++)
		{
			Stars[i].transform.GetChild(0).gameObject.SetActive(true);
		}

		StarRate = ID;
		if(StarRate > 3 )
		{

			Time.timeScale = 1;
			Invoke("ReviewIt",2f);
		}
		else
		{
			Destroy(GameObject.FindWithTag("PopUp"));
            
			SingletonForScripts<UIReferenceManager>.Instance.ShowHud();	
		}
	}

	public int GetStar()
	{
		return StarRate;
	}
	
	void ReviewIt()
	{
		GameObject.FindWithTag("PopUp").GetComponent<PopUp>().OnButtonPress("Review");	
	}
}
