/*
 * Drives the survival loop through the game host and checks results after whole seconds of
 * simulated time. The tests cover thirst and hunger falling, how they show on the top bars,
 * starvation killing the player or a partner, health regeneration and the death countdown text.
 */
using UnityEngine;
using Xunit;

public class SurvivalTests : GameTest
{
	[Fact]
	public void Survive_StatsFallOnTheirTimersShowOnTheBarsAndHungerKills()
	{
		StartGame();
		PlayerSelectionSystem top = GameObject.Find("TopStats").GetComponent<PlayerSelectionSystem>();
		// After 1.3 seconds each stat is expected to have lost exactly one 0.01 step from 9, and
		// the top bar's fill is that value over a maximum of 9.
		EngineHost.Run(1.3f);
		Assert.Equal(8.99f, Stats.CurrentThirst, 4);
		Assert.Equal(8.99f, Stats.CurrentHunger, 4);
		Assert.Equal(8.99f, Stats.PlayerStatsHandler.CurrentThirst, 4);
		Assert.Equal(8.99f / 9, top.Thirst.fillAmount, 4);

		// The arguments are thirst, hunger and a third stat, as the assertions below show; a
		// hunger of 0.4 must enable only the hunger bar's Animator.
		Stats.setCurrentStatusForStats(9, 0.4f, 9);
		EngineHost.Step();
		Assert.True(top.Hunger.transform.parent.GetComponent<Animator>().enabled);
		Assert.False(top.Thirst.transform.parent.GetComponent<Animator>().enabled);

		Stats.setCurrentStatusForStats(9, 0, 9);
		EngineHost.Step();
		Assert.True(Player.GetComponent<Controller>().IsDeath);
		Assert.True(Player.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Death"));
		Assert.NotNull(GameObject.Find("Revive(Clone)"));
	}

	[Fact]
	public void Survive_StepsDoubleBelowHalfStaminaOrThirstAndAPartnerDiesWithoutRevive()
	{
		StartGame();
		// With thirst 3 and the third stat 4, both below half of 9, the same 1.3 seconds must take
		// 0.02 off thirst and off hunger instead of 0.01.
		Stats.setCurrentStatusForStats(3, 9, 4);
		EngineHost.Run(1.3f);
		Assert.Equal(3.98f, Stats.CurrentThirst, 4);
		Assert.Equal(8.98f, Stats.CurrentHunger, 4);

		GameObject partner = Spawn("TRexNPCPrefabs/T-RexPartner");
		GameObject other = Spawn("TRexNPCPrefabs/T-RexPartner");
		// Only the partner starves here: the player's health bar stays full and no revive panel is
		// spawned.
		partner.GetComponent<PlayerStatsSystem>().setCurrentStatusForStats(9, 0, 9);
		EngineHost.Step();
		Assert.Equal("Untagged", partner.tag);
		Assert.False(partner.GetComponent<NavMeshAgent>().enabled);
		Assert.Equal(0, partner.GetComponent<PlayerStatsSystem>().PlayerStatsHandler.CurrentHealth);
		Assert.Equal(1, GameObject.Find("TopStats").GetComponent<PlayerSelectionSystem>().Health.fillAmount);
		Assert.Null(GameObject.Find("Revive(Clone)"));
	}

	[Fact]
	public void HealthAndDeathCountdown_HealthClimbsToMaxAndADeadRowCountsDown()
	{
		StartGame();
		PlayerHealthSystem row = Stats.PlayerStatsHandler;
		row.setHealth(50, 100);
		// Starting from 50 of 100, 1.05 seconds must add 0.02, to 50.02.
		EngineHost.Run(1.05f);
		Assert.Equal(50.02f, row.CurrentHealth, 3);
		// Starting from 99.995, regeneration must stop at exactly 100 rather than overshoot.
		row.setHealth(99.995f, 100);
		EngineHost.Run(0.6f);
		Assert.Equal(100, row.CurrentHealth);

		Player.GetComponent<Controller>().IsDeath = true;
		EngineHost.Step();
		// The countdown starts at "15", reads "10" after another 5.1 seconds, and is blank after a
		// further 8.
		Assert.Equal("15", row.DeathTimerText.text);
		EngineHost.Run(5.1f);
		Assert.Equal("10", row.DeathTimerText.text);
		EngineHost.Run(8);
		Assert.Equal(string.Empty, row.DeathTimerText.text);
	}

	[Fact]
	public void HealthAndDeathCountdown_NoHealthNoRegeneration()
	{
		StartGame();
		Stats.PlayerStatsHandler.setHealth(0, 100);
		EngineHost.Run(1);
		Assert.Equal(0, Stats.PlayerStatsHandler.CurrentHealth);
	}
}
