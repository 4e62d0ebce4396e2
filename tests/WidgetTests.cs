/*
 * Builds small scenes by hand and checks standalone behaviours one at a time: the minimap, the
 * health bar widget, UI cross-fades, carrying a body, a few small helpers, the main menu and a
 * dinosaur animation rig. Most tests wire components with Make and set their public fields
 * directly, then step the engine host and assert on transforms, alphas, animator parameters or
 * flags.
 */
using System.Reflection;
using BehaviorDesigner.Runtime;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class WidgetTests : GameTest
{
	[Fact]
	public void Minimap_BlipsSitAtWorldOver1200TimesTheMapAndTheArrowTurns()
	{
		GameObject player = Make("T-Rex", null);
		player.tag = "Player";
		player.transform.position = new Vector3(300, 0, 600);
		player.transform.eulerAngles = new Vector3(0, 90, 0);
		GameObject scroll = Make("Scroll", null, typeof(ScrollRect));
		GameObject mapObject = Make("Map", scroll, typeof(RectTransform), typeof(LevelMap));
		LevelMap map = mapObject.GetComponent<LevelMap>();
		map.Map = (RectTransform)mapObject.transform;
		// A 600-wide map is used, so a world coordinate c is expected at c / 1200 * 600: the
		// player at x 300, z 600 gives a blip at (150, 300).
		map.Map.rect = new Rect(0, 0, 600, 600);
		map.TerrainObject = Make("Terrain", null).transform;
		// Every public LevelMap field still unset gets a fresh object named after the field.
		// Fields of type RectTransform are parented under the map object; every other field gets
		// an object with no parent.
		foreach (FieldInfo field in typeof(LevelMap).GetFields())
			if (field.GetValue(map) == null)
				field.SetValue(map, Make(field.Name, field.FieldType == typeof(RectTransform) ? mapObject : null, typeof(RectTransform)).transform);
		Make("Arrow", map.PlayerBlip.gameObject, typeof(RectTransform));
		map.BoarArea.position = new Vector3(120, 0, 240);
		GameObject rap = Make("RapArea", null);
		rap.tag = "Area";
		rap.transform.position = new Vector3(600, 0, 1200);

		EngineHost.Step();
		Assert.Equal(new Vector3(150, 300, 0), map.PlayerBlip.localPosition);
		// A player yaw of 90 degrees is expected to turn the arrow to z 270, which is the heading
		// mirrored for the UI's opposite rotation direction.
		Assert.Equal(new Vector3(0, 0, 270), map.PlayerBlip.GetChild(0).localEulerAngles);
		// Objects tagged "Area" get blips by the same scale: (600, 1200) maps to (300, 600), and
		// the boar area's (120, 240) maps to (60, 120).
		Assert.Equal(new Vector3(300, 600, 0), map.RapBlip.localPosition);
		Assert.Equal(new Vector3(60, 120, 0), map.BoarBlip.localPosition);
		Assert.Equal(0.5f, scroll.GetComponent<ScrollRect>().verticalNormalizedPosition);

		player.transform.position = new Vector3(300, 0, 0);
		EngineHost.Step();
		Assert.Equal(new Vector3(150, 0, 0), map.PlayerBlip.localPosition);
		// Moving the player does not move the scroll view, which stays at 0.5.
		Assert.Equal(0.5f, scroll.GetComponent<ScrollRect>().verticalNormalizedPosition);
		// Re-enabling the map makes it recentre the scroll: a player z of 0 over 1200 gives 0,
		// just as z 600 gave 0.5 before.
		map.enabled = false;
		map.enabled = true;
		EngineHost.Step();
		Assert.Equal(0, scroll.GetComponent<ScrollRect>().verticalNormalizedPosition);
	}

	[Fact]
	public void HealthBarWidget_FillIsCurrentOverTotalAndPointsBelowTheCountShow()
	{
		HealthSystem bar = Make("Bar", null, typeof(HealthSystem)).GetComponent<HealthSystem>();
		bar.HealthBarFillImage = Make("Fill", null, typeof(Image)).GetComponent<Image>();
		bar.Points = new Image[3];
		for (int i = 0; i < 3; i++)
			bar.Points[i] = Make("Point", null, typeof(Image)).GetComponent<Image>();
		// A current health of 30 out of 120 gives a fill of 0.25; with a count of 2, the first two
		// of the three points are shown and the third has alpha 0.
		bar.SetReferanceHealth(120, 30, 3, 2);
		Assert.Equal(0.25f, bar.HealthBarFillImage.fillAmount);
		Assert.Equal(new[] { 1f, 1f, 0f }, System.Array.ConvertAll(bar.Points, p => p.canvasRenderer.GetAlpha()));
	}

	[Fact]
	public void UiFades_EveryFormSetsAlphasAndSwitchesButtons()
	{
		FadeInOut fade = Make("Fade", null, typeof(FadeInOut)).GetComponent<FadeInOut>();
		// The arrays hold null entries, and every CrossFade overload has to pass over them without
		// throwing.
		Text[] texts = { Make("Text", null, typeof(Text)).GetComponent<Text>(), null };
		Image[] images = { Make("Image", null, typeof(Image)).GetComponent<Image>() };
		Button[] buttons = { Make("Button", null, typeof(Button)).GetComponent<Button>(), null };
		fade.CrossFade(texts, 0.2f, 1);
		fade.CrossFade(images, 0.3f, 1);
		// The alphas are read right after each call, so the target alpha must already be on the
		// canvas renderer.
		Assert.Equal(0.2f, texts[0].canvasRenderer.GetAlpha());
		Assert.Equal(0.3f, images[0].canvasRenderer.GetAlpha());
		fade.CrossFade(buttons, 1, false);
		Assert.False(buttons[0].interactable || buttons[0].enabled);
		fade.CrossFade(texts, images, 0.4f, 1);
		Assert.Equal(0.4f, texts[0].canvasRenderer.GetAlpha());
		Assert.Equal(0.4f, images[0].canvasRenderer.GetAlpha());
		fade.CrossFade(texts, images, buttons, 1, 1, true);
		Assert.True(buttons[0].interactable && buttons[0].enabled);
		Assert.Equal(1, texts[0].canvasRenderer.GetAlpha());
		Assert.Equal(1, images[0].canvasRenderer.GetAlpha());
	}

	[Fact]
	public void CarryABody_ItHangsFromThePlayerWhoSneaksAndADroppedCubWakes()
	{
		StartGame();
		GameObject body = Spawn("WolfPrefabsRagdoll/Cub");
		GameObject grab = Make("CubGrab", null, typeof(GrabObject), typeof(Animator));
		GrabObject carry = grab.GetComponent<GrabObject>();
		carry.PlayerObject = body;
		carry.ObjectAnimator = grab.GetComponent<Animator>();
		carry.GrabJoin = Make("Joint", null, typeof(CharacterJoint)).GetComponent<CharacterJoint>();
		carry.PelvisisJoint = Make("Pelvis", null, typeof(CharacterJoint)).GetComponent<CharacterJoint>();
		carry.PelvisisObject = carry.PelvisisJoint.gameObject;
		// JoinObject hangs the cub on the player through GrabJoin. The cub keeps no transform
		// parent, and its brain and capsule collider are switched off while the player is forced
		// into sneaking.
		carry.JoinObject();
		Assert.Equal(new Vector3(100, 1, 201.5f), body.transform.position);
		Assert.Null(body.transform.parent);
		Assert.Same(Player.GetComponent<Rigidbody>(), carry.GrabJoin.connectedBody);
		Assert.False(body.GetComponent<BehaviorTree>().enabled || body.GetComponent<CapsuleCollider>().enabled);
		Assert.True(Collision.isSneak);

		// UnJoinObject undoes each part: the pelvis joint is disconnected, the cub gets its
		// BehaviorTree and Animator back with a kinematic Rigidbody, the pelvis object is hidden
		// and sneaking ends.
		carry.UnJoinObject();
		Assert.Null(carry.PelvisisJoint.connectedBody);
		Assert.True(body.GetComponent<BehaviorTree>().enabled && body.GetComponent<Rigidbody>().isKinematic);
		Assert.True(body.GetComponent<Animator>().enabled);
		Assert.False(carry.PelvisisObject.activeSelf || Collision.isSneak);
	}

	[Fact]
	public void SmallBehaviours_DestroyMenusLowGraphicsMoveForwardAndPlayerStats()
	{
		Make("Gone", null, typeof(DestroyObject)).GetComponent<DestroyObject>().destroyTime = 1;
		GameObject[] menus = { Make("Menu1", null), Make("Menu2", null) };
		DisableMenus disable = Make("Menus", null, typeof(DisableMenus)).GetComponent<DisableMenus>();
		disable.allButtons = menus;
		// HideMenus toggles: the first call hides every menu and the second shows them all again.
		disable.HideMenus();
		Assert.False(menus[0].activeSelf || menus[1].activeSelf);
		disable.HideMenus();
		Assert.True(menus[0].activeSelf && menus[1].activeSelf);

		int memory = SystemInfo.systemMemorySize;
		// The memory size is read when LowGraphics is created. A value of 1499 hides the object
		// and 1500 leaves it active, and the real value is put back afterwards.
		SystemInfo.systemMemorySize = 1499;
		GameObject low = Make("Low", null, typeof(LowGraphics));
		SystemInfo.systemMemorySize = 1500;
		GameObject high = Make("High", null, typeof(LowGraphics));
		SystemInfo.systemMemorySize = memory;
		Assert.False(low.activeSelf);
		Assert.True(high.activeSelf);

		GameObject mover = Make("Mover", null, typeof(MoveForward));
		mover.transform.eulerAngles = new Vector3(0, 90, 0);
		Player animal = Make("Animal", null, typeof(Animator), typeof(Player)).GetComponent<Player>();
		animal.Health = 40;
		EngineHost.Run(1);
		Assert.NotNull(GameObject.Find("Gone"));
		// The mover is turned to yaw 90, so after one second it is 25 units along +x.
		Assert.Equal(new Vector3(25, 0, 0), mover.transform.position);
		// With destroyTime 1, the object still exists at 1 second and is gone by 1.04.
		EngineHost.Run(0.04f);
		Assert.Null(GameObject.Find("Gone"));
		Assert.Equal(40, animal.getHealth());
		Assert.Same(animal.GetComponent<Animator>(), animal.CharactorAnimator);
	}

	[Fact]
	public void MainMenu_ManagersOncePanelsSwitchedWolfTriggersAndEscapeQuits()
	{
		SceneBuilder.RegisterPrefabs();
		initManager menu = SceneBuilder.MainMenu().GetComponent<initManager>();
		// A second MainMenu build must not duplicate the persistent SoundManager or Manager
		// objects.
		SceneBuilder.MainMenu();
		Assert.Single(GameObject.FindGameObjectsWithTag("SoundManager"));
		Assert.Single(GameObject.FindGameObjectsWithTag("Manager"));
		menu.ShowReward();
		Assert.True(menu.DailyReward.activeSelf && !menu.MainMenu.activeSelf);
		menu.ShowMainMenu();
		Assert.True(menu.MainMenu.activeSelf && !menu.DailyReward.activeSelf);

		Assert.True(menu.MenuWolf.GetBool("Roar"));
		EngineHost.Run(9.9f);
		// The wolf has not rested by 9.9 seconds and has by 10.1.
		Assert.False(menu.MenuWolf.GetBool("Rest"));
		EngineHost.Run(0.2f);
		Assert.True(menu.MenuWolf.GetBool("Rest"));
		EngineHost.SetKey(KeyCode.Escape, true);
		EngineHost.Step();
		Assert.True(EngineHost.QuitRequested);
	}

	/// <summary>
	/// Walks the slash-separated path from root, reusing a child that already has the name or
	/// creating it, and returns the deepest bone; the two chains below share "Pachy/root" and
	/// create it once.
	/// </summary>
	static Transform Chain(Transform root, string path)
	{
		foreach (string bone in path.Split('/'))
			root = root.Find(bone) ?? Make(bone, root.gameObject).transform;
		return root;
	}

	[Fact]
	public void DinosaurRig_KeysSetParametersStatesMoveAndTurnItAndCuesPlaySounds()
	{
		GameObject rig = Make("Pachy", null, typeof(Animator), typeof(AudioSource), typeof(LODGroup), typeof(Rigidbody));
		// The rig stays inactive until its skin, eyes, clip and bones are set, so whatever runs on
		// activation finds them in place.
		rig.SetActive(false);
		Chain(rig.transform, "Pachy/root/tail0/tail1/tail2/tail3/tail4/tail5/tail6");
		Chain(rig.transform, "Pachy/root/spine0/spine1/spine2/spine3/neck0/neck1/neck2/head");
		Make("Body", rig, typeof(SkinnedMeshRenderer)).GetComponent<SkinnedMeshRenderer>().materials = new[] { new Material(), new Material() };
		pachy_cs pachy = rig.AddComponent<pachy_cs>();
		pachy.skin = new[] { new Texture() };
		pachy.eyes = new[] { new Texture() };
		pachy.Pachy1 = new AudioClip();
		rig.SetActive(true);
		Animator anim = rig.GetComponent<Animator>();

		// W sets State 1 and Alpha2 sets Idle 2; adding LeftShift and Mouse0 raises State to 2 and
		// sets Attack 1.
		EngineHost.SetKey(KeyCode.W, true);
		EngineHost.SetKey(KeyCode.Alpha2, true);
		EngineHost.Step();
		Assert.Equal(1, anim.GetInteger("State"));
		Assert.Equal(2, anim.GetInteger("Idle"));
		EngineHost.SetKey(KeyCode.LeftShift, true);
		EngineHost.SetKey(KeyCode.Mouse0, true);
		EngineHost.Step();
		Assert.Equal(2, anim.GetInteger("State"));
		Assert.Equal(1, anim.GetInteger("Attack"));
		Assert.Equal(-1, rig.GetComponent<LODGroup>().forcedLevel);

		// Forcing the walk state must move the rig forward along +z, and holding D must turn it to
		// a positive yaw.
		anim.Play("Pachy|Walk");
		EngineHost.Run(0.2f);
		Assert.True(rig.transform.position.z > 0);
		EngineHost.SetKey(KeyCode.D, true);
		EngineHost.Run(0.5f);
		Assert.True(rig.transform.eulerAngles.y > 0);

		// The played list is cleared first, so only sounds cued by the StandB state are compared.
		rig.GetComponent<AudioSource>().played.Clear();
		anim.Play("Pachy|StandB");
		EngineHost.Run(0.3f);
		Assert.Equal(new[] { pachy.Pachy1 }, rig.GetComponent<AudioSource>().played.ToArray());
	}
}
