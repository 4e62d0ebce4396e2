using UnityEngine;

public class DestroyObject : MonoBehaviour {

	public int destroyTime;

	// Use this for initialization
	void Start () {
		// destroyTime is in seconds, and 0 removes the object at the end of the frame.
		Destroy(this.gameObject, destroyTime);
	}
	
	// Update is called once per frame
	void Update () 
	{

	}
}
