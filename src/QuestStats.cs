/*
 * Fills three mission panels with the first entry of the quest manager's task, kill and eat lists.
 * Each panel's texts are found by name under its GameObject: a Discription text, plus Prize and
 * Number texts under a Data child. The refresh runs on Start and again each time the object is
 * enabled, so reopening the panel shows the current quests.
 */
using UnityEngine;
using UnityEngine.UI;

public class QuestStats : MonoBehaviour {

	public GameObject Mission1;
	public GameObject Mission2;
	public GameObject Mission3;


	// Use this for initialization
	void Start () {

		UpdateTast ();

	}

	void OnEnable()
	{
		// Unity calls OnEnable before Start on the first activation, so the panels are filled
		// twice then.
		UpdateTast ();
	}

	public void UpdateTast()
	{
		// An empty list leaves that panel's texts as they were, and only index 0 of each list is
		// ever shown.
		if(SingletonForScripts<QuestManager>.Instance.TaskObj.Count>0)
		{
			Mission1.transform.FindChild("Discription").GetComponent<Text>().text=SingletonForScripts<QuestManager>.Instance.TaskObj[0].Detail;
			// The reward gets an " XP" suffix, so a prize of 50 shows as "50 XP".
			Mission1.transform.FindChild("Data").FindChild("Prize").GetComponent<Text>().text=SingletonForScripts<QuestManager>.Instance.TaskObj[0].Prize.ToString()+" XP";
			Mission1.transform.FindChild("Data").FindChild("Number").GetComponent<Text>().text=SingletonForScripts<QuestManager>.Instance.TaskObj[0].Number.ToString();	
		}

		if(SingletonForScripts<QuestManager>.Instance.KillObjects.Count>0)
		{
			Mission2.transform.FindChild("Discription").GetComponent<Text>().text=SingletonForScripts<QuestManager>.Instance.KillObjects[0].Detail;
			Mission2.transform.FindChild("Data").FindChild("Prize").GetComponent<Text>().text=SingletonForScripts<QuestManager>.Instance.KillObjects[0].Prize.ToString()+" XP";
			Mission2.transform.FindChild("Data").FindChild("Number").GetComponent<Text>().text=SingletonForScripts<QuestManager>.Instance.KillObjects[0].killNumberOfObject.ToString();	
		}

		if(SingletonForScripts<QuestManager>.Instance.EatObj.Count>0)
		{
			Mission3.transform.FindChild("Discription").GetComponent<Text>().text=SingletonForScripts<QuestManager>.Instance.EatObj[0].Detail;
			Mission3.transform.FindChild("Data").FindChild("Prize").GetComponent<Text>().text=SingletonForScripts<QuestManager>.Instance.EatObj[0].Prize.ToString()+" XP";
			Mission3.transform.FindChild("Data").FindChild("Number").GetComponent<Text>().text=SingletonForScripts<QuestManager>.Instance.EatObj[0].EatNumber.ToString();	
		}
	}
}
