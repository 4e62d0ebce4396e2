using UnityEngine;

/// <summary>
/// Game analytics. There is no analytics service in this build, so design events are logged.
/// </summary>
public class GAManager : SingletonForScripts<GAManager>
{
	public void LogDesignEvent(string eventName)
	{
		Debug.Log("Design event: " + eventName);
	}
}
