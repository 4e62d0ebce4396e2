/*
 * Covers progress features in a started game: buying attack charges with gems, quests, XP and
 * levels, the HUD's attack counters, the colour shop, the rating popup and quality settings. Tests
 * build any UI a feature needs with Make, act on components directly or through the HUD, and use
 * EngineHost.Run to reach popup delays.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ProgressTests : GameTest
{
	/// <summary>
	/// Two presses use both power charges. While the Revive popup is open, the buy popup does not
	/// appear even after 1.1 s; once Revive is destroyed, it appears within 1.1 s. Buy spends all 5
	/// starting gems on one charge, hides the lock and replaces the buy popup with a success one.
	/// </summary>
	[Fact]
	public void BuyAnAttack_ThePopupWaitsForTheOpenOneThenSellsACharge()
	{
		StartGame();
		Press("PowerAttack");
		Press("PowerAttack");
		Spawn("UI/Revive");
		Hud.GetComponent<ControllerUi>().OnLockButtonPress("PowerAttackLock");
		EngineHost.Run(1.1f);
		Assert.Null(GameObject.Find("BuyPowerAttack(Clone)"));
		Object.Destroy(GameObject.Find("Revive(Clone)"));
		EngineHost.Run(1.1f);
		PopUp popup = GameObject.Find("BuyPowerAttack(Clone)").GetComponent<PopUp>();
		Assert.True(popup.BuyPowerAttack);

		popup.OnButtonPress("Buy");
		EngineHost.Step();
		Assert.Equal(0, UserPrefs.Gems);
		Assert.Equal(1, UserPrefs.PowerAttack);
		Assert.False(Shown("PowerAttackLock"));
		Assert.NotNull(GameObject.Find("Purchase Successfully(Clone)"));
		Assert.Null(GameObject.Find("BuyPowerAttack(Clone)"));
	}

	/// <summary>
	/// With 4 gems, the electric lock opens the shared Buy popup. Buy changes neither the gems nor
	/// the charge count of 2 and shows ShortOfCoins, and Close removes both popups within 2.1 s.
	/// </summary>
	[Fact]
	public void BuyAnAttack_TooFewGemsBuyNothingAndElectricOpensBuy()
	{
		StartGame();
		UserPrefs.Gems = 4;
		Hud.GetComponent<ControllerUi>().OnLockButtonPress("ElectricAttackLock");
		PopUp popup = GameObject.Find("Buy(Clone)").GetComponent<PopUp>();
		Assert.True(popup.BuyElectricAttack && !popup.BuyPowerAttack);
		popup.OnButtonPress("Buy");
		Assert.Equal(4, UserPrefs.Gems);
		Assert.Equal(2, UserPrefs.ElectricAttack);
		Assert.NotNull(GameObject.Find("ShortOfCoins(Clone)"));
		popup.OnButtonPress("Close");
		EngineHost.Run(2.1f);
		Assert.Null(GameObject.Find("Buy(Clone)"));
		Assert.Null(GameObject.Find("ShortOfCoins(Clone)"));
	}

	/// <summary>
	/// The children are made in this order so that GetComponentsInChildren, which walks depth
	/// first, yields description, prize and number in that order.
	/// </summary>
	static GameObject Mission(string name)
	{
		GameObject mission = Make(name, null);
		Make("Discription", mission, typeof(Text));
		GameObject data = Make("Data", mission);
		Make("Prize", data, typeof(Text));
		Make("Number", data, typeof(Text));
		return mission;
	}

	static string[] Texts(GameObject mission)
	{
		return System.Array.ConvertAll(mission.GetComponentsInChildren<Text>(), t => t.text);
	}

	/// <summary>
	/// One skull check leaves 2 of 3 to go, shown as Number. The third check pays 150 XP, counts
	/// one finished quest and puts InvincibleShield in the first task slot, which survives a
	/// restart.
	/// </summary>
	[Fact]
	public void Quests_ChecksCountDownAndAFinishedQuestPaysAndLeaves()
	{
		StartGame();
		QuestManager quests = SingletonForScripts<QuestManager>.Instance;
		QuestStats panel = Make("Quests", null, typeof(QuestStats)).GetComponent<QuestStats>();
		panel.Mission1 = Mission("Task");
		panel.Mission2 = Mission("Kill");
		panel.Mission3 = Mission("Eat");
		quests.TaskQuestCheck("SkullCollect");
		panel.UpdateTast();
		Assert.Equal(new[] { "Collect 3 skulls", "150 XP", "2" }, Texts(panel.Mission1));
		Assert.Equal(new[] { "Kill 2 raptors", "200 XP", "2" }, Texts(panel.Mission2));
		Assert.Equal(new[] { "Eat a whole ribcage", "100 XP", "1" }, Texts(panel.Mission3));

		quests.TaskQuestCheck("SkullCollect");
		quests.TaskQuestCheck("SkullCollect");
		Assert.Equal(150, UserPrefs.CurrentLevelXP);
		Assert.Equal(1, UserPrefs.QuestCompleted);
		Assert.Equal("InvincibleShield", quests.TaskObj[0].Name);
		Restart();
		Assert.Equal("InvincibleShield", SingletonForScripts<QuestManager>.Instance.TaskObj[0].Name);
		Assert.Equal(1, UserPrefs.QuestCompleted);
	}

	/// <summary>
	/// Raptor (2) counts for the raptor kill quest because it contains the name, so that count
	/// drops from 2 to 1. Carcass leaves the ribcage eat quest at 1, Home Den changes nothing, and
	/// all 8 quests remain.
	/// </summary>
	[Fact]
	public void Quests_NamesMatchByContainmentAndOthersCountNothing()
	{
		StartGame();
		QuestManager quests = SingletonForScripts<QuestManager>.Instance;
		quests.KillQuestCheck("Raptor (2)");
		quests.EatQuestCheck("Carcass");
		quests.TaskQuestCheck("Home Den");
		Assert.Equal(1, quests.KillObjects[0].Number);
		Assert.Equal(1, quests.EatObj[0].EatNumber);
		Assert.Equal(8, quests.TaskObj.Count + quests.KillObjects.Count + quests.EatObj.Count);
	}

	[Fact]
	public void XpAndLevels_ALevelIsGainedAtItsXpShownAndSaved()
	{
		StartGame();
		LevelManager levels = GameObject.FindWithTag("LevelManager").GetComponent<LevelManager>();
		// 250 XP is not enough for a level. 100 more makes 350, which gains level 1 with 50
		// carried over, so that level cost 300. The label shows the level plus one, and
		// PreviewLabs.PlayerPrefs has the XP before any flush.
		levels.IncreaseInXp(250);
		Assert.Equal(0, UserPrefs.CurrentLevel);
		levels.IncreaseInXp(100);
		Assert.Equal(1, UserPrefs.CurrentLevel);
		Assert.Equal(50, UserPrefs.CurrentLevelXP);
		Assert.Equal("Lvl : 2", PanelText("Level").text);
		Assert.Equal(50, PreviewLabs.PlayerPrefs.GetFloat("CurrentLevelXP", 0));
		Restart();
		Assert.Equal("Lvl : 2", PanelText("Level").text);

		// At the last index of Constants.LevelXP, any amount of XP leaves the level there.
		UserPrefs.CurrentLevel = Constants.LevelXP.Length - 1;
		levels.IncreaseInXp(100000);
		Assert.Equal(Constants.LevelXP.Length - 1, UserPrefs.CurrentLevel);
	}

	[Fact]
	public void SpecialAttackCounts_ShownOnTheButtonsBlankAtZeroLockedWhenEmpty()
	{
		StartGame();
		Text power = Hud.transform.Find("Buttons/PowerAttack").GetComponentInChildren<Text>();
		Text electric = Hud.transform.Find("Buttons/ElectricAttack").GetComponentInChildren<Text>();
		EngineHost.Step();
		// Power charges start at 2. At zero, the text is blank and both the button and its lock
		// show; a pickup brings the count back to 1 and hides the lock.
		Assert.Equal("2", power.text);
		Press("PowerAttack");
		Press("PowerAttack");
		EngineHost.Run(0.1f);
		Assert.Equal(string.Empty, power.text);
		Assert.True(Shown("PowerAttack") && Shown("PowerAttackLock"));
		Assert.False(Shown("ElectricAttackLock"));
		Enter("ElectricAttackPickup");
		EngineHost.Step();
		Assert.Equal("3", electric.text);
		Enter("PowerAttackPickup");
		EngineHost.Step();
		Assert.Equal("1", power.text);
		Assert.False(Shown("PowerAttackLock"));
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void ColourShop_PreviewThenPayFiveGems()
	{
		StartGame();
		Make("ColorCamera", Player);
		ColorPicker picker = Make("Picker", null, typeof(ColorPicker)).GetComponent<ColorPicker>();
		picker.SetColor = Make("Swatch", null, typeof(Image)).GetComponent<Image>();
		// Setting the colour previews it on the body and the swatch without charging. Apply takes
		// the 5 starting gems and hides the ColorCamera child, ResetColor returns to white, and a
		// second Apply with 0 gems shows ShortOfCoins.
		picker.color = new Color(1, 0, 0);
		Assert.Equal(new Color(1, 0, 0), BodyColor(Player));
		Assert.Equal(new Color(1, 0, 0), picker.SetColor.color);
		picker.Apply();
		Assert.Equal(0, UserPrefs.Gems);
		Assert.NotNull(GameObject.Find("Purchase Successfully(Clone)"));
		Assert.False(Player.transform.Find("ColorCamera").gameObject.activeSelf);
		picker.ResetColor();
		Assert.Equal(Color.white, BodyColor(Player));

		picker.Apply();
		Assert.Equal(0, UserPrefs.Gems);
		Assert.NotNull(GameObject.Find("ShortOfCoins(Clone)"));
	}

	[Fact]
	public void RateTheGame_FourOrFiveStarsOpenTheReviewFewerCloseThePopup()
	{
		StartGame();
		GameObject popup = Spawn("UI/Revive");
		RateUs rate = popup.AddComponent<RateUs>();
		rate.Stars = new GameObject[5];
		for (int i = 0; i < 5; i++)
			Make("Full", rate.Stars[i] = Make("Star" + i, popup));
		// Four of the five stars light up. Between 1.9 and 2.1 s later, the rating is recorded,
		// the review URL is opened and the popup is closed.
		rate.SetStar(4);
		Assert.Equal(4, System.Array.FindAll(rate.Stars, s => s.transform.GetChild(0).gameObject.activeSelf).Length);
		EngineHost.Run(1.9f);
		Assert.False(UserPrefs.hasRated);
		EngineHost.Run(0.2f);
		Assert.True(UserPrefs.hasRated);
		Assert.Equal(Constants.ReviewURL, Application.lastOpenedURL);
		Assert.Null(GameObject.Find("Revive(Clone)"));

		popup = Spawn("UI/Revive");
		rate = popup.AddComponent<RateUs>();
		rate.Stars = new GameObject[0];
		SingletonForScripts<UIReferenceManager>.Instance.HideHud();
		// With fewer than four stars, here zero, the popup closes on the next frame and the hidden
		// HUD is back at alpha 1.
		rate.SetStar(0);
		EngineHost.Step();
		Assert.Null(GameObject.Find("Revive(Clone)"));
		Assert.Equal(1, Hud.GetComponent<CanvasGroup>().alpha);
	}

	[Fact]
	public void QualitySettings_ShadowsFollowTheSaveAndLevelsMapTo035()
	{
		StartGame();
		QualitySetting quality = GameObject.FindWithTag("LevelManager").GetComponent<QualitySetting>();
		UniStormMobileWeatherSystem_C storm = GameObject.Find("UniStorm").GetComponent<UniStormMobileWeatherSystem_C>();
		Assert.False(storm.shadowsDuringDay || storm.shadowsDuringNight || storm.shadowsLightning);
		// Shadows are off by default. With isShadow set, running Start again turns on all three of
		// the weather system's shadow flags.
		UserPrefs.isShadow = true;
		quality.Start();
		Assert.True(storm.shadowsDuringDay && storm.shadowsDuringNight && storm.shadowsLightning);

		// The Quality values serve as indexes 0 to 2 here. Low, Medium and High map to quality
		// levels 0, 3 and 5.
		int[] levels = new int[3];
		foreach (QualitySetting.Quality q in new[] { QualitySetting.Quality.Low, QualitySetting.Quality.Medium, QualitySetting.Quality.High })
		{
			quality.GameQuality = q;
			quality.setQuality();
			levels[(int)q] = QualitySettings.GetQualityLevel();
		}
		Assert.Equal(new[] { 0, 3, 5 }, levels);
	}
}
