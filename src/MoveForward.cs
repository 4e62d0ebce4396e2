using UnityEngine;

public class MoveForward : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		// Moves a fixed 0.5 units per frame, so actual speed depends on frame rate.
		transform.position += transform.forward * 0.5f;
	}
}
