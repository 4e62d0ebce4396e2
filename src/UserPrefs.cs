/*
 * Keeps player progress and settings in static fields shared by every scene, and copies them to
 * and from PreviewLabs.PlayerPrefs under fixed string keys. Save flattens the two record tables
 * into the temp and dentemp strings, writes every field and flushes. Load reads each key back,
 * using the field's current value as the fallback, and rebuilds the tables from those strings once
 * a save has set the first-run flag. The smaller save methods write only a few keys and do not
 * flush.
 */
using System.Collections;
using UnityEngine;

public class UserPrefs : MonoBehaviour
{
	/// <summary>
	/// Only Gems is initialised here, to 5; CurrentLevel starts at 0.
	/// </summary>
	public static int CurrentLevel ,Gems = 5;
	public static float CurrentLevelXP;
	/// <summary>
	/// Both tables are written and read under string keys "1", "2" and so on, and only those
	/// numbered keys survive a save.
	/// </summary>
	public static Hashtable PlayerRecord = new Hashtable();
	public static Hashtable DenRecord = new Hashtable();
	public static bool FirstTimeGameRun;
    public static bool IsTutorialFinished;
    public static bool isMenuTutorialFinished;
    public static bool isSound, isMusic, hasRated , eggHatched, isShadow;
    public static bool isBlood = true;
	public static int GameQuality;
	public static bool FreeCamera;
    public static bool hasCub;
    public static bool isGrownCubUp;
    public static string QuestData = string.Empty;
	public static int QuestCompleted=0;
	public static int ElectricAttack = 2,PowerAttack = 2;
    public static int GameVolume = 18;
    public static float littleTrexSize = 0.3f;
    public static int Agility = 4, dexterity = 4, vitality = 4, foodStorage =0,AttackPowerLevel = 1;
    public static bool isIgnoreAds;
    public static bool isUpsightConfigured = false;
    public static bool isAmazonBuild;
    public static int UpgradePoint;
	/// <summary>
	/// Text buffers shared by the two conversion methods, Save and Load; conversion appends to
	/// them, so they have to be cleared before a save.
	/// </summary>
	private static string temp = string.Empty;
	private static string dentemp = string.Empty;

	
	public static void Save()
	{
		// Cleared here because ConvertToString appends, so without this each save would repeat the
		// records of earlier saves.
		temp = string.Empty;
		dentemp = string.Empty;
		ConvertToString();
		
		PreviewLabs.PlayerPrefs.SetInt("CurrentLevel",CurrentLevel);
		PreviewLabs.PlayerPrefs.SetFloat("CurrentLevelXP",CurrentLevelXP);
		PreviewLabs.PlayerPrefs.SetInt("Gems",Gems);
		PreviewLabs.PlayerPrefs.SetString("QuestData",QuestData);
		PreviewLabs.PlayerPrefs.SetInt("QuestCompleted",QuestCompleted);
		PreviewLabs.PlayerPrefs.SetString("PlayerRecord",temp);
		PreviewLabs.PlayerPrefs.SetString("DenRecord",dentemp);
		PreviewLabs.PlayerPrefs.SetBool("IsTutorialFinished",IsTutorialFinished);
        PreviewLabs.PlayerPrefs.SetBool("isMenuTutorialFinished", isMenuTutorialFinished);
        PreviewLabs.PlayerPrefs.SetBool("isSound",isSound);
        PreviewLabs.PlayerPrefs.SetBool("isMusic",isMusic);
        PreviewLabs.PlayerPrefs.SetBool("eggHatched",eggHatched);
		PreviewLabs.PlayerPrefs.SetInt("foodStorage",foodStorage);
        PreviewLabs.PlayerPrefs.SetFloat("littleTrexSize",littleTrexSize);
        PreviewLabs.PlayerPrefs.SetBool("isShadow",isShadow);
        PreviewLabs.PlayerPrefs.SetBool("isBlood",isBlood);
        PreviewLabs.PlayerPrefs.SetBool("hasRated",hasRated);
		PreviewLabs.PlayerPrefs.SetInt("GameQuality",GameQuality);	
		PreviewLabs.PlayerPrefs.SetBool("FreeCamera",FreeCamera);
        PreviewLabs.PlayerPrefs.SetBool("hasCub", hasCub);
        PreviewLabs.PlayerPrefs.SetBool("isGrownCubUp", isGrownCubUp);
        PreviewLabs.PlayerPrefs.SetInt("GameVolume", GameVolume);
        PreviewLabs.PlayerPrefs.SetBool("isIgnoreAds", isIgnoreAds);
        PreviewLabs.PlayerPrefs.SetBool("isUpsightConfigured", isUpsightConfigured);
        PreviewLabs.PlayerPrefs.SetBool("isAmazonBuild", isAmazonBuild);
        PreviewLabs.PlayerPrefs.SetInt("UpgradePoint", UpgradePoint);
        PreviewLabs.PlayerPrefs.SetInt("Agility", Agility);
        PreviewLabs.PlayerPrefs.SetInt("dexterity", dexterity);
        PreviewLabs.PlayerPrefs.SetInt("vitality", vitality);
        PreviewLabs.PlayerPrefs.SetInt("ElectricAttack",ElectricAttack);
		PreviewLabs.PlayerPrefs.SetInt("PowerAttack",PowerAttack);
		
		// The key is spelled FirsTimeGameRun here and in Load, and the two must match or the
		// record tables are never rebuilt on load.
		if(!PreviewLabs.PlayerPrefs.GetBool("FirsTimeGameRun"))
			PreviewLabs.PlayerPrefs.SetBool("FirsTimeGameRun",true);	

		PreviewLabs.PlayerPrefs.Flush();
	}
	

