// The host's part: builds what the game's scenes and prefabs hold in the editor, only what the
// scripts look up, with blank art. Scene objects are made inactive and activated together at the
// end, as a scene load wakes them; a prefab is made inactive and Instantiate activates it.
using System;
using System.Collections.Generic;
using BehaviorDesigner.Runtime;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Utility;

public static class SceneBuilder
{
	/// <summary>
	/// Scene roots made since the last Load, waiting to be activated together. Prefab objects and
	/// AllAnimals are made through Inactive alone and never enter this list.
	/// </summary>
	static readonly List<GameObject> roots = new List<GameObject>();

	/// <summary>
	/// SetParent with worldPositionStays false keeps the new child's local values, so it sits at
	/// its parent's origin until positioned. A child made active still stays inactive in the
	/// hierarchy while its root is inactive.
	/// </summary>
	public static GameObject Make(string name, GameObject parent, params Type[] components)
	{
		GameObject go = new GameObject(name, components);
		if (parent != null)
			go.transform.SetParent(parent.transform, false);
		return go;
	}

	static GameObject Inactive(string name, string tag, params Type[] components)
	{
		GameObject go = new GameObject(name);
		// Deactivated before any component is added, so the components' Awake and OnEnable wait
		// until the object is activated.
		go.SetActive(false);
		go.tag = tag;
		foreach (Type type in components)
			go.AddComponent(type);
		return go;
	}

	static GameObject Root(string name, string tag, params Type[] components)
	{
		GameObject go = Inactive(name, tag, components);
		roots.Add(go);
		return go;
	}

	static GameObject Ui(string name, GameObject parent, params Type[] components)
	{
		// UI elements need a RectTransform in place of the plain Transform, so one is added to
		// every list.
		List<Type> types = new List<Type>(components) { typeof(RectTransform) };
		return Make(name, parent, types.ToArray());
	}

	static Text Label(GameObject parent)
	{
		return Ui("Text", parent, typeof(Text)).GetComponent<Text>();
	}

	static Vector3 At(float x, float z) { return new Vector3(x, 0, z); }

	/// <summary>
	/// Activates the roots in creation order, so their Awake calls run in that order. Clearing the
	/// list keeps the next scene from reactivating the menu's roots.
	/// </summary>
	static void Load()
	{
		foreach (GameObject root in roots)
			root.SetActive(true);
		roots.Clear();
	}

	/// <summary>A fresh run of the game with its saves in the given folder: the main menu, then the
	/// gameplay scene, up to the first frame.</summary>
	public static void StartGame(string saveFolder)
	{
		EngineHost.Reset();
		Application.persistentDataPath = saveFolder;
		// Registered before any scene is built, so Resources.Load calls made while the scenes wake
		// find their prefabs.
		RegisterPrefabs();
		GameObject menu = MainMenu();
		// One frame for the menu's scripts before the menu is destroyed. Objects those scripts
		// created outside the menu's hierarchy are not destroyed with it.
		EngineHost.Step();
		UnityEngine.Object.Destroy(menu);
		Gameplay();
		// The gameplay scene's first frame, in which the Start methods of the scripts woken by
		// Load run.
		EngineHost.Step();
	}

	public static GameObject MainMenu()
	{
		GameObject menu = Root("MainMenu", "Untagged", typeof(Animator));
		initManager init = menu.AddComponent<initManager>();
		init.MainMenu = Make("Menu", menu);
		init.DailyReward = Make("DailyReward", menu);
		// Made active by Make, then hidden, so the daily reward starts closed.
		init.DailyReward.SetActive(false);
		init.MenuWolf = menu.GetComponent<Animator>();
		Load();
		return menu;
	}

