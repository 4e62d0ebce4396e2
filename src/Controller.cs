using UnityEngine;
using System.Globalization;
using BehaviorDesigner.Runtime;

/// <summary>
/// A pack member, the controlled one or a partner, and the HUD buttons' actions. Player's Start
/// pushes the Inspector values into Animal, so Controller declares no Start of its own.
/// </summary>
public class Controller : Player {
	public bool isFemale;
	public bool isInvincibleShield;
	public bool IsEnemy;
	public string Name;
	public string DataKey;
	public string Data;

	/// <summary>
	/// Applies Data, a record ID|Name|Gender|Position|Color as PlyerSaveData writes it, e.g.
	/// Rex3|Rex|M|(1.0, 0.0, 2.0)|FF0000.
	/// </summary>
	public void SetData()
	{
		string[] record = Data.Split('|');
		DataKey = record[0];
		Name = record[1];
		gameObject.name = Name;
		isFemale = record[2] == "F";

		string[] position = record[3].Trim('(', ')').Split(',');
		transform.position = new Vector3(float.Parse(position[0], CultureInfo.InvariantCulture),
		                                 float.Parse(position[1], CultureInfo.InvariantCulture),
		                                 float.Parse(position[2], CultureInfo.InvariantCulture));

		int color = int.Parse(record[4], NumberStyles.HexNumber);
		BodyRenderer().material.color = new Color((color >> 16 & 255) / 255f, (color >> 8 & 255) / 255f, (color & 255) / 255f);
	}

	/// <summary>
	/// A member that has no record yet, a grown cub or a new clan member, gets a key like the
	/// leader's.
	/// </summary>
	public void SaveData()
	{
		if (string.IsNullOrEmpty(DataKey))
			DataKey = Name + Random.Range(1, 15);
		GameObject.FindWithTag("LevelManager").GetComponent<PlyerSaveData>().SaveUnit(DataKey, Name, isFemale ? "F" : "M", transform.position, BodyRenderer().material.color.ToHexStringRGB());
	}

	SkinnedMeshRenderer BodyRenderer()
	{
		return transform.FindChild("TRex_HP").GetComponent<SkinnedMeshRenderer>();
	}

	public void PlayAnimation(string animation)
	{
		CharactorAnimator.Play(animation);
	}

	/// <summary>
	/// The controlled member is tagged Player and followed by the camera; a partner is tagged
	/// PlayerPartner and left to its AI.
	/// </summary>
	public void setPartnerOrPlayer(bool isPlayer)
	{
		gameObject.tag = isPlayer ? "Player" : "PlayerPartner";
		isActive = isPlayer;
		isAIActive = !isPlayer;
		GetComponent<PlayerStatsSystem>().isActivePlayer = isPlayer;
		GetComponent<BehaviorTree>().enabled = !isPlayer;
		GetComponent<NavMeshAgent>().enabled = !isPlayer;

		if (isPlayer)
		{
			Camera.main.GetComponent<UnityStandardAssets.Utility.SmoothFollow>().target = transform.FindChild("FollowTarget").transform;
		}
	}

	public void AttackButtonPress()
	{
		Attack("Attack", DamageAmount);
	}

	/// <summary>
	/// Hits the enemy in range, if any; at no health left it is dead and tagged Dead, so it can be
	/// eaten, and the kill quests count it.
	/// </summary>
	void Attack(string animation, float damage)
	{
		PlayAnimation(animation);

		PlayerCollisionSystem collision = GetComponent<PlayerCollisionSystem>();
		if (!collision.canAttack || collision.TargetObject == null)
			return;

		Player target = collision.TargetObject.GetComponent<Player>();
		if (target.IsDeath)
			return;

		target.setHealth(target.getHealth() - damage);
		if (target.getHealth() <= 0)
		{
			target.IsDeath = true;
			target.GetComponent<Animator>().Play("Death");
			target.gameObject.tag = "Dead";
			SingletonForScripts<QuestManager>.Instance.KillQuestCheck(target.name);
		}
	}

	/// <summary>
	/// Sprinting spends stamina each physics step and ends when none is left; otherwise stamina
	/// comes back.
	/// </summary>
	void FixedUpdate()
	{
		if (!isActive)
			return;

		PlayerCollisionSystem collision = GetComponent<PlayerCollisionSystem>();
		PlayerStatsSystem stats = GetComponent<PlayerStatsSystem>();
		if (collision.isSprint)
		{
			stats.DescreaseInSpeedStamina(Constants.SprintStamina * Time.deltaTime);
			if (stats.getCurrentStamina() <= 0)
				collision.isSprint = false;
		}
		else
		{
			stats.IncreaseInSpeedStamina(Constants.RestStamina * Time.deltaTime);
		}
	}

