/*
 * Keeps one den's name, ownership and food amount in step with the shared UserPrefs.DenRecord
 * table, stored as one pipe-joined string keyed by DenID. Call_At_Start either writes the
 * inspector values into the table or, when UserPrefs.FirstTimeGameRun is true, loads the table and
 * parses this den's fields back out. Every write goes through DenSave, which ends with
 * UserPrefs.Save().
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

//Controls Score Per Den

public class DenScript : MonoBehaviour
{

    public string DenID;
    public string DenName;
    public bool OwnDen;
    public float FoodAmount;
    public string RecordString;

    public Hashtable DenRecord = new Hashtable();

    // Use this for initialization
    public void Call_At_Start()
    {
        if (UserPrefs.FirstTimeGameRun == false)
        {
            DenSave(DenID, DenName, OwnDen, FoodAmount);
        }
        else
        {
            UserPrefs.Load();
            DenRecord = UserPrefs.DenRecord;
            RecordString = DenRecord[DenID].ToString();
            setDenValues(DenRecord[DenID].ToString());
        }

    }

    

    public void saveRecord()
    {
        // The quest check gets the den's name and runs before the record is written.
        SingletonForScripts<QuestManager>.Instance.TaskQuestCheck(DenName);

        DenSave(DenID, DenName, OwnDen, FoodAmount);
    }

    void setDenValues(string value)
    {
        // Fields are read by position in the order DenSave writes them; e.g. "Cave|True|12.5"
        // gives DenName Cave, OwnDen true and FoodAmount 12.5.
        string[] record = value.Split('|');

        DenName = record[0];

        //Owned Den test
        OwnDen = bool.Parse(record[1]);

        FoodAmount = float.Parse(record[2]);
    }

    //Display Den Record
    public void DisplayStats()
    {
        if (GameObject.FindWithTag("LevelManager").GetComponent<LevelManager>().DenStats == null)
            return;

        if (OwnDen == true)
        {
            GameObject.FindWithTag("LevelManager").GetComponent<LevelManager>().DenStats.GetComponentInChildren<Text>().text = DenName + "\n" + "Owned? : " + "YES";
        }

        else if (OwnDen == false)
        {
            GameObject.FindWithTag("LevelManager").GetComponent<LevelManager>().DenStats.GetComponentInChildren<Text>().text = DenName + "\n" + "Owned? : " + "NO";
        }
    }

    /// <summary>
    /// The bool is written through its ToString as True or False, which bool.Parse in setDenValues
    /// accepts. The entry for ID is overwritten or added, so each DenID holds one record.
    /// </summary>
    void DenSave(string ID, string Name, bool Own, float foodAmount)
    {
        //full
        RecordString = Name + "|" + Own + "|" + foodAmount;



        if (UserPrefs.DenRecord.ContainsKey(ID))
        {
            UserPrefs.DenRecord[ID] = RecordString;
        }
        else
        {
            UserPrefs.DenRecord.Add(ID, RecordString);
        }

        SaveRecord();
    }



    void SaveRecord()
    {
        UserPrefs.Save();
    }
}