	public static void Gameplay()
	{
		// Made first, so PlyerSaveData.Start loads the prefs and spawns the pack before the HUD's
		// scripts start, as the project's script execution order has it.
		GameObject level = Root("LevelManager", "LevelManager", typeof(QualitySetting), typeof(LevelManager), typeof(PlyerSaveData));
		// Made second, so the HUD's scripts wake after LevelManager's.
		GameObject hud = Hud();

		// Den IDs are strings. The home den's transform becomes PlayerStartPosition below.
		GameObject home = Den("StartPosition", "1", "Home Den", At(100, 200));
		Den("DenArea4", "2", "River Den", At(300, 450));

		// Woken by PlyerSaveData.Start. The wild T-Rexes are enemies until they join the pack.
		GameObject allAnimals = Inactive("AllAnimals", "Untagged");
		// Made active under the inactive AllAnimals. Wild activates its rex itself, since Rex
		// returns an inactive object, so every animal wakes when AllAnimals is activated.
		Enemy("Raptor", allAnimals);
		Wild("Wild T-Rex", false, allAnimals);
		Wild("Wild Female T-Rex", true, allAnimals);

		// Found by path under the HUD, so the panel must keep the name "DenStatsPanel".
		level.GetComponent<LevelManager>().DenStats = hud.transform.Find("DenStatsPanel").gameObject;
		level.GetComponent<PlyerSaveData>().PlayerStartPosition = home.transform;
		level.GetComponent<PlyerSaveData>().AllAnimals = allAnimals;

		// The MainCamera tag lets Camera.main find this camera when setPartnerOrPlayer sets the
		// SmoothFollow target.
		Root("Main Camera", "MainCamera", typeof(Camera), typeof(SmoothFollow));
		Root("UniStorm", "UniStorm", typeof(UniStormMobileWeatherSystem_C));
		GameObject tutorial = Root("TutorialManager", "TutorialManager", typeof(TutorialManager));
		tutorial.GetComponent<TutorialManager>().Tutorial = Make("Tutorial", tutorial);
		tutorial.GetComponent<TutorialManager>().Tutorial.SetActive(false);

		GameObject effects = Root("Effects", "Untagged", typeof(EffectReferance));
		// EffectReferance looks effects up by name, so "DustStorm" is the name ShowEffect and
		// HideEffect expect. The effect starts hidden.
		effects.GetComponent<EffectReferance>().Effects = new[] { Make("DustStorm", effects) };
		effects.GetComponent<EffectReferance>().Effects[0].SetActive(false);

		// Matched by name through Cub.WalkAreaName. With the area at (120, 0, 220), Point1 sits at
		// (125, 0, 220) and Point2 at (120, 0, 225).
		GameObject cubArea = Root("Cub Area", "Area");
		cubArea.transform.position = At(120, 220);
		Make("Point1", cubArea).transform.localPosition = At(5, 0);
		Make("Point2", cubArea).transform.localPosition = At(0, 5);

		// The triggers PlayerCollisionSystem reacts to, each named after its tag but the pickups.
		foreach (string tag in new[] { "Water", "Skull", "InvincibleShield", "SneakArea", "Graveyard", "JumpPosition", "Egg" })
			Root(tag, tag, typeof(Collider)).GetComponent<Collider>().isTrigger = true;
		// These three pickups are tagged differently from their names and keep isTrigger false.
		Root("PowerAttackPickup", "PowerAttack", typeof(Collider));
		Root("ElectricAttackPickup", "ElectricAttack", typeof(Collider));
		Root("Carcass", "Dead", typeof(Collider));
		GameObject ribcage = Root("Ribcage", "Ribcage", typeof(Collider), typeof(RibcageController));
		for (int i = 1; i <= 3; i++)
			Make("Meat" + i, ribcage);

		Load();
	}

	/// <summary>
	/// The DenArea tag is what GameManager.LoadDataAfterUserPrefLoad searches for when it calls
	/// each den's Call_At_Start.
	/// </summary>
	static GameObject Den(string name, string id, string denName, Vector3 position)
	{
		GameObject den = Root(name, "DenArea", typeof(Collider), typeof(DenScript));
		den.transform.position = position;
		den.GetComponent<DenScript>().DenID = id;
		den.GetComponent<DenScript>().DenName = denName;
		return den;
	}

	static void Enemy(string name, GameObject parent)
	{
		GameObject enemy = Make(name, parent, typeof(Animator), typeof(NavMeshAgent), typeof(BehaviorTree), typeof(Collider), typeof(Player));
		enemy.tag = "Enemy";
		enemy.GetComponent<Player>().Health = 30;
		enemy.GetComponent<Player>().damge = 5;
		enemy.GetComponent<Player>().speed = 4;
	}

	/// <summary>
	/// PlayerStatsSystem starts disabled; the JoinClan case enables it and calls its Awake when the
	/// rex joins.
	/// </summary>
	static void Wild(string name, bool isFemale, GameObject parent)
	{
		GameObject wild = Rex(name, "JoinClan", false);
		wild.GetComponent<Controller>().IsEnemy = true;
		wild.GetComponent<Controller>().isFemale = isFemale;
		wild.GetComponent<PlayerStatsSystem>().enabled = false;
		wild.transform.SetParent(parent.transform, false);
		wild.SetActive(true);
	}

