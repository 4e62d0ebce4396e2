/*
 * Shows the name label only while this renderer is visible to a camera, and meanwhile turns the
 * label's parent toward the main camera each frame.
 */
using UnityEngine;

public class BecameVisible : MonoBehaviour {
	public MeshRenderer nameText;

	private bool lookTowardCamera;
	private Transform cam;
	// Use this for initialization
	void Start () {
		cam = Camera.main.transform;
	}
	
	void OnBecameVisible()
	{
		nameText.enabled = true;
		lookTowardCamera = true;
	}
	
	void OnBecameInvisible()
	{	
		nameText.enabled = false;
		lookTowardCamera = false;
	}

	void Update () 
	{
	
		if (lookTowardCamera) 
		{
			nameText.transform.parent.transform.LookAt (cam.position);		
		}
	}
}
