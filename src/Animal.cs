using UnityEngine;

/// <summary>
/// Keeps an animal's live speed, health and damage; Player pushes its Inspector values in here.
/// </summary>
public class Animal : Charactor {
	protected float AnimalSpeed;
	protected float AnimalHealth;
	protected float DamageAmount;

	public void setSpeed(float value)
	{
		AnimalSpeed = value;
	}

	public void setHealth(float value)
	{
		AnimalHealth = value;
	}

	public void setDamageAmount(float value)
	{
		DamageAmount = value;
	}

	public float getHealth()
	{
		return AnimalHealth;
	}
}