	static GameObject Hud()
	{
		GameObject hud = Root("InGameHud", "InGameHud", typeof(CanvasGroup), typeof(UIReferenceManager), typeof(ControllerUi), typeof(CurrentPower));
		Ui("PlayerStatsArea", hud);

		GameObject top = Ui("TopStats", hud, typeof(PlayerSelectionSystem));
		PlayerSelectionSystem selection = top.GetComponent<PlayerSelectionSystem>();
		selection.Speed = Bar("Speed", top);
		selection.Health = Bar("Health", top);
		selection.Hunger = Bar("Hunger", top);
		selection.Thirst = Bar("Thirst", top);
		// LevelManager.IncreaseInXp finds "Level" by name and writes the Text under it, so this
		// name must stay unique.
		Label(Ui("Level", hud));

		// Shown at first: the attack, sprint and special-attack buttons; the rest wait for a trigger.
		GameObject buttons = Ui("Buttons", hud);
		List<GameObject> all = new List<GameObject>();
		foreach (string name in new[] { "Attack", "Sprint", "PowerAttack", "ElectricAttack", "PowerAttackLock", "ElectricAttackLock",
			"Eat", "FoodStore", "Drink", "Mate", "Pee", "Sleep", "DenStats", "JoinClan", "Sneak", "Feed" })
		{
			GameObject button = Ui(name, buttons, typeof(Button));
			Label(button);
			// True while the list holds fewer than six buttons, so the first six names, from
			// Attack to ElectricAttackLock, start shown and Eat onward starts hidden.
			button.SetActive(all.Count < 6);
			all.Add(button);
		}
		hud.GetComponent<UIReferenceManager>().Buttons = all.ToArray();
		CurrentPower power = hud.GetComponent<CurrentPower>();
		power.PowerAttack = power.ElectricAttack = true;
		// Indexes 2 and 3 are PowerAttack and ElectricAttack by the order of the names above;
		// reordering that list would point these fields at other buttons.
		power.PowerAttackButton = all[2].GetComponent<Button>();
		power.ElectricAttackButton = all[3].GetComponent<Button>();

		Label(Ui("DenStatsPanel", hud));
		GameObject egg = Ui("EggPanel", hud, typeof(CanvasGroup), typeof(EggInformationManager));
		// The egg panel starts transparent until EggInformationManager.SwitchState sets the alpha
		// to 1.
		egg.GetComponent<CanvasGroup>().alpha = 0;
		egg.GetComponent<EggInformationManager>().EggPanel = egg.GetComponent<CanvasGroup>();
		egg.GetComponent<EggInformationManager>().Message = Label(egg);
		return hud;
	}

	// A top bar: its fill image inside a holder whose Animator blinks it and whose CanvasGroup fades it.
	static Image Bar(string name, GameObject parent)
	{
		GameObject holder = Ui(name, parent, typeof(Animator), typeof(CanvasGroup));
		holder.GetComponent<Animator>().enabled = false;
		return Ui("Fill", holder, typeof(Image)).GetComponent<Image>();
	}

	/// <summary>A pack member as the T-Rex prefabs hold it, inactive.</summary>
	public static GameObject Rex(string name, string tag, bool isPlayer)
	{
		GameObject rex = Inactive(name, tag, typeof(Animator), typeof(Rigidbody), typeof(CapsuleCollider), typeof(NavMeshAgent), typeof(BehaviorTree),
			typeof(Controller), typeof(PlayerStatsSystem), typeof(PlayerCollisionSystem));
		Controller controller = rex.GetComponent<Controller>();
		controller.speed = 6;
		controller.damge = 10;
		controller.Health = 100;
		controller.isActive = isPlayer;
		rex.GetComponent<PlayerStatsSystem>().isActivePlayer = isPlayer;
		// Only a partner runs its NavMeshAgent and BehaviorTree, matching what setPartnerOrPlayer
		// sets when the controlled member changes.
		rex.GetComponent<NavMeshAgent>().enabled = rex.GetComponent<BehaviorTree>().enabled = !isPlayer;

		// Controller.BodyRenderer finds "TRex_HP" and setPartnerOrPlayer finds "FollowTarget" by
		// name, so both names must stay as they are.
		Make("TRex_HP", rex, typeof(SkinnedMeshRenderer));
		Make("FollowTarget", rex);
		Make("DragPoint", rex).transform.localPosition = new Vector3(0, 1, 1.5f);
		PlayerCollisionSystem collision = rex.GetComponent<PlayerCollisionSystem>();
		collision.invincibleShield = Make("Shield", rex, typeof(MeshRenderer)).GetComponent<MeshRenderer>();
		collision.waterEffect = Make("WaterEffect", rex);
		Make("Splash", collision.waterEffect);
		collision.waterEffect.SetActive(false);
		return rex;
	}

