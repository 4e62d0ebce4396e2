/*
 * Keeps one character's stat row for the object in StatsOf. Setters push in current and maximum
 * speed, health, hunger and thirst. Each LateUpdate either regenerates health in small timed steps
 * or, while the Controller reports death, runs a visible countdown. For the Player-tagged
 * character outside pride mode, the values go every frame to the PlayerSelectionSystem under this
 * row's grandparent. The row also selects, renames, tints, saves and removes its character.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerHealthSystem : MonoBehaviour {

	[System.Serializable]
	public class InternalHealthSystem
	{
		public Image Speed;
		public Image Health;
		public Image Hunger;
		public Image Thirst;
	}
	
	public float CurrentSpeed;
	public float MaxSpeed;
	public float CurrentHealth;
	public float MaxHealth;
	public float CurrentHunger;
	public float MaxHunger;
	public float CurrentThirst;
	public float MaxThirst;
	public Text DeathTimerText;
	public Text LionName;
	public string Lion_Name = string.Empty;
	
	private Image Face;
	private Color FaceColor;
	public GameObject DeleteButton;
	public InternalHealthSystem TopStats;	
	public InternalHealthSystem PlayerOwnStats;

	public GameObject StatsOf;	
	public bool pride;

	void Start()
	{
		// In pride mode StatsOf is replaced by the Player-tagged object before Start reads its
		// name.
		if(pride)
		{
			StatsOf = GameObject.FindWithTag("Player");
		}

		LionName.text = StatsOf.name;
		SetSystem();
		Start_Helath();
	}

	void Active_DeactiveDeleteButton()
	{
		if(transform.GetSiblingIndex() == 0)
		{
			DeleteButton.gameObject.SetActive(false);
		}
		else
		{
			DeleteButton.gameObject.SetActive(true);
		}
	}

	void LateUpdate () 
	{
		Active_DeactiveDeleteButton();

		// Health regeneration and the death countdown are exclusive: while alive, the countdown
		// text is cleared and its time reset to 0. SetSystem runs last so the top bars show this
		// frame's health.
		if(StatsOf.GetComponent<Controller>().IsDeath)
		{
			Start_DeathTimer();
			Update_DeathTimer();
		}
		else
		{
			DeathTimerText.text = string.Empty;
			currentDeathTimerTime = 0;
				Update_IncreaseHelath();
		}
		SetSystem();
	}


	void SetSystem()
	{
		if(StatsOf.tag == "Player" && !pride)
		{
			transform.parent.parent.GetComponentInChildren<PlayerSelectionSystem>().SetTopStats(CurrentSpeed,MaxSpeed
			                                                                                    ,CurrentHealth,MaxHealth
			                                                                                    ,CurrentHunger,MaxHunger
			                                                                                    ,CurrentThirst,MaxThirst);
		}
		
		// Forces the player's top health bar empty below 1 so a fractional remainder doesn't show a
		// sliver.
		if(CurrentHealth < 1 && StatsOf.tag == "Player" && !pride)
		{
			transform.parent.parent.GetComponentInChildren<PlayerSelectionSystem>().Health.fillAmount = 0;
		}
	}
	
	public void setSpeed(float _CurrentValue,float _MaxValue)
	{
		CurrentSpeed = _CurrentValue;
		MaxSpeed = _MaxValue;
	}
	public void setHealth(float _CurrentValue,float _MaxValue)
	{
		CurrentHealth = _CurrentValue;
		MaxHealth = _MaxValue;
	}
	public void setHunger(float _CurrentValue,float _MaxValue)
	{
		CurrentHunger = _CurrentValue;
		MaxHunger = _MaxValue;
	}
	public void setThirst(float _CurrentValue,float _MaxValue)
	{
		CurrentThirst = _CurrentValue;
		MaxThirst = _MaxValue;
	}

	
	
	private float HealthStartTime;
	private float Healthdelay;
	private float HealthcurrentTime;
	private float HealthIncreaseby = 0.01f;

	public void Start_Helath()
	{
		// Seconds between regeneration steps: the per-level entry divided by 100 in float, e.g. an
		// entry of 50 gives 0.5 s.
		Healthdelay = (float)Constants.IncresePlayerHealthBy[UserPrefs.CurrentLevel]/100;
		HealthStartTime = Time.time;
	}
	
	public void Update_IncreaseHelath()
	{		
		HealthcurrentTime = Time.time - HealthStartTime;

		IncreseInHealth(HealthTimeRecord());

	}
	
	/// <summary>
	/// Returns HealthIncreaseby once the delay has passed and restarts the clock, else 0; e.g. with
	/// a 0.5 s delay, health grows by about 0.02 per second.
	/// </summary>
	public float HealthTimeRecord()
	{
		if(HealthcurrentTime > Healthdelay)
		{
			HealthcurrentTime = 0;
			HealthStartTime = Time.time;

			return HealthIncreaseby;
		}
		return 0f;
	}
	
	
	public void IncreseInHealth(float Value)
	{
		// A character at 0 health or below never regenerates; gains are clamped at MaxHealth.
		if(CurrentHealth>0)
		{
			CurrentHealth+=Value;
			
			if(CurrentHealth >= MaxHealth)
			{
				CurrentHealth = MaxHealth;
			}
		}
	}


	
	/// <summary>
	/// // Death startup
	/// </summary>
	
	private float deathTimmerStart;
	private bool deathTimerStarted = false;
	private float currentDeathTimerTime;

	public void Start_DeathTimer()
	{
		// The start time is taken only once per death so the countdown isn't reset every frame,
		// nor started again once it has run out.
		if(!deathTimerStarted && currentDeathTimerTime < 14)
		{
			deathTimmerStart = Time.time;
			deathTimerStarted = true;
		}
	}
	
	public void Update_DeathTimer()
	{
		// Shows 15 minus the whole seconds elapsed, e.g. 3.7 s shows 12. The text blanks from 13 s
		// and the timer stops at 14 s. After that, Start_DeathTimer won't restart it until
		// LateUpdate resets the time on revival.
		if(deathTimerStarted)
		{
			currentDeathTimerTime = Time.time - deathTimmerStart;
			
			DeathTimerText.text = (15-(int)currentDeathTimerTime).ToString();
			
			if((15-(int)currentDeathTimerTime) <= 2)
			{
				DeathTimerText.text = string.Empty;
			}
			
			if(currentDeathTimerTime >= 14)
			{
				deathTimerStarted = false;
			}
		}
	}
	
	public void OnButtonPress()
	{
		// Dead characters can't be selected. The current Player-tagged character is demoted before
		// StatsOf is promoted, every PlayerPartner-tagged one is then set as partner, and the
		// selection panel re-reads the Player tag last.
		if(!StatsOf.GetComponent<Controller>().IsDeath)
		{
			if(GameObject.FindWithTag("Player"))
			{
				GameObject.FindWithTag("Player").GetComponent<Controller>().setPartnerOrPlayer(false);
			}
			StatsOf.GetComponent<Controller>().setPartnerOrPlayer(true);
			StatsOf.GetComponent<PlayerStatsSystem>().setActivePlayerAtTop();
			
			GameObject[] Partners = GameObject.FindGameObjectsWithTag("PlayerPartner");
			
			foreach(GameObject partner in Partners)
			{
				partner.GetComponent<Controller>().setPartnerOrPlayer(false);
			}
			transform.parent.parent.GetComponentInChildren<PlayerSelectionSystem>().setActivePlayer();
		}
	}
	
	private Color finalColor;
	
	
	public Color color
	{
		// The setter stores finalColor, but the getter reads the material of the named child
		// directly.
		set
		{
			finalColor = value;
			
			StatsOf.transform.FindChild("TRex_HP").GetComponent<SkinnedMeshRenderer>().material.color = finalColor;
		}
		get
		{
			return StatsOf.transform.FindChild("TRex_HP").GetComponent<SkinnedMeshRenderer>().material.color;
		}
	}


	public void RemoveFromClan()
	{
		// Player-tagged characters can't be removed. Retagging as PlayerPartnerUnJoined lets
		// PlayerCollisionSystem offer JoinClan for this character again, and the row then destroys
		// itself.
		if(StatsOf != null && StatsOf.gameObject.tag != "Player")
		{
			StatsOf.GetComponent<BehaviorDesigner.Runtime.BehaviorTree>().enabled = false;
			StatsOf.GetComponent<Controller>().PlayAnimation("Idle");
			StatsOf.GetComponent<PlayerStatsSystem>().enabled = false;
			
			StatsOf.GetComponent<Controller>().IsEnemy = true;
			
			StatsOf.gameObject.tag = "PlayerPartnerUnJoined";
			
			Destroy(gameObject);
		}
	}


	public void SaveData()
	{
		StatsOf.GetComponent<Controller>().SaveData();
	}
	
	public void ChangeName(InputField field)
	{
		// The new name goes to the label, to the GameObject name that Start reads, and to the
		// Controller.
		LionName.text = field.text;

		StatsOf.name = LionName.text;
		StatsOf.GetComponent<Controller>().Name = LionName.text;
	}
}
