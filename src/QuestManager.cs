using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Three lists of open quests built from Constants.Quests. Each check counts the first matching
/// quest down; a finished quest pays its prize and leaves its list. UserPrefs.QuestData keeps what
/// is left of every quest as "Name=Number," entries.
/// </summary>
public class QuestManager : SingletonForScripts<QuestManager>
{
	[System.Serializable]
	public class Quest
	{
		public string Name;
		public string Detail;
		public int Prize;
		public int Number;

		// The quest panel reads the count of kill and eat quests under these names.
		public int killNumberOfObject { get { return Number; } }
		public int EatNumber { get { return Number; } }
	}

	public List<Quest> TaskObj = new List<Quest>();
	public List<Quest> KillObjects = new List<Quest>();
	public List<Quest> EatObj = new List<Quest>();

	public void setQuest()
	{
		TaskObj.Clear();
		KillObjects.Clear();
		EatObj.Clear();
		foreach (string[] quest in Constants.Quests)
		{
			int number = int.Parse(quest[4]);
			foreach (string saved in UserPrefs.QuestData.Split(','))
			{
				if (saved.StartsWith(quest[1] + "="))
					number = int.Parse(saved.Substring(quest[1].Length + 1));
			}
			if (number <= 0)
				continue;

			Quest open = new Quest { Name = quest[1], Detail = quest[2], Prize = int.Parse(quest[3]), Number = number };
			if (quest[0] == "Kill")
				KillObjects.Add(open);
			else if (quest[0] == "Eat")
				EatObj.Add(open);
			else
				TaskObj.Add(open);
		}
	}

	public void TaskQuestCheck(string taskName)
	{
		Check(TaskObj, taskName);
	}

	public void KillQuestCheck(string killedName)
	{
		Check(KillObjects, killedName);
	}

	public void EatQuestCheck(string eatenName)
	{
		Check(EatObj, eatenName);
	}

	// Names are matched by containment, so "Ribcage (1)" counts for "Ribcage".
	void Check(List<Quest> quests, string objectName)
	{
		Quest quest = quests.Find(q => objectName.Contains(q.Name));
		if (quest == null)
			return;

		quest.Number--;
		if (quest.Number <= 0)
		{
			quests.Remove(quest);
			UserPrefs.QuestCompleted++;
			GameObject.FindWithTag("LevelManager").GetComponent<LevelManager>().IncreaseInXp(quest.Prize);
		}

		UserPrefs.QuestData = string.Empty;
		foreach (string[] known in Constants.Quests)
		{
			Quest left = TaskObj.Find(q => q.Name == known[1]) ?? KillObjects.Find(q => q.Name == known[1]) ?? EatObj.Find(q => q.Name == known[1]);
			UserPrefs.QuestData += known[1] + "=" + (left == null ? 0 : left.Number) + ",";
		}
		// A finished quest saves everything, QuestCompleted with it.
		if (quest.Number <= 0)
			UserPrefs.Save();
		else
			UserPrefs.SaveQuest();
	}
}