	/// <summary>
	/// The PopUp tag is what Program.OpenPopup searches for. Only popups made with closesItself get
	/// a DestroyObject with a destroyTime of 2; the others get none.
	/// </summary>
	static GameObject Popup(string name, bool closesItself)
	{
		GameObject popup = Inactive(name, "PopUp", typeof(PopUp));
		if (closesItself)
			popup.AddComponent<DestroyObject>().destroyTime = 2;
		return popup;
	}

	/// <summary>
	/// Each key is the path the game's Resources.Load calls use. For example, PopUp.Buy loads
	/// "UI/Purchase Successfully" and "UI/ShortOfCoins", so a changed key must change on both
	/// sides.
	/// </summary>
	public static void RegisterPrefabs()
	{
		EngineHost.RegisterPrefab("Level/SoundManager", () =>
		{
			GameObject sound = Inactive("SoundManager", "SoundManager", typeof(AudioSource), typeof(SoundManager));
			SoundManager manager = sound.GetComponent<SoundManager>();
			manager.Source = sound.GetComponent<AudioSource>();
			// PopUp.Buy plays "Click" through playGameEffectSound, so that clip name must stay in
			// GameEffects.
			manager.GameEffects = new[] { new AudioClip { name = "PowerUp" }, new AudioClip { name = "Click" } };
			manager.AnimalSounds = new[] { new AudioClip { name = "Water" } };
			return sound;
		});
		EngineHost.RegisterPrefab("Level/GameManager", () => Inactive("GameManager", "Manager", typeof(GameManager)));
		// Tagged Player, so GameObject.FindWithTag("Player") returns this member.
		EngineHost.RegisterPrefab("Prefabs/PlayerT-Rex", () => Rex("T-Rex", "Player", true));
		EngineHost.RegisterPrefab("TRexNPCPrefabs/T-RexPartner", () => Rex("T-RexPartner", "PlayerPartner", false));
		EngineHost.RegisterPrefab("WolfPrefabsRagdoll/WolfFemalePartner", () =>
		{
			GameObject female = Rex("FemalePartner", "PlayerPartner", false);
			female.GetComponent<Controller>().isFemale = true;
			return female;
		});
		EngineHost.RegisterPrefab("WolfPrefabsRagdoll/Cub", () =>
		{
			// The PlayerStatsSystem is marked as a cub's. WalkAreaName must equal the "Cub Area"
			// root's name.
			GameObject cub = Inactive("Cub", "Untagged", typeof(Animator), typeof(Rigidbody), typeof(CapsuleCollider), typeof(BehaviorTree), typeof(Cub), typeof(PlayerStatsSystem));
			cub.GetComponent<Cub>().WalkAreaName = "Cub Area";
			cub.GetComponent<Cub>().AreaList = new SharedGameObjectList();
			cub.GetComponent<PlayerStatsSystem>().isCub = true;
			return cub;
		});
		EngineHost.RegisterPrefab("UIPrefabs/Player1", () =>
		{
			GameObject row = Inactive("Player1", "Untagged", typeof(PlayerHealthSystem));
			PlayerHealthSystem health = row.GetComponent<PlayerHealthSystem>();
			health.LionName = Label(Ui("Name", row));
			health.DeathTimerText = Label(Ui("DeathTimer", row));
			health.DeleteButton = Ui("Delete", row, typeof(Button));
			health.CurrentHealth = health.MaxHealth = 100;
			return row;
		});
		EngineHost.RegisterPrefab("UIPrefabs/Cub", () => Inactive("CubRow", "Untagged"));
		EngineHost.RegisterPrefab("UIPrefabs/GetPoints", () =>
		{
			GameObject points = Inactive("GetPoints", "Untagged");
			Label(points);
			return points;
		});
		EngineHost.RegisterPrefab("UI/Revive", () => Popup("Revive", false));
		EngineHost.RegisterPrefab("UI/Purchase Successfully", () => Popup("Purchase Successfully", true));
		EngineHost.RegisterPrefab("UI/ShortOfCoins", () => Popup("ShortOfCoins", true));
		EngineHost.RegisterPrefab("UI/BuyPowerAttack", () => Popup("BuyPowerAttack", false));
		EngineHost.RegisterPrefab("UI/Buy", () => Popup("Buy", false));
	}
}
