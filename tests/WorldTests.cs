/*
 * Runs the full game scene and moves the player or other objects into and out of trigger areas,
 * then checks the buttons, panels, flags and saved values each area drives. Enter and Leave act on
 * the player, while EngineHost.Enter and Exit pair any two objects. The later tests cover the
 * ribcage's food pieces, den records across a restart, the cub's walk area, enemies that wake in
 * range, and labels and billboards that face the camera.
 */
using BehaviorDesigner.Runtime;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class WorldTests : GameTest
{
	[Fact]
	public void WalkIntoTheWorld_WaterOffersDrinkUntilThePlayerLeaves()
	{
		StartGame();
		// Water turns on swimming, drinking, the water effect and the Drink button, and leaving
		// turns off the flags and the button.
		Enter("Water");
		Assert.True(Shown("Drink"));
		Assert.True(Collision.isSwim && Collision.canDrink);
		Assert.True(Collision.waterEffect.activeSelf);
		Leave("Water");
		Assert.False(Shown("Drink"));
		Assert.False(Collision.isSwim || Collision.canDrink);
	}

	[Fact]
	public void WalkIntoTheWorld_PickupsPayXpCountQuestsAndShieldLasts20Seconds()
	{
		StartGame();
		AudioSource sound = GameObject.FindWithTag("SoundManager").GetComponent<AudioSource>();
		// With sound off, the skull gives 100 XP, is removed, and moves the first quest task's
		// Number to 2 without playing anything.
		Enter("Skull");
		Assert.Equal(100, UserPrefs.CurrentLevelXP);
		Assert.Null(GameObject.Find("Skull"));
		Assert.Equal(2, SingletonForScripts<QuestManager>.Instance.TaskObj[0].Number);
		Assert.Empty(sound.played);
		Enter("Ribcage");
		Assert.Equal(125, UserPrefs.CurrentLevelXP);
		Assert.True(Shown("Eat") && Shown("FoodStore"));
		Leave("Ribcage");
		Assert.False(Shown("Eat"));

		// Sound is switched on here so the PowerUp clip can be checked in the played list.
		UserPrefs.isSound = true;
		Enter("PowerAttackPickup");
		Assert.Equal("PowerUp", sound.played[0].name);
		// The pickup stores 3 under "PowerAttack" and raises XP from 125 to 175. After 1.1 seconds
		// both the pickup and its GetPoints panel are gone.
		Assert.Equal(3, PreviewLabs.PlayerPrefs.GetInt("PowerAttack", 0));
		Assert.Equal(175, UserPrefs.CurrentLevelXP);
		Assert.Equal("Power Attack Picked", PanelText("GetPoints(Clone)").text);
		EngineHost.Run(1.1f);
		Assert.Null(GameObject.Find("PowerAttackPickup"));
		Assert.Null(GameObject.Find("GetPoints(Clone)"));

		Enter("InvincibleShield");
		Assert.True(Player.GetComponent<Controller>().isInvincibleShield);
		// The shield's alpha is 0.23 while active, and the shield has to be off after 20.1
		// seconds.
		Assert.Equal(0.23f, Collision.invincibleShield.material.color.a);
		EngineHost.Run(20.1f);
		Assert.False(Player.GetComponent<Controller>().isInvincibleShield);
		Assert.Equal(2, UserPrefs.QuestCompleted);
	}

	[Fact]
	public void WalkIntoTheWorld_TheEggAlertsBelowLevel3AndHatchesFrom3()
	{
		StartGame();
		CanvasGroup panel = GameObject.Find("EggPanel").GetComponent<CanvasGroup>();
		Enter("Egg");
		Assert.Equal("The egg can hatch from level 3", PanelText("EggPanel").text);
		Assert.Equal(1, panel.alpha);
		Leave("Egg");
		Assert.Equal(0, panel.alpha);
		Assert.False(UserPrefs.eggHatched);

		// Setting CurrentLevel to 2 is enough to pass the check whose message names level 3.
		UserPrefs.CurrentLevel = 2;
		Enter("Egg");
		Assert.Equal("The egg is hatching", PanelText("EggPanel").text);
		Assert.True(UserPrefs.eggHatched);
		Assert.True(Shown("Feed"));
		Leave("Egg");
		Assert.False(Shown("Feed"));
	}

	[Fact]
	public void WalkIntoTheWorld_DenClanSneakGraveyardAndMateButtons()
	{
		StartGame();
		Enter("StartPosition");
		Assert.True(Shown("Pee") && Shown("DenStats") && !Shown("Sleep"));
		Assert.Equal("Home Den\nOwned? : NO", PanelText("DenStatsPanel").text);
		GameObject female = Spawn("WolfPrefabsRagdoll/WolfFemalePartner");
		// Meeting a female wolf in the home den must not offer Mate.
		EngineHost.Enter(Player, female);
		Assert.False(Shown("Mate"));
		Leave("StartPosition");
		Assert.False(Shown("Pee") || Shown("DenStats"));

		Enter("Wild T-Rex");
		Assert.True(Shown("JoinClan"));
		Leave("Wild T-Rex");
		// Once a T-Rex partner exists, the wild T-Rex no longer offers JoinClan.
		Spawn("TRexNPCPrefabs/T-RexPartner");
		Enter("Wild T-Rex");
		Assert.False(Shown("JoinClan"));

		Enter("SneakArea");
		Assert.True(Shown("Sneak"));
		Leave("SneakArea");
		Assert.False(Shown("Sneak"));

		// The dust storm is found through its parent, and the Graveyard area switches it on and
		// off.
		GameObject dust = GameObject.Find("Effects").transform.Find("DustStorm").gameObject;
		Enter("Graveyard");
		Assert.True(dust.activeSelf);
		Leave("Graveyard");
		Assert.False(dust.activeSelf);
		Assert.Equal(100, UserPrefs.CurrentLevelXP);
	}

	[Fact]
	public void WalkIntoTheWorld_APartnerOnlySinksIntoWater()
	{
		StartGame();
		GameObject partner = Spawn("TRexNPCPrefabs/T-RexPartner");
		EngineHost.Enter(partner, GameObject.Find("Water"));
		// A partner's NavMeshAgent sinks to a base offset of -0.7 in water and returns to 0.03 on
		// exit, while the player's Drink button stays hidden.
		Assert.Equal(-0.7f, partner.GetComponent<NavMeshAgent>().baseOffset);
		Assert.False(Shown("Drink"));
		EngineHost.Exit(partner, GameObject.Find("Water"));
		Assert.Equal(0.03f, partner.GetComponent<NavMeshAgent>().baseOffset);
	}

	[Fact]
	public void EatOrStoreARibcage_PiecesGoInOrderUntilItIsEmpty()
	{
		StartGame();
		GameObject ribcage = GameObject.Find("Ribcage");
		RibcageController meat = ribcage.GetComponent<RibcageController>();
		Enter("Ribcage");
		// Eating and storing each hide the next piece in child order, and storing adds 1 to
		// foodStorage.
		meat.EatRibcage();
		Assert.False(ribcage.transform.GetChild(0).gameObject.activeSelf);
		Assert.True(ribcage.transform.GetChild(1).gameObject.activeSelf);
		meat.RibacageAsFoodStore();
		Assert.False(ribcage.transform.GetChild(1).gameObject.activeSelf);
		Assert.Equal(1, UserPrefs.foodStorage);
		Assert.Equal("Ribcage", ribcage.tag);
		// When the pieces run out, the ribcage loses its tag, both buttons go and the quest's eat
		// list is emptied.
		meat.EatRibcage();
		Assert.Equal("Untagged", ribcage.tag);
		Assert.False(Shown("Eat") || Shown("FoodStore"));
		Assert.Empty(SingletonForScripts<QuestManager>.Instance.EatObj);
		Assert.Equal(125, UserPrefs.CurrentLevelXP);
	}

	[Fact]
	public void Dens_RecordsAreSavedLoadedAndShown()
	{
		StartGame();
		DenScript den = GameObject.Find("DenArea4").GetComponent<DenScript>();
		// Den records are stored as pipe-joined strings under a string key.
		Assert.Equal("River Den|False|0", UserPrefs.DenRecord["2"]);
		den.OwnDen = true;
		den.FoodAmount = 2.5f;
		den.saveRecord();
		Assert.Equal(100, UserPrefs.CurrentLevelXP);
		// After saveRecord and a restart, the reloaded den must still be owned with 2.5 food, and
		// its panel must read YES.
		Restart();
		den = GameObject.Find("DenArea4").GetComponent<DenScript>();
		Assert.True(den.OwnDen);
		Assert.Equal(2.5f, den.FoodAmount);
		den.DisplayStats();
		Assert.Equal("River Den\nOwned? : YES", PanelText("DenStatsPanel").text);
	}

	[Fact]
	public void Cub_ItsAreaPointsGoToItsTreeAndItLeavesAtLevel7()
	{
		// hasCub is set before StartGame so that the scene spawns the cub.
		UserPrefs.hasCub = true;
		StartGame();
		GameObject cub = GameObject.Find("Cub(Clone)");
		SharedGameObjectList points = (SharedGameObjectList)cub.GetComponent<BehaviorTree>().GetVariable("WalkArea");
		Assert.Equal(new[] { "Cub Area", "Point1", "Point2" }, points.Value.ConvertAll(p => p.name).ToArray());

		GameObject area = Make("Cub Meadow", null, typeof(Collider));
		area.tag = "Area";
		Make("Tree", area);
		// The cub entering a new area tagged "Area" that has a Tree child replaces its walk points
		// with a list of 2.
		EngineHost.Enter(cub, area);
		Assert.Equal(2, points.Value.Count);
		UserPrefs.CurrentLevel = 7;
		// Two frames are stepped after level 7 is set, and only then is the cub checked for.
		EngineHost.Step();
		EngineHost.Step();
		Assert.Null(GameObject.Find("Cub(Clone)"));
	}

	[Fact]
	public void WakeAndFreezeEnemies_InRangeTheyRunOutOfRangeTheyStop()
	{
		GameObject range = Make("Range", null, typeof(Collider), typeof(ActiveObjectInRange));
		GameObject enemy = Make("Enemy", null, typeof(Collider), typeof(NavMeshAgent), typeof(BehaviorTree), typeof(Animator));
		enemy.tag = "Enemy";
		enemy.GetComponent<BehaviorTree>().enabled = enemy.GetComponent<NavMeshAgent>().enabled = enemy.GetComponent<Animator>().enabled = false;
		// Each of the enemy's BehaviorTree, NavMeshAgent and Animator is switched on when it
		// enters the range and off again when it leaves.
		EngineHost.Enter(range, enemy);
		Assert.True(enemy.GetComponent<BehaviorTree>().enabled && enemy.GetComponent<NavMeshAgent>().enabled && enemy.GetComponent<Animator>().enabled);
		EngineHost.Exit(range, enemy);
		Assert.False(enemy.GetComponent<BehaviorTree>().enabled || enemy.GetComponent<NavMeshAgent>().enabled || enemy.GetComponent<Animator>().enabled);
	}

	[Fact]
	public void LabelsAndBillboards_TurnToTheCameraWhileSeen()
	{
		GameObject camera = Make("Camera", null, typeof(Camera));
		camera.tag = "MainCamera";
		camera.transform.position = new Vector3(0, 0, 10);
		camera.transform.rotation = Quaternion.Euler(0, 30, 0);
		GameObject animal = Make("Animal", null, typeof(BecameVisible), typeof(MeshRenderer));
		GameObject label = Make("Label", animal);
		animal.GetComponent<BecameVisible>().nameText = Make("Name", label, typeof(MeshRenderer)).GetComponent<MeshRenderer>();
		GameObject board = Make("Board", null, typeof(CameraFacingBillboard));
		// One frame is stepped before the animal becomes visible.
		EngineHost.Step();
		EngineHost.SetVisible(animal, true);
		EngineHost.Step();
		Assert.True(animal.GetComponent<BecameVisible>().nameText.enabled);
		// The camera sits at z 10 from the label at the origin, so facing it gives a forward of
		// (0, 0, 1). The billboard instead copies the camera's own forward.
		Assert.Equal(new Vector3(0, 0, 1), label.transform.forward);
		Assert.Equal(camera.transform.forward, board.transform.forward);
		EngineHost.SetVisible(animal, false);
		camera.transform.position = new Vector3(10, 0, 0);
		EngineHost.Step();
		Assert.False(animal.GetComponent<BecameVisible>().nameText.enabled);
		// While unseen, the label keeps (0, 0, 1) even though the camera has moved to (10, 0, 0).
		Assert.Equal(new Vector3(0, 0, 1), label.transform.forward);
	}
}