	/// <summary>
	/// One case for each HUD button; each acts only where PlayerCollisionSystem allows it.
	/// </summary>
	public void UIButtonPress(string source)
	{
		PlayerCollisionSystem collision = GetComponent<PlayerCollisionSystem>();
		PlayerStatsSystem stats = GetComponent<PlayerStatsSystem>();
		PlyerSaveData saveData = GameObject.FindWithTag("LevelManager").GetComponent<PlyerSaveData>();
		UIReferenceManager ui = SingletonForScripts<UIReferenceManager>.Instance;

		switch (source)
		{
		case "Eat":
			if (collision.canEat && collision.TargetEatObject != null)
			{
				PlayAnimation("Eat");
				if (collision.TargetEatObject.GetComponent<RibcageController>())
					collision.TargetEatObject.GetComponent<RibcageController>().EatRibcage();
				stats.IncreaseInHunger(Constants.EatHunger);
			}
			break;

		case "FoodStore":
			if (collision.canEat && collision.TargetEatObject != null && collision.TargetEatObject.GetComponent<RibcageController>())
				collision.TargetEatObject.GetComponent<RibcageController>().RibacageAsFoodStore();
			break;

		case "Drink":
			if (collision.canDrink)
			{
				PlayAnimation("Drink");
				stats.IncreaseInThirst(Constants.DrinkThirst);
			}
			break;

		case "Pee":
			if (collision.inDenArea)
			{
				DenScript den = collision.DenObject.GetComponent<DenScript>();
				den.OwnDen = true;
				den.saveRecord();
				den.DisplayStats();
				ui.HideButton("Pee");
				ui.ShowButton("Sleep");
			}
			break;

		case "Sleep":
			if (collision.inDenArea && collision.DenObject.GetComponent<DenScript>().OwnDen)
			{
				PlayAnimation("Sleep");
				stats.IncreaseInSpeedStamina(stats.MaxSpeedStamina);
				saveData.SetPride();
				foreach (GameObject member in saveData.Pride)
					member.GetComponent<Controller>().SaveData();
				UserPrefs.Save();
			}
			break;

		case "Mate":
			if (collision.MateObject != null)
			{
				UserPrefs.hasCub = true;
				UserPrefs.Save();
				saveData.ActiveCub();
			}
			break;

		case "JoinClan":
			if (collision.ClanObject != null)
			{
				// Named like a grown cub; its stats and HUD row start as PlayerStatsSystem.Awake
				// starts them for any member.
				Controller member = collision.ClanObject.GetComponent<Controller>();
				member.IsEnemy = false;
				member.Name = Constants.Lion_Names[Random.Range(0, Constants.Lion_Names.Length)];
				member.gameObject.name = member.Name;
				member.setPartnerOrPlayer(false);
				member.GetComponent<PlayerStatsSystem>().enabled = true;
				member.GetComponent<PlayerStatsSystem>().Awake();
				member.SaveData();
				ui.HideButton("JoinClan");
				collision.ClanObject = null;
			}
			break;

		case "Sneak":
			collision.isSneak = !collision.isSneak;
			break;

		case "Sprint":
			collision.isSprint = !collision.isSprint;
			break;

		case "Feed":
			if (UserPrefs.eggHatched && UserPrefs.foodStorage > 0)
			{
				UserPrefs.foodStorage--;
				UserPrefs.littleTrexSize += Constants.FeedGrowth;
				UserPrefs.Save();
			}
			break;

		case "DenStats":
			if (collision.DenObject != null)
			{
				GameObject.FindWithTag("LevelManager").GetComponent<LevelManager>().DenStats.SetActive(true);
				collision.DenObject.GetComponent<DenScript>().DisplayStats();
			}
			break;

		case "PowerAttack":
			SpecialAttack(ref UserPrefs.PowerAttack, "PowerAttack");
			break;

		case "ElectricAttack":
			SpecialAttack(ref UserPrefs.ElectricAttack, "ElectricAttack");
			break;
		}
	}

	/// <summary>
	/// A charge is spent and saved, then the attack hits harder than a plain one.
	/// </summary>
	void SpecialAttack(ref int charges, string animation)
	{
		if (charges <= 0)
			return;

		charges--;
		UserPrefs.SavePowerButtonsStats();
		Attack(animation, DamageAmount * Constants.SpecialAttackDamage);
		SingletonForScripts<GameManager>.Instance.SpecialAttackButtons();
	}
}
