/*
 * Drives the pack features through a freshly started game. Each test acts through stats rows, the
 * HUD's action buttons (Press) and trigger entries (Enter, Leave), then checks tags, components,
 * HUD buttons and the UserPrefs statics. EngineHost.Step runs one frame and EngineHost.Run a span
 * of seconds between an action and the checks that need them.
 */
using BehaviorDesigner.Runtime;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Utility;
using Xunit;

public class PackTests : GameTest
{
	/// <summary>
	/// Pressing the partner's row hands it control. The old leader is retagged PlayerPartner and
	/// gets its BehaviorTree and NavMeshAgent back, while the new leader's are off and the camera
	/// and selection panel follow it.
	/// </summary>
	[Fact]
	public void SwitchTheControlledAnimal_TheChosenMemberLeadsAndItsRowGoesFirst()
	{
		StartGame();
		GameObject leader = Player;
		GameObject partner = Spawn("TRexNPCPrefabs/T-RexPartner");
		PlayerHealthSystem row = partner.GetComponent<PlayerStatsSystem>().PlayerStatsHandler;
		row.OnButtonPress();
		EngineHost.Step();
		Assert.Same(partner, Player);
		Assert.Equal("PlayerPartner", leader.tag);
		Assert.True(partner.GetComponent<Controller>().isActive && partner.GetComponent<PlayerStatsSystem>().isActivePlayer);
		Assert.False(partner.GetComponent<BehaviorTree>().enabled || partner.GetComponent<NavMeshAgent>().enabled);
		Assert.True(leader.GetComponent<BehaviorTree>().enabled && leader.GetComponent<NavMeshAgent>().enabled);
		// The chosen row moves to index 0 and hides its delete button, while the old leader's row
		// shows one.
		Assert.Equal(0, row.transform.GetSiblingIndex());
		Assert.False(row.DeleteButton.activeSelf);
		Assert.True(leader.GetComponent<PlayerStatsSystem>().PlayerStatsHandler.DeleteButton.activeSelf);
		Assert.Same(partner.transform.Find("FollowTarget"), Camera.main.GetComponent<SmoothFollow>().target);
		Assert.Same(partner, GameObject.Find("TopStats").GetComponent<PlayerSelectionSystem>().ActivePlayerGameObject);
	}

	/// <summary>
	/// A row whose animal has IsDeath set ignores the press, so the partner keeps its PlayerPartner
	/// tag.
	/// </summary>
	[Fact]
	public void SwitchTheControlledAnimal_ADeadMemberCannotBeChosen()
	{
		StartGame();
		GameObject partner = Spawn("TRexNPCPrefabs/T-RexPartner");
		partner.GetComponent<Controller>().IsDeath = true;
		partner.GetComponent<PlayerStatsSystem>().PlayerStatsHandler.OnButtonPress();
		Assert.Equal("PlayerPartner", partner.tag);
	}

	[Fact]
	public void ManageAPackMember_RenameRecolourAndRemove()
	{
		StartGame();
		GameObject partner = Spawn("TRexNPCPrefabs/T-RexPartner");
		PlayerHealthSystem row = partner.GetComponent<PlayerStatsSystem>().PlayerStatsHandler;
		InputField field = Make("Field", null, typeof(InputField)).GetComponent<InputField>();
		field.text = "Blaze";
		// ChangeName copies the field's text to both the GameObject name and Controller.Name, and
		// the row's colour repaints the body material with no frame run.
		row.ChangeName(field);
		Assert.Equal("Blaze", partner.name);
		Assert.Equal("Blaze", partner.GetComponent<Controller>().Name);
		row.color = new Color(1, 0, 0);
		Assert.Equal(new Color(1, 0, 0), BodyColor(partner));

		// Removing the partner unjoins it: it is an enemy again, tagged PlayerPartnerUnJoined,
		// with stats off and its row destroyed. The same call on the leader's own row leaves it
		// leading, with its row in place.
		row.RemoveFromClan();
		Stats.PlayerStatsHandler.RemoveFromClan();
		EngineHost.Step();
		Assert.True(partner.GetComponent<Controller>().IsEnemy);
		Assert.Equal("PlayerPartnerUnJoined", partner.tag);
		Assert.False(partner.GetComponent<PlayerStatsSystem>().enabled);
		Assert.True(row == null);
		Assert.Equal("Player", Player.tag);
		Assert.True(Stats.PlayerStatsHandler != null);
	}