	/// <summary>
	/// Writes only the two attack counts and, unlike Save, does not call Flush.
	/// </summary>
	public static void SavePowerButtonsStats()
	{
		PreviewLabs.PlayerPrefs.SetInt("ElectricAttack",ElectricAttack);
		PreviewLabs.PlayerPrefs.SetInt("PowerAttack",PowerAttack);
	}
	
	public static void SaveQuest()
	{
		PreviewLabs.PlayerPrefs.SetString("QuestData",QuestData);
	}
	
	public static void saveXp()
	{
		PreviewLabs.PlayerPrefs.SetInt("CurrentLevel",CurrentLevel);
		PreviewLabs.PlayerPrefs.SetFloat("CurrentLevelXP",CurrentLevelXP);
	}

	public static void Load()
	{
        
		// Each read passes the field's current value as the default, so a missing key leaves the
		// initializer value in place, such as Gems 5 or isBlood true.
		CurrentLevel = PreviewLabs.PlayerPrefs.GetInt("CurrentLevel",CurrentLevel);
		CurrentLevelXP = PreviewLabs.PlayerPrefs.GetFloat("CurrentLevelXP",CurrentLevelXP);
		Gems = PreviewLabs.PlayerPrefs.GetInt("Gems",Gems);
		temp = PreviewLabs.PlayerPrefs.GetString("PlayerRecord",temp);
		dentemp = PreviewLabs.PlayerPrefs.GetString("DenRecord",dentemp);
		ElectricAttack = PreviewLabs.PlayerPrefs.GetInt("ElectricAttack",ElectricAttack);
		PowerAttack = PreviewLabs.PlayerPrefs.GetInt("PowerAttack",PowerAttack);
		QuestData = PreviewLabs.PlayerPrefs.GetString("QuestData",QuestData);
        IsTutorialFinished = PreviewLabs.PlayerPrefs.GetBool("IsTutorialFinished", IsTutorialFinished);
        isMenuTutorialFinished = PreviewLabs.PlayerPrefs.GetBool("isMenuTutorialFinished", isMenuTutorialFinished);
        hasCub = PreviewLabs.PlayerPrefs.GetBool("hasCub", hasCub);
        isGrownCubUp = PreviewLabs.PlayerPrefs.GetBool("isGrownCubUp", isGrownCubUp);
        isSound =PreviewLabs.PlayerPrefs.GetBool("isSound",isSound);
        isMusic = PreviewLabs.PlayerPrefs.GetBool("isMusic",isMusic);
        eggHatched = PreviewLabs.PlayerPrefs.GetBool("eggHatched",eggHatched);
		foodStorage = PreviewLabs.PlayerPrefs.GetInt("foodStorage",foodStorage);
        littleTrexSize = PreviewLabs.PlayerPrefs.GetFloat("littleTrexSize",littleTrexSize);
        isShadow = PreviewLabs.PlayerPrefs.GetBool("isShadow",isShadow);
        isBlood = PreviewLabs.PlayerPrefs.GetBool("isBlood",isBlood);
		GameQuality = PreviewLabs.PlayerPrefs.GetInt("GameQuality",GameQuality);
		QuestCompleted = PreviewLabs.PlayerPrefs.GetInt("QuestCompleted",QuestCompleted);
		FreeCamera = PreviewLabs.PlayerPrefs.GetBool("FreeCamera",FreeCamera);
		GameVolume = PreviewLabs.PlayerPrefs.GetInt("GameVolume",GameVolume);
		// No default is passed here, so before any Save has run this reads false and the record
		// tables are left as they are.
		FirstTimeGameRun = PreviewLabs.PlayerPrefs.GetBool("FirsTimeGameRun");
		hasRated =PreviewLabs.PlayerPrefs.GetBool("hasRated",hasRated);
        isIgnoreAds = PreviewLabs.PlayerPrefs.GetBool("isIgnoreAds", isIgnoreAds);
        isUpsightConfigured = PreviewLabs.PlayerPrefs.GetBool("isUpsightConfigured", isUpsightConfigured);
        isAmazonBuild = PreviewLabs.PlayerPrefs.GetBool("isAmazonBuild", isAmazonBuild);
        UpgradePoint = PreviewLabs.PlayerPrefs.GetInt("UpgradePoint", UpgradePoint);
        Agility = PreviewLabs.PlayerPrefs.GetInt("Agility", Agility);
        dexterity = PreviewLabs.PlayerPrefs.GetInt("dexterity", dexterity);
        vitality = PreviewLabs.PlayerPrefs.GetInt("vitality", vitality);

		if(FirstTimeGameRun)
			ConvertBackToHashTabel();
	}

