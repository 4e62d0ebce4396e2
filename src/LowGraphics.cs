using UnityEngine;

public class LowGraphics : MonoBehaviour {
    private int memoryLimit = 1500;
	// Use this for initialization
	void Awake () {
        // Disables this object on devices that report less than 1500 MB of system memory.
        if (SystemInfo.systemMemorySize < memoryLimit)
        {
            gameObject.SetActive(false);
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