	[Fact]
	public void PressAnActionButton_DrinkInWaterRaisesThirst()
	{
		StartGame();
		// The arguments set stamina, hunger and thirst in that order, as the other tests show.
		// Drink outside Water leaves thirst at 4; in Water it adds 2.
		Stats.setCurrentStatusForStats(9, 9, 4);
		Press("Drink");
		Assert.Equal(4, Stats.CurrentThirst);
		Enter("Water");
		Press("Drink");
		Assert.Equal(6, Stats.CurrentThirst);
		Assert.True(Player.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Drink"));
	}

	[Fact]
	public void PressAnActionButton_EatAndStoreFood()
	{
		StartGame();
		// Hunger goes from 4 to 6 at the ribcage, which then hides its child 1, and from 6 to 8 at
		// the carcass; FoodStore adds one stored food.
		Stats.setCurrentStatusForStats(9, 4, 9);
		Enter("Ribcage");
		Press("Eat");
		Press("FoodStore");
		Assert.Equal(6, Stats.CurrentHunger);
		Assert.Equal(1, UserPrefs.foodStorage);
		Assert.False(GameObject.Find("Ribcage").transform.GetChild(1).gameObject.activeSelf);
		Enter("Carcass");
		Press("Eat");
		Assert.Equal(8, Stats.CurrentHunger);
	}

	[Fact]
	public void PressAnActionButton_PeeClaimsTheDenAndSleepRestsAndSavesThePack()
	{
		StartGame();
		Press("Pee");
		// Sleep is not offered in an unclaimed den. Pee in DenArea4 claims it and saves it under
		// key 2 as name|owned|number.
		Enter("DenArea4");
		Press("Sleep");
		Assert.False(Shown("Sleep"));
		Press("Pee");
		Assert.True(GameObject.Find("DenArea4").GetComponent<DenScript>().OwnDen);
		Assert.Equal("River Den|True|0", UserPrefs.DenRecord["2"]);
		Assert.Equal("River Den\nOwned? : YES", PanelText("DenStatsPanel").text);
		GameObject.Find("DenStatsPanel").SetActive(false);
		Press("DenStats");
		Assert.NotNull(GameObject.Find("DenStatsPanel"));
		Assert.False(Shown("Pee"));
		Assert.True(Shown("Sleep"));

		GameObject partner = Spawn("TRexNPCPrefabs/T-RexPartner");
		partner.GetComponent<Controller>().Name = "Ash";
		// With stamina at 2, Sleep in the owned den fills it to the maximum and saves the pack.
		// The new partner's record goes under key 2, led by its DataKey, which starts with its
		// name.
		Stats.setCurrentStatusForStats(2, 9, 9);
		Press("Sleep");
		Assert.Equal(Stats.MaxSpeedStamina, Stats.CurrentSpeedStamina);
		Assert.StartsWith(partner.GetComponent<Controller>().DataKey + "|Ash|M|", (string)UserPrefs.PlayerRecord["2"]);
		Assert.StartsWith("Ash", partner.GetComponent<Controller>().DataKey);
	}

	[Fact]
	public void PressAnActionButton_MateMakesACubAndJoinClanMakesAPartner()
	{
		UserPrefs.CurrentLevel = 1;
		StartGame();
		Enter("StartPosition");
		Press("Pee");
		GameObject female = Spawn("WolfPrefabsRagdoll/WolfFemalePartner");
		EngineHost.Enter(Player, female);
		Assert.True(Shown("Mate"));
		Press("Mate");
		Assert.True(UserPrefs.hasCub);
		Assert.NotNull(GameObject.Find("Cub(Clone)"));

		Controller wild = GameObject.Find("Wild T-Rex").GetComponent<Controller>();
		wild.GetComponent<PlayerStatsSystem>().enabled = true;
		EngineHost.Step();
		Assert.False(wild.IsDeath);
		Enter("Wild T-Rex");
		// JoinClan turns the wild animal into a partner with a record under key 2 and a stats row,
		// and hides the JoinClan button.
		Press("JoinClan");
		Assert.Equal("PlayerPartner", wild.tag);
		Assert.False(wild.IsEnemy);
		Assert.StartsWith(wild.Name, wild.DataKey);
		Assert.StartsWith(wild.DataKey + "|" + wild.Name + "|M|", (string)UserPrefs.PlayerRecord["2"]);
		Assert.NotNull(wild.GetComponent<PlayerStatsSystem>().PlayerStatsHandler);
		Assert.False(Shown("JoinClan"));
	}

	[Fact]
	public void PressAnActionButton_SprintSpendsStaminaUntilNoneIsLeftAndRestGivesItBack()
	{
		StartGame();
		Press("Sneak");
		Assert.True(Collision.isSneak);
		Press("Sprint");
		// Stamina 0.5 minus 0.2 s of sprint is 0.3, so sprint spends 1 per second. Another 0.4 s
		// would pass zero, and sprint stops. One second of rest then adds 0.5.
		Stats.setCurrentStatusForStats(0.5f, 9, 9);
		EngineHost.Run(0.2f);
		Assert.Equal(0.3f, Stats.CurrentSpeedStamina, 3);
		EngineHost.Run(0.4f);
		Assert.False(Collision.isSprint);
		float spent = Stats.CurrentSpeedStamina;
		EngineHost.Run(1);
		Assert.Equal(spent + 0.5f, Stats.CurrentSpeedStamina, 2);
	}

	[Fact]
	public void PressAnActionButton_FeedSpendsStoredFoodAndSpecialAttacksSpendCharges()
	{
		StartGame();
		// Feed before the egg hatches is pressed first. Once hatched with no stored food, the
		// cub's size reads 0.3, and one stored food raises it to 0.4.
		Press("Feed");
		UserPrefs.eggHatched = true;
		Press("Feed");
		Assert.Equal(0.3f, UserPrefs.littleTrexSize);
		UserPrefs.foodStorage = 1;
		Press("Feed");
		Assert.Equal(0, UserPrefs.foodStorage);
		Assert.Equal(0.4f, UserPrefs.littleTrexSize, 4);

		// Charges start at 2, so the third press finds none and the count stays at 0. The button
		// and its lock both show, and ElectricAttack stays.
		Press("PowerAttack");
		Press("PowerAttack");
		Press("PowerAttack");
		Assert.Equal(0, UserPrefs.PowerAttack);
		Assert.True(Shown("PowerAttack"));
		Assert.True(Shown("PowerAttackLock"));
		Assert.True(Shown("ElectricAttack"));
	}

	/// <summary>
	/// Each hit takes 10 from the raptor's 30. Two hits leave 10 with the Enemy tag. The third
	/// kills it, tags it Dead and counts one kill for the first kill quest, and a frame later Eat
	/// is offered.
	/// </summary>
	[Fact]
	public void Attack_TheEnemyInRangeLosesHealthAndDiesAtZero()
	{
		StartGame();
		GameObject raptor = GameObject.Find("Raptor");
		Enter("Raptor");
		Assert.Same(raptor, Collision.TargetObject);
		ControllerUi ui = Hud.GetComponent<ControllerUi>();
		ui.AttackButton();
		ui.AttackButton();
		Assert.Equal(10, raptor.GetComponent<Player>().getHealth());
		Assert.Equal("Enemy", raptor.tag);
		ui.AttackButton();
		Assert.True(raptor.GetComponent<Player>().IsDeath);
		Assert.Equal("Dead", raptor.tag);
		Assert.Equal(1, SingletonForScripts<QuestManager>.Instance.KillObjects[0].killNumberOfObject);
		EngineHost.Step();
		Assert.True(Shown("Eat"));
	}

	/// <summary>
	/// Leaving the trigger clears the target, so an attack leaves health at 30. Back in range, one
	/// ElectricAttack kills the raptor outright.
	/// </summary>
	[Fact]
	public void Attack_NoTargetOutOfRangeAndASpecialAttackHitsHarder()
	{
		StartGame();
		GameObject raptor = GameObject.Find("Raptor");
		Enter("Raptor");
		Leave("Raptor");
		Hud.GetComponent<ControllerUi>().AttackButton();
		Assert.Equal(30, raptor.GetComponent<Player>().getHealth());
		Enter("Raptor");
		Press("ElectricAttack");
		Assert.Equal("Dead", raptor.tag);
	}
}
