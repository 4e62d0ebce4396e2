/*
 * Activates enemy AI within range: an enemy entering the trigger gets its navigation agent,
 * behavior tree and animator enabled, and leaving disables all three again.
 */
using UnityEngine;

public class ActiveObjectInRange : MonoBehaviour {

	private void OnTriggerEnter(Collider other)
	{
		// Entry only acts when the enemy's behavior tree is currently disabled.
		if(other.gameObject.tag == "Enemy" && other.gameObject.GetComponent<BehaviorDesigner.Runtime.BehaviorTree>().enabled == false)
		{
			other.gameObject.GetComponent<NavMeshAgent>().enabled = true;
			other.gameObject.GetComponent<BehaviorDesigner.Runtime.BehaviorTree>().enabled = true;
			other.gameObject.GetComponent<Animator>().enabled = true;
		}
	}
	private void OnTriggerExit(Collider other) {
		if(other.gameObject.tag == "Enemy")
		{
			other.gameObject.GetComponent<BehaviorDesigner.Runtime.BehaviorTree>().enabled = false;
			other.gameObject.GetComponent<NavMeshAgent>().enabled = false;
			other.gameObject.GetComponent<Animator>().enabled = false;
		}
	}
}
