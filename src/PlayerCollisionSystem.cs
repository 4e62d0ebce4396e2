/*
 * Turns this character's trigger contacts into gameplay state and UI. Entering, staying in and
 * leaving tagged volumes set flags and targets such as canEat, TargetObject and ClanObject. They
 * also show or hide named buttons through UIReferenceManager and award XP, quests, sounds and
 * pickups. Egg checks, and on exit the ribcage check, run first; after them, characters whose
 * Controller is inactive skip the rest apart from some water handling. Enter and exit mirror each
 * other per tag, OnTriggerStay repeats some enter logic every physics step, and a delayed Invoke
 * ends the invincible shield.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerCollisionSystem : MonoBehaviour {
	public bool inDenArea = false;
	public bool isSwim = false;
	public bool canEat = false;
	public bool canDrink = false;
	public bool isSprint = false;
	public bool isSneak = false;
	public bool ishitRagdoll = false;
	public bool canAttack = false;
	
	public GameObject TargetObject;
	public GameObject DenObject ;
	public GameObject MateObject;
	public GameObject TargetEatObject;
	public GameObject ClanObject;
	
	private Animator playerAnimator;
	
	private Controller _controller;


	public GameObject RaddollBones;

	public MeshRenderer invincibleShield;
	public GameObject waterEffect;
	
	void Awake()
	{
		_controller = GetComponent<Controller>();
		playerAnimator = GetComponent<Animator>();
		isSwim = false;
		isSneak = false;
	}

	void Start()
	{
		// For an active character, every context button starts hidden and appears only when a
		// matching trigger shows it.
		if(_controller.isActive)
		{
			SingletonForScripts<UIReferenceManager>.Instance.HideButton("FoodStore");
			SingletonForScripts<UIReferenceManager>.Instance.HideButton("Eat");
			SingletonForScripts<UIReferenceManager>.Instance.HideButton("Drink");
			SingletonForScripts<UIReferenceManager>.Instance.HideButton("Mate");
			SingletonForScripts<UIReferenceManager>.Instance.HideButton("Pee");
			SingletonForScripts<UIReferenceManager>.Instance.HideButton("Sleep");
		}
	}

	void OnTriggerEnter(Collider other)
	{
		if(other.CompareTag("Egg") && transform.CompareTag("Player"))
		{
			// Levels are compared one-based: CurrentLevel 1 gives 2, which only raises the hatch
			// alert, while CurrentLevel 2 gives 3, which can start hatching.
			if(UserPrefs.CurrentLevel+1 < 3)
			{
				SingletonForScripts<EggInformationManager>.Instance.SwitchState(EggInformationManager.EggHatchStates.HatchAlert);
			}

			if(UserPrefs.CurrentLevel+1 >= 3 && !UserPrefs.eggHatched)
			{
				// Only the egg's trigger collider starts hatching; touching a non-trigger collider
				// on it does nothing here.
				if(other.isTrigger)
				{
					SingletonForScripts<EggInformationManager>.Instance.SwitchState(EggInformationManager.EggHatchStates.HatchingStarted);
					
					SingletonForScripts<GAManager>.Instance.LogDesignEvent("Gameplay:HatchingStarted");
					
					SingletonForScripts<EggInformationManager>.Instance.HatchEggNow();
				}
			}

			// This check comes after the hatch call, so Feed appears on this same entry if
			// eggHatched is true by then.
			if(UserPrefs.eggHatched)
			{
				SingletonForScripts<UIReferenceManager>.Instance.ShowButton("Feed");
			}
		}

		if(!_controller.isActive)
		{
			if(other.gameObject.tag == "Water")
			{
				// Lowers the agent's base offset so the body sits in the water; the exit handler
				// restores it to 0.03.
				gameObject.GetComponent<NavMeshAgent>().baseOffset = -0.7f;
			}
			return;
		}

		// The DenObject recorded here is what the Mate check further down relies on.
		if(other.gameObject.tag == "DenArea")
		{
			inDenArea = true;
			DenObject = other.gameObject;
			SingletonForScripts<UIReferenceManager>.Instance.ShowButton("DenStats");
			other.GetComponent<DenScript>().DisplayStats();
		}

		// Pee is offered on a den this character doesn't own and Sleep on one it owns; both are
		// hidden again on exit.
		if(other.gameObject.tag == "DenArea" && !other.gameObject.GetComponent<DenScript>().OwnDen)
		{
			SingletonForScripts<UIReferenceManager>.Instance.ShowButton("Pee");
		}

		if(other.gameObject.tag == "DenArea" && other.gameObject.GetComponent<DenScript>().OwnDen)
		{
			SingletonForScripts<UIReferenceManager>.Instance.ShowButton("Sleep");
		}

		// Only the latest Enemy entered is kept; leaving any Enemy clears the target even if
		// another is still overlapping.
		if(other.gameObject.tag == "Enemy")
		{
			canAttack = true;
			TargetObject = other.gameObject;
		}

		if(other.gameObject.tag == "Dead")
		{
			SingletonForScripts<UIReferenceManager>.Instance.ShowButton("Eat");
			SingletonForScripts<UIReferenceManager>.Instance.ShowButton("FoodStore");
			
			canEat = true;
			TargetEatObject = other.gameObject;
		}

		// Awards 25 XP on every entry because the ribcage is not deactivated; e.g. walking in and
		// out twice gives 50.
		if(other.CompareTag("Ribcage"))
		{
			SingletonForScripts<UIReferenceManager>.Instance.ShowButton("Eat");
			SingletonForScripts<UIReferenceManager>.Instance.ShowButton("FoodStore");
			
			GameObject.FindWithTag("LevelManager").GetComponent<LevelManager>().IncreaseInXp(25f);

			canEat = true;
			TargetEatObject = other.gameObject;
		}

		if(other.CompareTag("Skull")) 
		{

			// Deactivating the skull after awarding 100 XP means it can be collected once.
			GameObject.FindWithTag("LevelManager").GetComponent<LevelManager>().IncreaseInXp(100f);
			
			other.gameObject.SetActive(false);
			
			SingletonForScripts<QuestManager>.Instance.TaskQuestCheck("SkullCollect");
			SingletonForScripts<SoundManager>.Instance.playGameEffectSound("PowerUp");
		}

		if(other.CompareTag("InvincibleShield"))
		{
			other.gameObject.SetActive(false);
			GameObject.FindWithTag("LevelManager").GetComponent<LevelManager>().IncreaseInXp(25f);
			
			_controller.isInvincibleShield = true;
			// Only alpha changes: 0.23 shows the shield, and DisableInvincibleShield sets it back
			// to 0.
			invincibleShield.material.color = new Color(invincibleShield.material.color.r,invincibleShield.material.color.g,invincibleShield.material.color.b,0.23f);
			// The shield lasts 20 seconds from the last pickup.
			CancelInvoke("DisableInvincibleShield");
			Invoke("DisableInvincibleShield",20f);
			
			SingletonForScripts<QuestManager>.Instance.TaskQuestCheck("InvincibleShield");
			SingletonForScripts<SoundManager>.Instance.playGameEffectSound("PowerUp");
			PickUpNotification("Invincible Shield Activated");
		}

		// The partner count is the number of active PlayerPartner objects at this moment; e.g.
		// with a limit of 3 and three partners, no JoinClan button appears.
		if(other.gameObject.tag == "JoinClan" && getPartnerCount() < Constants.MaxPartnerCount)
		{
			SingletonForScripts<UIReferenceManager>.Instance.ShowButton("JoinClan");	
			ClanObject = other.gameObject;
		}

		if(other.gameObject.tag == "PlayerPartnerUnJoined" && getPartnerCount() < Constants.MaxPartnerCount)
		{
			SingletonForScripts<UIReferenceManager>.Instance.ShowButton("JoinClan");	
			ClanObject = other.gameObject;
		}

		if(other.gameObject.tag == "Water")
		{
			SingletonForScripts<SoundManager>.Instance.playAnimalSound("Water");

			isSwim = true;
			SingletonForScripts<UIReferenceManager>.Instance.ShowButton("Drink");

			waterEffect.SetActive(true);

			canDrink = true;
		}

		// Needs an earlier DenArea entry into a den this character owns, a live female partner,
		// and CurrentLevel of at least 1. inDenArea is tested first, so DenObject is not read
		// while it is null.
		if(inDenArea && DenObject.GetComponent<DenScript>().OwnDen && other.gameObject.tag == "PlayerPartner" && !other.GetComponent<Controller>().IsDeath && other.GetComponent<Controller>().isFemale && UserPrefs.CurrentLevel >= 1)
		{
			SingletonForScripts<UIReferenceManager>.Instance.ShowButton("Mate");
			MateObject = other.gameObject;
		}

		// Sneak is not offered while sprinting; OnTriggerStay keeps checking, so the button
		// appears once sprinting stops inside the area.
		if(other.gameObject.tag == "SneakArea" && !isSprint)
		{
			SingletonForScripts<UIReferenceManager>.Instance.ShowButton("Sneak");
		}

		if(other.gameObject.tag == "Graveyard")
		{
			SingletonForScripts<EffectReferance>.Instance.ShowEffect("DustStorm");
		}

		if(other.gameObject.tag == "ElectricAttack")
		{
			// The pickup count is saved at once and the pickup is destroyed, so each collectible
			// adds exactly one use.
			UserPrefs.ElectricAttack++;
			UserPrefs.Save();
			Destroy(other.gameObject);
			SingletonForScripts<QuestManager>.Instance.TaskQuestCheck("FindElectricAtack");

			SingletonForScripts<SoundManager>.Instance.playGameEffectSound("PowerUp");
			SingletonForScripts<GameManager>.Instance.SpecialAttackButtons();
			
			PickUpNotification("Electric Attack Picked");
		}

		if(other.gameObject.tag == "PowerAttack")
		{
			UserPrefs.PowerAttack++;
			UserPrefs.Save();
			Destroy(other.gameObject);
			SingletonForScripts<QuestManager>.Instance.TaskQuestCheck("FindPowerAtack");
			SingletonForScripts<SoundManager>.Instance.playGameEffectSound("PowerUp");
			SingletonForScripts<GameManager>.Instance.SpecialAttackButtons();
			
			PickUpNotification("Power Attack Picked");
		}

	}


	void OnTriggerExit(Collider other)
	{
		if(other.CompareTag("Ribcage"))
		{
			SingletonForScripts<UIReferenceManager>.Instance.HideButton("Eat");
			SingletonForScripts<UIReferenceManager>.Instance.HideButton("FoodStore");

			canEat = false;
			TargetEatObject = null;
		}

		if(other.CompareTag("Egg") && transform.CompareTag("Player"))
		{
			SingletonForScripts<EggInformationManager>.Instance.CanvasGroupProperties(0,false);

			if(UserPrefs.eggHatched)
			{
				SingletonForScripts<UIReferenceManager>.Instance.HideButton("Feed");
			}
		}

		// Inactive characters only restore their water offset and effect here; 0.03 undoes the
		// -0.7 set on entry.
		if(!_controller.isActive)
		{
			if(other.gameObject.tag == "Water")
			{
				waterEffect.SetActive(false);

				gameObject.GetComponent<NavMeshAgent>().baseOffset = 0.03f;
			}
			return;
		}

		// The jump attack fires on leaving a JumpPosition volume, not on entering it.
		if(other.gameObject.tag == "JumpPosition")
		{
			_controller.PlayAnimation("JumpAttack");
		}

		if(other.gameObject.tag == "DenArea")
		{
			inDenArea = false;
			DenObject = null;
			SingletonForScripts<UIReferenceManager>.Instance.HideButton("Pee");
			SingletonForScripts<UIReferenceManager>.Instance.HideButton("Sleep");
			SingletonForScripts<UIReferenceManager>.Instance.HideButton("DenStats");
		}

		if(other.gameObject.tag == "Enemy")
		{
			canAttack = false;
			TargetObject = null;
		}

		if(other.gameObject.tag == "Dead")
		{
			SingletonForScripts<UIReferenceManager>.Instance.HideButton("Eat");
			SingletonForScripts<UIReferenceManager>.Instance.HideButton("FoodStore");
			
			canEat = false;
			TargetEatObject = null;
		}

		// Both clan tags clear the shared ClanObject, which lets OnTriggerStay claim the next
		// JoinClan volume still overlapping.
		if(other.gameObject.tag == "JoinClan" )
		{
			SingletonForScripts<UIReferenceManager>.Instance.HideButton("JoinClan");	
			ClanObject = null;
		}

		if(other.gameObject.tag == "PlayerPartnerUnJoined" )
		{
			SingletonForScripts<UIReferenceManager>.Instance.HideButton("JoinClan");	
			ClanObject = null;
		}

		if(other.gameObject.tag == "Water")
		{
			isSwim = false;
			SingletonForScripts<UIReferenceManager>.Instance.HideButton("Drink");
			SingletonForScripts<UIReferenceManager>.Instance.ShowButton("Sprint");
			waterEffect.SetActive(false);
			canDrink = false;
		}

		if(other.gameObject.tag == "SneakArea")
		{
			// GrabObject.JoinObject also sets isSneak; leaving a SneakArea clears it in either
			// case.
			SingletonForScripts<UIReferenceManager>.Instance.HideButton("Sneak");
			isSneak = false;
		}

		// This mirrors the entry Mate condition only in the female check; MateObject is cleared
		// for any female partner that leaves.
		if(other.gameObject.tag == "PlayerPartner" && other.GetComponent<Controller>().isFemale)
		{
			SingletonForScripts<UIReferenceManager>.Instance.HideButton("Mate");
			MateObject = null;
		}

		if(other.gameObject.tag == "Graveyard")
		{
			SingletonForScripts<EffectReferance>.Instance.HideEffect("DustStorm");

			SingletonForScripts<QuestManager>.Instance.TaskQuestCheck("ElephantGraveyard");
		}

	}

	/// <summary>
	/// Runs every physics step while overlapping, so these blocks keep re-showing buttons and
	/// refreshing targets. For example, JoinClan appears once the partner count drops below the
	/// limit.
	/// </summary>
	void OnTriggerStay(Collider other)
	{
		if(!_controller.isActive)
		{
			return;
		}

		if(other.gameObject.tag == "DenArea" && !other.gameObject.GetComponent<DenScript>().OwnDen)
		{
			SingletonForScripts<UIReferenceManager>.Instance.ShowButton("Pee");
		}

		// The ClanObject == null test keeps the first claimed volume until an exit clears it.
		if(other.gameObject.tag == "JoinClan" && getPartnerCount() < Constants.MaxPartnerCount && ClanObject == null)
		{
			SingletonForScripts<UIReferenceManager>.Instance.ShowButton("JoinClan");	
			ClanObject = other.gameObject;
		}

		if(other.gameObject.tag == "Dead")
		{
			SingletonForScripts<UIReferenceManager>.Instance.ShowButton("Eat");
			SingletonForScripts<UIReferenceManager>.Instance.ShowButton("FoodStore");
			
			canEat = true;
			TargetEatObject = other.gameObject;
		}

		if(other.gameObject.tag == "Water")
		{
			canDrink = true;

			// The first child of waterEffect shows only while the Walk parameter is at least 0.1;
			// e.g. a value of 0.05 hides it.
			if(playerAnimator.GetFloat("Walk")<0.1)
			{
				waterEffect.transform.GetChild(0).gameObject.SetActive(false);
			}
			else
			{
				waterEffect.transform.GetChild(0).gameObject.SetActive(true);
			}

		}

		if(other.gameObject.tag == "SneakArea" && !isSprint)
		{
			SingletonForScripts<UIReferenceManager>.Instance.ShowButton("Sneak");
		}

	}
	
	public void RagdollEffect()
	{
	}

	/// <summary>
	/// Moves this object 5 units back along world z; e.g. z 12 becomes 7.
	/// </summary>
	private void changeCam()
	{
		transform.position = new Vector3(transform.position.x,
		                                 transform.position.y,
		                                 transform.position.z-5);
	}
	
	private void ResetEffect()
	{
		gameObject.GetComponent<Animator>().enabled = true;
		RaddollBones.SetActive(false);
		ishitRagdoll = false;
	}

	private int getPartnerCount()
	{
		return GameObject.FindGameObjectsWithTag("PlayerPartner").Length;
	}

	/// <summary>
	/// Reached through Invoke 20 seconds after the last shield pickup; alpha 0 hides the shield and
	/// the Controller flag is cleared.
	/// </summary>
	private void DisableInvincibleShield()
	{
		invincibleShield.material.color = new Color(invincibleShield.material.color.r,
		                                            invincibleShield.material.color.g,
		                                            invincibleShield.material.color.b,
		                                            0f);
		_controller.isInvincibleShield = false;
	}

	private void PickUpNotification(string text)
	{
		// Spawns the GetPoints prefab with the text at a random x from -150 to 149, because
		// integer Range excludes its maximum, and destroys it after one second.
		GameObject InfoObj = Instantiate(Resources.Load("UIPrefabs/GetPoints"), Vector3.zero, Quaternion.identity) as GameObject;
		InfoObj.GetComponentInChildren<Text>().rectTransform.localPosition = new Vector3(Random.Range(-150,150), 0, 0);
		InfoObj.GetComponentInChildren<Text>().text = string.Empty;
		InfoObj.GetComponentInChildren<Text>().text = text;
		Destroy(InfoObj,1);
	}

}
