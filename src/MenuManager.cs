using UnityEngine;

/// <summary>
/// Placeholder component; its Start and Update hooks do nothing yet.
/// </summary>
public class MenuManager : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
