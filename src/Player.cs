/*
 * On start, passes the inspector's speed, health and damage to the Animal base setters and caches
 * the Animator.
 */
using UnityEngine;

public class Player : Animal {
	public int speed;
	public int damge;
	public int Health;
	
	public bool IsDeath;
	public bool isActive;
	public bool isAIActive;
	

	void Start () {
		
		setSpeed(speed);
		setHealth(Health);
		setDamageAmount(damge);
		CharactorAnimator = GetComponent<Animator>();
		
	}
}
