/*
 * Spawns the player's pack at scene start and keeps it as a saved Hashtable of records separated
 * by '|'. When FirstTimeGameRun is false it spawns a new leader, writes record "1" and saves.
 * Otherwise it rebuilds the leader and up to two partners from the saved records. Start then sets
 * quests, loads game-manager data, hides the HUD, schedules the tutorial, handles the cub, and
 * fills Pride. Records read ID|Name|Gender|Position|Colour, with key "1" as the leader.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// Saves and loads player data

public class PlyerSaveData : MonoBehaviour {

    public Transform PlayerStartPosition;
    /// <summary>
    /// Keys are the strings "1" to "n"; SaveRecord hands the whole table to UserPrefs.
    /// </summary>
    public Hashtable PlayerRecord = new Hashtable();
    public string RecordString;
    public GameObject AllAnimals;

    GameObject temp;
    Controller tempClass;
    int count = 0;
    string Name;
    string ID;
    public List<GameObject> Pride;
    // Use this for initialization
    void Start () {

        UserPrefs.Load();

        if (!UserPrefs.FirstTimeGameRun)
        {
            Name = Constants.Main_Lion_Names[0];
            // The new leader goes under count+1, which is "1" when the table is empty.
            count = PlayerRecord.Count; 
            temp = Instantiate(Resources.Load("Prefabs/PlayerT-Rex"), PlayerStartPosition.position, Quaternion.identity) as GameObject;
            
            
            // Random.Range with ints excludes the maximum, so the suffix is 1 to 14.
            ID = Name + Random.Range(1, 15);
            temp.GetComponent<Controller>().DataKey = ID;
            // Position is stored through Vector3.ToString, and the colour as an RGB hex string of
            // the body material.
            RecordString = ID + "|" + Name + "|M|" + PlayerStartPosition.position + "|" + temp.transform.FindChild("TRex_HP").GetComponentInChildren<SkinnedMeshRenderer>().material.color.ToHexStringRGB();
            PlayerRecord.Add("" + (++count), RecordString);
            SaveRecord();


            tempClass = temp.GetComponent<Controller>();

            tempClass.Data = RecordString;
            tempClass.SetData();

            Camera.main.GetComponent<UnityStandardAssets.Utility.SmoothFollow>().target = temp.transform.FindChild("FollowTarget").transform;
        }
        else
        {

            LoadRecord();
        }

        SingletonForScripts<QuestManager>.Instance.setQuest();
        SingletonForScripts<GameManager>.Instance.LoadDataAfterUserPrefLoad();
        AllAnimals.SetActive(true);
        SingletonForScripts<GameManager>.Instance.SpecialAttackButtons();
        SingletonForScripts<UIReferenceManager>.Instance.HideHud();
        StartCoroutine ( startTutorialWithdelay());
        // From level 6, a cub that has not grown yet becomes a partner. Otherwise ActiveCub spawns
        // a cub only when hasCub is set.
        if (UserPrefs.CurrentLevel >= 6 && UserPrefs.hasCub && !UserPrefs.isGrownCubUp)
        {
            ActiveCubAsPartner();
        }
        else
        {
            ActiveCub();
        }
        SingletonForScripts<QualitySetting>.Instance.Start();
        SingletonForScripts<GameManager>.Instance.SetGameState(GameManager.GameState.GamePlay);
        // Runs after LoadRecord and the cub step, so objects they create are already in the scene
        // when tags are searched.
        SetPride();
        SingletonForScripts<GAManager>.Instance.LogDesignEvent("GamePlay:Start");

    }

    IEnumerator startTutorialWithdelay()
    {
        // After one second, shows the HUD hidden earlier in Start and starts the tutorial.
        yield return new WaitForSeconds(1);
        SingletonForScripts<UIReferenceManager>.Instance.ShowHud();
        GameObject.FindWithTag("TutorialManager").GetComponent<TutorialManager>().Tutorial_Start();
    }

    /// <summary>
    /// Records are keyed "1".."n". An entry whose first field is ID is overwritten in place;
    /// otherwise a new key count+1 is added.
    /// </summary>
    public void SaveUnit(string ID,string Name,string Gender,Vector3 StartPosition,string tintColor)
    {
        Debug.Log("Start position is : "+StartPosition);
        count = PlayerRecord.Count;

        RecordString = ID + "|" + Name + "|" + Gender + "|" + StartPosition.ToString()+"|"+tintColor;

        // Keys with no entry are skipped. With three records and an ID matching key "2", only "2"
        // is rewritten and nothing is added.
        for (int i = 0; i < count; i++)
        {
            if (PlayerRecord["" + (i + 1)] != null)
            {
                if (PlayerRecord["" + (i + 1)].ToString().Split('|')[0] == ID)
                {
                    Debug.Log("This id is there : " + ID);
                    PlayerRecord["" + (i + 1)] = RecordString;
                    SaveRecord();
                    return;
                }
            }
        }
        // Only new units reach here, and they log the analytics event with the new pack size.
        PlayerRecord.Add("" + (++count), RecordString);
        SingletonForScripts<GAManager>.Instance.LogDesignEvent("GamePlay:Pride " + count);
        SaveRecord();
    }

    public void ActiveCub()
    {
        if (UserPrefs.hasCub)
        {
            Instantiate(Resources.Load("WolfPrefabsRagdoll/Cub"), GameObject.Find("Cub Area").transform.position, Quaternion.identity);
        }
    }

    public void ActiveCubAsPartner()
    {
        // Clearing hasCub before saving means later starts take the ActiveCub branch, which then
        // spawns nothing.
        UserPrefs.hasCub = false;
        UserPrefs.isGrownCubUp = true;
        // The partner spawns 15 units to the right of the player and 15 behind, with a random name
        // from Lion_Names.
        GameObject Cub = Instantiate(Resources.Load("TRexNPCPrefabs/T-RexPartner"), (GameObject.FindWithTag("Player").transform.position + new Vector3(15,0,-15)), Quaternion.identity) as GameObject;
        Cub.GetComponent<Controller>().Name = Constants.Lion_Names[Random.Range(0, Constants.Lion_Names.Length)];
        Cub.gameObject.name = Cub.GetComponent<Controller>().Name;
        UserPrefs.Save();
    }

    public void SaveRecord()
    {
        UserPrefs.PlayerRecord = PlayerRecord;
        UserPrefs.Save();
    }
    public void LoadRecord()
    {
        UserPrefs.Load();

        PlayerRecord = UserPrefs.PlayerRecord;

        // Reads keys "1" to "3" only. Key "1" must exist and becomes the leader the camera
        // follows; keys "2" and "3" are optional partners.
        for (int i =0; i < 3;i++)
        {
            if (i == 0)
            {
                temp = Instantiate(Resources.Load("Prefabs/PlayerT-Rex"), PlayerStartPosition.position, Quaternion.identity) as GameObject;
                tempClass = temp.GetComponent<Controller>();

                tempClass.DataKey = PlayerRecord["" + (i + 1)].ToString().Split('|')[0];
                tempClass.Data = PlayerRecord["" + (i + 1)].ToString();
                tempClass.SetData();

                Camera.main.GetComponent<UnityStandardAssets.Utility.SmoothFollow>().target = temp.transform.FindChild("FollowTarget").transform;
            }
            else if (PlayerRecord["" + (i + 1)] != null)
            {
                // The gender field at index 2 picks the prefab: "M" gives the T-Rex partner and
                // "F" the female wolf partner.
                if (PlayerRecord["" + (i + 1)].ToString().Split('|')[2] == "M")
                {
                    temp = Instantiate(Resources.Load("TRexNPCPrefabs/T-RexPartner"), Vector3.zero, Quaternion.identity) as GameObject;
                    tempClass = temp.GetComponent<Controller>();
                    tempClass.DataKey = PlayerRecord["" + (i + 1)].ToString().Split('|')[0];
                    tempClass.Data = PlayerRecord["" + (i + 1)].ToString();
                    tempClass.SetData();
                }
                if (PlayerRecord["" + (i + 1)].ToString().Split('|')[2] == "F")
                {

                    temp = Instantiate(Resources.Load("WolfPrefabsRagdoll/WolfFemalePartner"), Vector3.zero, Quaternion.identity) as GameObject;
                    tempClass = temp.GetComponent<Controller>();
                    tempClass.DataKey = PlayerRecord["" + (i + 1)].ToString().Split('|')[0];
                    tempClass.Data = PlayerRecord["" + (i + 1)].ToString();
                    tempClass.SetData();
                }
				// The agent is disabled and enabled again after SetData, which restarts it on the
				// spawned partner.
				temp.GetComponent<NavMeshAgent>().enabled = false;
				temp.GetComponent<NavMeshAgent>().enabled = true;
            }
        }
    }
    
    public void SetPride()
    {
        // Rebuilt on each call, with the Player first and then every PlayerPartner in the order
        // Unity returns them.
        Pride = new List<GameObject>();
        Pride.Add(GameObject.FindWithTag("Player"));
        foreach (GameObject partner in GameObject.FindGameObjectsWithTag("PlayerPartner"))
        {
            Pride.Add(partner);
        }
    }
}
