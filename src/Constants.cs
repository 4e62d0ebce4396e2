/// <summary>
/// The game's tuning values. The per-level tables are indexed by UserPrefs.CurrentLevel and hold
/// one entry for each of the game's ten levels.
/// </summary>
public static class Constants
{
	// The save keeps the leader and two partners.
	public const int MaxPartnerCount = 2;

	// Stamina, hunger and thirst of a member at vitality 4.
	public const float PlayerStart_Vitality = 9f;

	// Hundredths of a second between two health steps.
	public static readonly int[] IncresePlayerHealthBy = { 50, 48, 46, 44, 42, 40, 38, 36, 34, 32 };

	// Seconds between two thirst steps and two hunger steps.
	public static readonly float[] ThirstDescreaseLevel = { 1f, 0.95f, 0.9f, 0.85f, 0.8f, 0.75f, 0.7f, 0.65f, 0.6f, 0.55f };
	public static readonly float[] HungerDescreaseLevel = { 1.2f, 1.15f, 1.1f, 1.05f, 1f, 0.95f, 0.9f, 0.85f, 0.8f, 0.75f };

	// XP that completes each level; the last level is never left.
	public static readonly float[] LevelXP = { 300, 600, 1000, 1500, 2100, 2800, 3600, 4500, 5500, 6600 };

	// Names go into the save records, so they hold no '|', '+' or '_'.
	public static readonly string[] Main_Lion_Names = { "Rex", "Tyra", "Goliath" };
	public static readonly string[] Lion_Names = { "Blaze", "Fang", "Storm", "Ember", "Talon", "Ash", "Thorn", "Spike" };

	// Kind (Task, Kill or Eat), the name it counts, what it asks, its prize in XP and how many.
	public static readonly string[][] Quests =
	{
		new[] { "Task", "SkullCollect", "Collect 3 skulls", "150", "3" },
		new[] { "Task", "InvincibleShield", "Find an invincible shield", "50", "1" },
		new[] { "Task", "FindPowerAtack", "Find a power attack", "50", "1" },
		new[] { "Task", "FindElectricAtack", "Find an electric attack", "50", "1" },
		new[] { "Task", "ElephantGraveyard", "Cross the elephant graveyard", "100", "1" },
		new[] { "Task", "River Den", "Claim the river den", "100", "1" },
		new[] { "Kill", "Raptor", "Kill 2 raptors", "200", "2" },
		new[] { "Eat", "Ribcage", "Eat a whole ribcage", "100", "1" }
	};

	// What one bite, one drink and one feeding give.
	public const float EatHunger = 2f;
	public const float DrinkThirst = 2f;
	public const float FeedGrowth = 0.1f;

	// Stamina a second spent sprinting and won back at rest.
	public const float SprintStamina = 1f;
	public const float RestStamina = 0.5f;

	// A special attack hits this many times as hard as a plain one; a charge costs gems.
	public const float SpecialAttackDamage = 3f;
	public const int AttackChargePrice = 5;

	public const string ReviewURL = "market://details";
}