	/// <summary>
	/// Looks up only the keys "1" to "Count", so a table holding keys 1, 2 and 5 writes just 1 and
	/// 2. For example, PlayerRecord {"1":"A","2":"B"} appends "1+A_2+B_" to temp, and values are
	/// turned into text by concatenation.
	/// </summary>
	static void ConvertToString() // use only in saving game
	{
		for(int i = 0; i < PlayerRecord.Count; i++)
		{
			if(PlayerRecord[string.Empty + (i + 1)] != null)
			{
				temp += (i + 1) + "+" + PlayerRecord[string.Empty + (i + 1)] ;
				temp += "_";
			}
		}
		
		for(int i = 0; i < DenRecord.Count; i++)
		{
			if(DenRecord[string.Empty + (i + 1)] != null)
			{
				dentemp += (i + 1) + "+" + DenRecord[string.Empty + (i + 1)] ;
				dentemp += "_";
			}
		}
	}
	
	
	/// <summary>
	/// Reverses ConvertToString: "1+A_2+B_" splits on '_' into "1+A", "2+B" and an empty tail,
	/// which is skipped, and each piece splits on '+' into a key and a value. Keys already in a
	/// table keep their value, and every loaded value comes back as a string.
	/// </summary>
	static void ConvertBackToHashTabel() // use only in loading
	{
		
		string[] Tokens = temp.Split('_');
		foreach(string s in Tokens)
		{
			if(s!=string.Empty)
			{
				string[] values = s.Split('+');
				// Steps by two so that values[i] is a key and values[i+1] is its value.
				for(int i=0; i< values.Length; i+=2)
				{
					if(!PlayerRecord.ContainsKey(values[i]))
						PlayerRecord.Add(values[i],values[i+1]);
				}
			}
		}
				

		string[] dentokens = dentemp.Split('_');
		foreach(string d in dentokens)
		{
			if(d != string.Empty)
			{
				string[] dvalues = d.Split('+');
				for (int i = 0; i < dvalues.Length; i+=2)
				{
					if(!DenRecord.ContainsKey(dvalues[i]))
						DenRecord.Add(dvalues[i],dvalues[i+1]);
				
				}
			}
		}
	}
	

}
