/*
 * Menu scene setup: Awake creates the sound and game manager prefabs from Resources only when no
 * object with their tag exists, then starts a one-time wolf animation sequence. The two Show
 * methods switch between the main menu and the daily reward panel, and Escape quits.
 */
using System.Collections;
using UnityEngine;

public class initManager : MonoBehaviour
{
    public GameObject MainMenu;
    public GameObject DailyReward;
    public Animator MenuWolf;

	void Awake()
    {
        if (!GameObject.FindWithTag("SoundManager"))
        {
            Instantiate(Resources.Load("Level/SoundManager"));
        }

        if (!GameObject.FindWithTag("Manager"))
        {
            Instantiate(Resources.Load("Level/GameManager"));
        }

        StartCoroutine(PlayWolfAnimations());
    }

	// Use this for initialization
	void Start ()
    {

    }

    // Update is called once per frame
    void Update ()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
    }

    public void ShowMainMenu()
    {
        MainMenu.SetActive(true);
        DailyReward.SetActive(false);
    }


    public void ShowReward()
    {
        MainMenu.SetActive(false);
        DailyReward.SetActive(true);
    }

    /// <summary>
    /// Fires Roar, Rest, Eat and Rest ten seconds apart, about 30 seconds in all; with no Animator
    /// assigned it ends after one frame.
    /// </summary>
    IEnumerator PlayWolfAnimations()
    {
        if (!MenuWolf)
        {
            yield return null;
            yield break;
        }
        MenuWolf.SetTrigger("Roar");
        yield return new WaitForSeconds(10);
        MenuWolf.SetTrigger("Rest");
        yield return new WaitForSeconds(10);
        MenuWolf.SetTrigger("Eat");
        yield return new WaitForSeconds(10);
        MenuWolf.SetTrigger("Rest");
    }
}
