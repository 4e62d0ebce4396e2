/*
 * Tracks a character's speed stamina, hunger and thirst, creates its HUD entry, and drives decay
 * over time and death by starvation. Awake spawns a HUD prefab under PlayerStatsArea. For
 * non-enemy, non-cub characters it also sets the maxima from saved vitality and starts the thirst
 * and hunger timers. Each FixedUpdate removes a fixed step of thirst and hunger once their
 * per-level delay has passed, fetches the top-bar references if unset, updates warnings and death,
 * and pushes the current values to the PlayerHealthSystem. Stamina below half doubles the thirst
 * step, and thirst below half doubles the hunger step.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using UnityEngine.UI;

public class PlayerStatsSystem : MonoBehaviour
{
    /// <summary>
    /// The Increase methods clamp each Current value to its Max; getSavedValues sets the Max
    /// values.
    /// </summary>
    public float CurrentSpeedStamina;
    public float MaxSpeedStamina;

    public float CurrentHunger;
    public float MaxHunger;

    public float CurrentThirst;
    public float MaxThirst;

    public bool isActivePlayer;

    /// <summary>
    /// HUD component on the spawned prefab. InstanciatePlayerHud sets it for non-cub characters,
    /// and setCurrentStatusForStats uses it on every physics step.
    /// </summary>
    public PlayerHealthSystem PlayerStatsHandler;

    PlayerSelectionSystem playerSelectionSystem;
    /// <summary>
    /// HUD instance made by InstanciatePlayerHud; setActivePlayerAtTop reorders it.
    /// </summary>
    GameObject tempObj;
    Controller controller;

    Animator topStatsHungerAnimator;
    Animator topStatsThirstAnimator;
    Animator topStatsSpeedAnimator;

    CanvasGroup topStatsHungerCanvasGroup;
    CanvasGroup topStatsThirstCanvasGroup;
    CanvasGroup topStatsSpeedCanvasGroup;

    /// <summary>
    /// Thirst Level Decrease
    /// </summary>
    private float ThirstStartTime;
    /// <summary>
    /// Seconds between thirst steps. ThirstcurrentTime holds the time elapsed since
    /// ThirstStartTime.
    /// </summary>
    private float Thirstdelay;
    private float ThirstcurrentTime;
    /// <summary>
    /// Amount taken per thirst step; it doubles when stamina is below half its maximum.
    /// </summary>
    private float ThirstDescreaseby = 0.01f;

    /// <summary>
    /// Hunger Level Decrease
    /// </summary>
    private float HungerStartTime;
    private float Hungerdelay;
    private float HungercurrentTime;
    private float HungerDescreaseby = 0.01f;

	/// <summary>
	/// Cubs only get the Cub HUD prefab and skip all stat tracking.
	/// </summary>
	public bool isCub = false;

	public void Awake()
    {
		// Cubs return before controller is assigned. FixedUpdate tests isCub first, so controller
		// is never read for them.
		if(isCub) { 
			InstanciatePlayerHud();
			return;
		}

        controller = GetComponent<Controller>();
        // Enemies get no HUD, no saved maxima and no timers.
        if (!controller.IsEnemy)
        {
            InstanciatePlayerHud();
			if(!isCub){
	            getSavedValues();
	            Start_Thirst();
	            Start_Hunger();
			}
        }
    }

    /// <summary>
    /// Each reference is fetched only while unset, so later calls cost only null checks. It needs
    /// an object named TopStats with a PlayerSelectionSystem whose Hunger, Thirst and Speed parents
    /// carry an Animator and a CanvasGroup.
    /// </summary>
    public void GameplayStart()
    {
        if (!playerSelectionSystem)
        {
            playerSelectionSystem = GameObject.Find("TopStats").GetComponent<PlayerSelectionSystem>();

        }
        if (!topStatsHungerAnimator)
        {
            topStatsHungerAnimator = playerSelectionSystem.Hunger.transform.parent.GetComponent<Animator>();
        }
        if (!topStatsHungerCanvasGroup)
        {
            topStatsHungerCanvasGroup = playerSelectionSystem.Hunger.transform.parent.GetComponent<CanvasGroup>();
        }
        if (!topStatsThirstAnimator)
        {
            topStatsThirstAnimator = playerSelectionSystem.Thirst.transform.parent.GetComponent<Animator>();
        }
        if (!topStatsThirstCanvasGroup)
        {
            topStatsThirstCanvasGroup = playerSelectionSystem.Thirst.transform.parent.GetComponent<CanvasGroup>();
        }
        if (!topStatsSpeedAnimator)
        {
            topStatsSpeedAnimator = playerSelectionSystem.Speed.transform.parent.GetComponent<Animator>();
        }
        if (!topStatsSpeedCanvasGroup)
        {
            topStatsSpeedCanvasGroup = playerSelectionSystem.Speed.transform.parent.GetComponent<CanvasGroup>();
        }
    }
    private void FixedUpdate()
    {
		// Enemies have no HUD entry and no timers, so only the pack's grown members run here.
		if (!isCub && !controller.IsEnemy) {
            // Decay goes on after death; only the warnings and the death check stop once IsDeath
            // is set.
            Update_descreaseThirst();
            Update_descreaseHunger();

            if (!controller.IsDeath)
            {
				GameplayStart ();
				CheckDeath();
			}

			// The values are written back on every step, so the HUD follows changes made by the
			// Increase and Descrease methods.
			setCurrentStatusForStats (CurrentSpeedStamina, CurrentHunger, CurrentThirst);
		}

    }
	
	/// <summary>
	/// For the Player-tagged character, each stat at or below 0.5 enables its top-bar animator.
	/// Otherwise the animator is disabled and the alpha is set back to 1, so the bar stays fully
	/// visible whatever frame the animation stopped on.
	/// </summary>
	private void CheckDeath()
	{
		if (CurrentHunger <= 0.5f && gameObject.tag=="Player")
		{
			topStatsHungerAnimator.enabled = true;
		}
		else if (gameObject.tag == "Player")
		{
			topStatsHungerAnimator.enabled = false;
			topStatsHungerCanvasGroup.alpha = 1;
		}
		if (CurrentThirst <= 0.5f && gameObject.tag=="Player")
		{
			topStatsThirstAnimator.enabled = true;
		}
		else if (gameObject.tag == "Player")
		{
			topStatsThirstAnimator.enabled = false;
		    topStatsThirstCanvasGroup.alpha = 1;
		}
		if (CurrentSpeedStamina <= 0.5f && gameObject.tag == "Player")
		{
			topStatsSpeedAnimator.enabled = true;
		}
		else if (gameObject.tag == "Player")
		{
			topStatsSpeedAnimator.enabled = false;
			topStatsSpeedCanvasGroup.alpha = 1;
		}

		// Only hunger kills; thirst and stamina at zero only trigger warnings. FixedUpdate calls
		// this only while IsDeath is false, so the death sequence runs once.
		if (CurrentHunger <= 0)
        {
			Controller control = GetComponent<Controller>();
			control.IsDeath = true;
			control.PlayAnimation("Death");
			PlayerStatsHandler.setHealth(0,control.Health);
			// A dying partner loses its NavMeshAgent, its BehaviorTree and its tag, so the partner
			// count below leaves it out.
			if(transform.gameObject.tag == "PlayerPartner"){
				GetComponent<NavMeshAgent>().enabled = false;
				GetComponent<BehaviorTree> ().enabled = false;
				transform.gameObject.tag = "Untagged";
			}

			if(GameObject.FindGameObjectsWithTag("PlayerPartner").Length < 1){
				Instantiate(Resources.Load("UI/Revive"));
			}
        }
	}

	public void getSavedValues(){

		// Each maximum is PlayerStart_Vitality plus saved vitality minus 4, so vitality 4 gives
		// the base value and vitality 6 gives base plus 2.
		MaxSpeedStamina = Constants.PlayerStart_Vitality + (UserPrefs.vitality - 4);
		MaxHunger = Constants.PlayerStart_Vitality + (UserPrefs.vitality - 4);
		MaxThirst = Constants.PlayerStart_Vitality + (UserPrefs.vitality - 4);

        // When FirstTimeGameRun is false, all stats start full; otherwise hunger and thirst start
        // at two thirds, so a max of 12 gives 8.
        if (!UserPrefs.FirstTimeGameRun)
        {
            setCurrentStatusForStats(MaxSpeedStamina, MaxHunger, MaxThirst);
        }
        else
        {
            setCurrentStatusForStats(MaxSpeedStamina, (MaxHunger * 2) / 3, (MaxThirst * 2) / 3);
        }
	}

    /// <summary>
    /// PlayerStatsHandler must exist before this runs, because every call pushes all three values
    /// with their maxima.
    /// </summary>
    public void setCurrentStatusForStats(float Speed_Value, float Hunger_Value, float Thirst_Value)
    {
        CurrentSpeedStamina = Speed_Value;
        CurrentHunger = Hunger_Value;
        CurrentThirst = Thirst_Value;

        PlayerStatsHandler.setSpeed(CurrentSpeedStamina, MaxSpeedStamina);
        PlayerStatsHandler.setHunger(CurrentHunger, MaxHunger);
        PlayerStatsHandler.setThirst(CurrentThirst, MaxThirst);
    }

    public float getCurrentStamina()
    {
        return this.CurrentSpeedStamina;
    }
    public float getCurrentThirst()
    {
        return CurrentThirst;
    }

    public float getCurrentHunger()
    {
        return CurrentHunger;
    }

    /// <summary>
    /// Subtracts only while stamina is above zero, so it can go below zero on that step. For
    /// example, 0.3 minus 0.5 gives -0.2, which the next call resets to 0. A Value of zero or less
    /// leaves stamina unchanged.
    /// </summary>
    public void DescreaseInSpeedStamina(float Value)
    {
        if (CurrentSpeedStamina > 0)
        {
            if (Value > 0)
                CurrentSpeedStamina -= Value;
            else
            {
                CurrentSpeedStamina = this.CurrentSpeedStamina;
            }
        }
        else if (CurrentSpeedStamina <= 0)
        {
            CurrentSpeedStamina = 0;
        }
    }

    /// <summary>
    /// Adds only while below the maximum, then clamps, so 9.5 plus 1 with a max of 10 ends at 10.
    /// </summary>
    public void IncreaseInSpeedStamina(float Value)
    {
        if (CurrentSpeedStamina < MaxSpeedStamina)
        {
            CurrentSpeedStamina += Value;
        }

        if (CurrentSpeedStamina >= MaxSpeedStamina)
        {
            CurrentSpeedStamina = MaxSpeedStamina;
        }
    }


    /// <summary>
    /// There is no floor, so 0.005 minus 0.01 gives -0.005, which CheckDeath treats as death.
    /// </summary>
    public void DescreaseInHunger(float Value)
    {
        if (CurrentHunger > 0)
        {
            CurrentHunger -= Value;
        }
    }

    public void IncreaseInHunger(float Value)
    {
        if (CurrentHunger < MaxHunger)
        {
            CurrentHunger += Value;

            if (CurrentHunger >= MaxHunger)
            {
                CurrentHunger = MaxHunger;
            }
        }
    }


    /// <summary>
    /// Like hunger, thirst can end slightly below zero.
    /// </summary>
    public void DescreaseInThirst(float Value)
    {
        if (CurrentThirst > 0)
        {
            CurrentThirst -= Value;
        }
    }

    public void IncreaseInThirst(float Value)
    {
        if (CurrentThirst < MaxThirst)
        {
            CurrentThirst += Value;

            if (CurrentThirst >= MaxThirst)
            {
                CurrentThirst = MaxThirst;
            }
        }
    }

    public void Start_Thirst()
    {
        // The delay is read from a per-level array indexed by CurrentLevel, so the level must lie
        // within its bounds.
        Thirstdelay = Constants.ThirstDescreaseLevel[UserPrefs.CurrentLevel];
        ThirstStartTime = Time.time;
    }

    public void Update_descreaseThirst()
    {
        ThirstcurrentTime = Time.time - ThirstStartTime;
        DescreaseInThirst(ThirstTimeRecord());
    }

    /// <summary>
    /// Returns a step only once the elapsed time exceeds the delay, then restarts the timer. With
    /// stamina below half it returns 0.02 once per delay, and 0 on every other call.
    /// </summary>
    public float ThirstTimeRecord()
    {
        if (ThirstcurrentTime > Thirstdelay)
        {
            ThirstcurrentTime = 0;
            ThirstStartTime = Time.time;
            if (this.getCurrentStamina() < (MaxSpeedStamina / 2))
            {
                return ThirstDescreaseby * 2;

            }
            else
            {
                return ThirstDescreaseby;
            }
        }
        else
        {
            return 0;
        }
    }


    public void Start_Hunger()
    {
        Hungerdelay = Constants.HungerDescreaseLevel[UserPrefs.CurrentLevel];
        HungerStartTime = Time.time;
    }

    public void Update_descreaseHunger()
    {
        HungercurrentTime = Time.time - HungerStartTime;
        DescreaseInHunger(HungerTimeRecord());
    }

    /// <summary>
    /// Same timing as thirst, but the step doubles when thirst, not stamina, is below half its
    /// maximum.
    /// </summary>
    public float HungerTimeRecord()
    {
        if (HungercurrentTime > Hungerdelay)
        {
            HungercurrentTime = 0;
            HungerStartTime = Time.time;
            if (this.getCurrentThirst() < (MaxThirst / 2))
            {
                return HungerDescreaseby * 2;
            }
            else
            {
                return HungerDescreaseby;
            }
        }
        else
        {
            return 0;
        }
    }


    /// <summary>
    /// set active player siblings position to 0
    /// </summary>
    public void setActivePlayerAtTop()
    {
       
        // Only for the Player-tagged character, and only when the entry's parent has more than one
        // child, the parent container and then the entry move to the first sibling slot.
        if (gameObject.tag == "Player")
        {
            if (tempObj.transform.parent.childCount > 1)
            {
                tempObj.transform.parent.SetSiblingIndex(0);
                tempObj.transform.SetSiblingIndex(0);
            }
        }
        
    }

    /// <summary>
    /// Instanciate Player Hud and set parent to InGameHud PlayerStatsArea Gameobject
    /// Than set player instance hud to current gameobjec
    /// </summary>
    void InstanciatePlayerHud()
    {
        // If PlayerStatsArea is absent nothing is created, and PlayerStatsHandler stays unset.
        if (GameObject.FindWithTag("InGameHud").transform.FindChild("PlayerStatsArea"))
        {
            tempObj = null;
            if (!isCub)
            {
                tempObj = Instantiate(Resources.Load("UIPrefabs/Player1")) as GameObject;
            }
            if (isCub)
            {
                tempObj = Instantiate(Resources.Load("UIPrefabs/Cub")) as GameObject;
            }


            tempObj.transform.SetParent(GameObject.FindWithTag("InGameHud").transform.FindChild("PlayerStatsArea").transform);
            tempObj.transform.localScale = Vector3.one;
            // Only non-cub entries link a PlayerHealthSystem; StatsOf points the HUD back at this
            // character.
            if (!isCub)
            {
                PlayerStatsHandler = tempObj.GetComponent<PlayerHealthSystem>();
                PlayerStatsHandler.StatsOf = this.gameObject;
            }
        }
    }
}
