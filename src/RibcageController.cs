/*
 * Lets a ribcage be eaten or stored in three portions, hiding one child per portion in child
 * order. When the last portion goes, the object loses its tag, the Eat and FoodStore buttons are
 * hidden, and the eat quest is checked by object name.
 */
using UnityEngine;
using UnityEngine.UI;

public class RibcageController : MonoBehaviour {

	int meatCount;
	int childIndex;
	// Use this for initialization
	void Start () {
		childIndex = 0;
		meatCount = 3;
	}

	public void EatRibcage()
	{
		if (meatCount > 0)
		{
			transform.GetChild(childIndex).gameObject.SetActive(false);
			++childIndex;
			--meatCount;
			Debug.Log("meatCount="+meatCount);
		}
		// This check runs after the decrement, so the third bite both hides the last child and
		// finishes the ribcage. Any later call repeats this block.
		if(meatCount == 0)
		{
			this.gameObject.tag =  "Untagged";
			SingletonForScripts<UIReferenceManager>.Instance.HideButton("Eat");
            SingletonForScripts<UIReferenceManager>.Instance.HideButton("FoodStore");
            SingletonForScripts<QuestManager>.Instance.EatQuestCheck(this.gameObject.name);
		}

	}

    /// <summary>
    /// Same portion logic as EatRibcage, but each portion adds one to the saved food storage and
    /// shows a notice.
    /// </summary>
    public void RibacageAsFoodStore()
    {
        if (meatCount > 0)
        {
            transform.GetChild(childIndex).gameObject.SetActive(false);
            ++childIndex;
            --meatCount;
            UserPrefs.foodStorage++;
            UserPrefs.Save();

            PickUpNotification("Food Added");
        }
        if (meatCount == 0)
        {
            this.gameObject.tag = "Untagged";
            SingletonForScripts<UIReferenceManager>.Instance.HideButton("Eat");
            SingletonForScripts<UIReferenceManager>.Instance.HideButton("FoodStore");
            SingletonForScripts<QuestManager>.Instance.EatQuestCheck(this.gameObject.name);
        }
    }

    void PickUpNotification(string text)
    {
        GameObject tempPopup = Instantiate(Resources.Load("UIPrefabs/GetPoints"), Vector3.zero, Quaternion.identity) as GameObject;
        // The notice sits at a random x from -150 to 149, because the int range excludes its
        // maximum, and is destroyed after one second.
        tempPopup.GetComponentInChildren<Text>().rectTransform.localPosition = new Vector3(Random.Range(-150, 150), 0, 0);
        tempPopup.GetComponentInChildren<Text>().text = string.Empty;
        tempPopup.GetComponentInChildren<Text>().text = text;
        Destroy(tempPopup, 1f);
    }
}
