/*
 * Routes UI button presses to the Controller on whichever object currently has the "Player" tag,
 * and opens purchase popups for locked attacks. The lock-button path waits until no "PopUp"-tagged
 * object exists, then loads a popup chosen by the text of the ID.
 */
using UnityEngine;
using System.Collections;

public class ControllerUi : MonoBehaviour {

    public GameObject ActivePlayerGameObject;
    bool isClicked = false;
    // Use this for initialization
    void Start()
    {
        this.ActivePlayerGameObject = GameObject.FindWithTag("Player");
    }

    public void setActivePlayer()
    {
       this.ActivePlayerGameObject=GameObject.FindWithTag("Player");
    }


    public void onButtonPress(string source)
    {
        // The player is looked up again on every press, so a change of tagged player since Start
        // is picked up.
        setActivePlayer();
        if (this.ActivePlayerGameObject != null)
        {
            this.ActivePlayerGameObject.GetComponent<Controller>().UIButtonPress(source);
        }
        else
        {
            setActivePlayer();  
        }
    }


    public void AttackButton()
    {
        setActivePlayer();
        if (this.ActivePlayerGameObject != null)
            this.ActivePlayerGameObject.GetComponent<Controller>().AttackButtonPress();
        else
            setActivePlayer();
    }

    /// <summary>
    /// Used to show "Buy new Attack" popup 
    /// </summary>
    /// <param name="ID"></param>
    public void OnLockButtonPress(string ID)
    {
        // isClicked stays true until ShowBuypopup ends, so presses made while a popup is queued
        // are ignored.
        if (!isClicked)
        {
            isClicked = true;
            StartCoroutine(ShowBuypopup(ID));
        }
    }    

    IEnumerator ShowBuypopup(string ID)
    {
        while (GameObject.FindWithTag("PopUp"))
        {
            Debug.Log("there is popup");
            yield return new WaitForSeconds(1f);
        }
        // The two checks are independent. An ID containing both words spawns both popups, and one
        // containing neither spawns none but still clears the flag.
        if (ID.Contains("Power"))
        {
            GameObject popup = Instantiate(Resources.Load("UI/BuyPowerAttack")) as GameObject;
            popup.GetComponent<PopUp>().BuyPowerAttack = true;
        }
        if (ID.Contains("Electric"))
        {
            GameObject popup = Instantiate(Resources.Load("UI/Buy")) as GameObject;
            popup.GetComponent<PopUp>().BuyElectricAttack = true;
        }
        isClicked = false;
    }
}
