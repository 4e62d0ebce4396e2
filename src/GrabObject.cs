/*
 * Attaches a carried body to the Player-tagged object and later releases it. JoinObject moves
 * PlayerObject to the player's DragPoint and switches off ObjectAnimator, the body's animator, AI
 * and capsule collider. It makes the body's rigidbody non-kinematic without gravity and activates
 * the pelvis object and grab joint. It then connects both joints to the player's rigidbody, so
 * physics drags the body along. UnJoinObject drops the body just below this object, disconnects
 * both joints and turns ObjectAnimator back on. The player's isSneak flag stays set from Join to
 * UnJoin, so the two calls pair in that order.
 */
using UnityEngine;

public class GrabObject : MonoBehaviour {

	public CharacterJoint GrabJoin;
	public CharacterJoint PelvisisJoint;
	
	
	public GameObject PlayerObject;
	public GameObject PelvisisObject;
	
	public Animator ObjectAnimator;
	
	Vector3 GrabPosition;
	
	public bool isDragAble = false;
	
	public void JoinObject(){
		// Parenting to the player first means DragPoint's local offset lands at DragPoint's own
		// world position, and unparenting afterwards keeps that position.
		PlayerObject.transform.parent = GameObject.FindWithTag("Player").transform;
		PlayerObject.transform.localPosition = GameObject.FindWithTag("Player").transform.FindChild("DragPoint").transform.localPosition;
		PlayerObject.transform.parent = null;
		
		ObjectAnimator.enabled =false;
		
		if(PlayerObject.GetComponent<Charactor>()){
			PlayerObject.GetComponent<Charactor>().enabled = false;
		}
		PlayerObject.GetComponent<Animator>().enabled = false;
		PlayerObject.GetComponent<BehaviorDesigner.Runtime.BehaviorTree>().enabled = false;
		PlayerObject.GetComponent<Rigidbody>().isKinematic = false;
		PlayerObject.GetComponent<Rigidbody>().useGravity = false;
		PlayerObject.GetComponent<CapsuleCollider>().enabled  =false;
		
			PelvisisObject.SetActive(true);
		
		
		GrabJoin.gameObject.SetActive(true);
		
		GrabJoin.connectedBody = GameObject.FindWithTag("Player").GetComponent<Rigidbody>();
		PelvisisJoint.connectedBody = GameObject.FindWithTag("Player").GetComponent<Rigidbody>();
		
		GameObject.FindWithTag("Player").GetComponent<PlayerCollisionSystem>().isSneak = true;
	}
	
	public void UnJoinObject(){
		PlayerObject.transform.localPosition = new Vector3(transform.localPosition.x,transform.localPosition.y - 0.4f,transform.localPosition.z);
		
		// Only objects whose name contains "Cub" get their animator, AI, collider and kinematic
		// state back; other carried bodies stay limp.
		if(gameObject.name.Contains("Cub")){
			
			if(PlayerObject.GetComponent<Charactor>()){
				PlayerObject.GetComponent<Charactor>().enabled = true;
			}
				PlayerObject.GetComponent<Animator>().enabled = true;
				PlayerObject.GetComponent<BehaviorDesigner.Runtime.BehaviorTree>().enabled = true;
				PlayerObject.GetComponent<Rigidbody>().isKinematic = true;
				PlayerObject.GetComponent<Rigidbody>().useGravity = true;
				PlayerObject.GetComponent<CapsuleCollider>().enabled  =true;
				
				PelvisisObject.SetActive(false);
		}
		
		GrabJoin.connectedBody = null;
		PelvisisJoint.connectedBody = null;
		
		PelvisisObject.SetActive(false);
		
		ObjectAnimator.enabled =true;
		
		GameObject.FindWithTag("Player").GetComponent<PlayerCollisionSystem>().isSneak = false;
	}
}
