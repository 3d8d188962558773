/*
 * Plays the level scene through the shared test host. Each test starts at the menu and issues
 * player commands with Run, such as taps, button presses, waits and tagged hits. It then asserts
 * on GUI texts, panel animators, enemy health and speed, camera effects and the reports the engine
 * collects. Prefs such as initMoney are seeded before "play" because the level reads them when it
 * loads.
 */
using System.Linq;
using UnityEngine;
using UnityStandardAssets.ImageEffects;
using Xunit;

public class LevelTests : Player
{
	[Fact]
	public void LevelStartsWithSavedMoneyOneChestAnAdAndWaveOne()
	{
		// The saved starting money must be set before play, since the level reads it on load.
		PlayerPrefs.SetInt("initMoney", 350);
		Run("play");
		Assert.Equal("MONEY: 350", Gui.money.text);
		Assert.Equal("LIFE 20", Gui.zivoty.text);
		Assert.Single(Gui.chesty, c => c.activeSelf);
		// The level start itself shows one ad, so later ad checks count from this one.
		Assert.True(Reported("ad Unity Ads"));
		Assert.Equal(new[] { "GIANT_RAT1", "TROLL2" }, Host.LiveEnemies().Select(m => m.name));
		// At the quality the menu leaves by default, neither detail object exists and bloom stays
		// off.
		Assert.True(Gui.detail[0] == null);
		Assert.False(Camera.main.GetComponent<BloomOptimized>().enabled);
	}

	[Fact]
	public void QualityPicksCameraEffectsAndDetail()
	{
		(string button, bool curves, bool detail0, bool detail1)[] levels = { ("normal", false, false, false), ("high", true, true, false), ("ultra", true, true, true) };
		// The quality buttons live on the menu, so each round reloads it first. Bloom is on at
		// every level, the colour curves and the first detail object from high up, and the second
		// detail object only at ultra.
		foreach (var level in levels)
		{
			LoadMenu();
			Run(level.button, "play");
			Assert.True(Camera.main.GetComponent<BloomOptimized>().enabled);
			Assert.Equal(level.curves, Camera.main.GetComponent<ColorCorrectionCurves>().enabled);
			Assert.Equal(level.detail0, Gui.detail[0] != null && Gui.detail[0].activeSelf);
			Assert.Equal(level.detail1, Gui.detail[1] != null && Gui.detail[1].activeSelf);
		}
	}

	[Fact]
	public void TappingAPlaceOpensItsPanelAndT1BuildsATower()
	{
		// Panel 0 is the build panel and panel 2 the upgrade panel, going by what each step opens.
		Run("play", "tap place1");
		Assert.True(Panel(0).GetBool("open"));
		Run("T1");
		// Play starts from the 300 written on first launch, so T1 costs 100: 300 - 100 = 200.
		Assert.Equal("MONEY: 200", Gui.money.text);
		Assert.Equal("T1 level 1", Place("place1").activeTower.name);
		Assert.True(Panel(2).GetBool("open"));
		Assert.False(Panel(0).GetBool("open"));
		// Tapping another place swaps the upgrade panel for the build panel. Closing clears the
		// selected object, and a place that has a tower opens the upgrade panel instead.
		Run("tap place2");
		Assert.True(Panel(0).GetBool("open"));
		Assert.False(Panel(2).GetBool("open"));
		Run("closeBuildButton");
		Assert.False(Panel(0).GetBool("open"));
		Assert.Null(Gui.ObjToChange);
		Run("tap place1");
		Assert.True(Panel(2).GetBool("open"));
	}

	[Fact]
	public void LockedOrUnpaidTowersAreNotBuilt()
	{
		PlayerPrefs.SetInt("initMoney", 150);
		// T2 is not built at all. T1 then takes 100 of the 150, and the 50 left cannot pay for a
		// second T1 at place2.
		Run("play", "tap place1", "T2");
		Assert.Null(Place("place1").activeTower);
		Run("T1", "tap place2", "T1");
		Assert.Null(Place("place2").activeTower);
		Assert.Equal("MONEY: 50", Gui.money.text);
	}

	[Fact]
	public void UpgradeUpToTheThirdLevelThenSell()
	{
		PlayerPrefs.SetInt("initMoney", 1000);
		// 1000 - 100 for T1 = 900, and two upgrades bring it to 650, so together they cost 250.
		Run("play", "tap place1", "T1", "upgradeTowerButton", "upgradeTowerButton");
		Assert.Equal("T1 level 3", Place("place1").activeTower.name);
		Assert.Equal("MONEY: 650", Gui.money.text);
		// An upgrade press at level 3 charges nothing and leaves the tower as it is.
		Run("upgradeTowerButton");
		Assert.Equal("MONEY: 650", Gui.money.text);
		// Selling raises 650 to 800, returning 150; it also removes the tower and closes the
		// upgrade panel.
		Run("sellTower");
		Assert.Equal("MONEY : 800", Gui.money.text);
		Assert.Null(Place("place1").activeTower);
		Assert.False(Panel(2).GetBool("open"));
	}

	[Fact]
	public void UpgradeIsDeniedWithASoundWhenMoneyIsShort()
	{
		PlayerPrefs.SetInt("initMoney", 150);
		// After the 100 for T1 only 50 is left, which cannot pay for the upgrade.
		Run("play", "tap place1", "T1", "upgradeTowerButton");
		Assert.True(Reported("sound deny"));
		Assert.Equal("T1 level 1", Place("place1").activeTower.name);
		Run("closeUpgradeButton");
		Assert.False(Panel(2).GetBool("open"));
		// Closing the panel also hides the place's sphere.
		Assert.False(GameObject.Find("place1").GetComponent<modifyTower>().sphere.activeSelf);
	}

	[Fact]
	public void EnemiesWalkTakeHitsShowTheBarAndDropGold()
	{
		// After 1.5 s the rat has walked past x = 5, and its bar cache is in use.
		Run("play", "wait 1.5");
		minion rat = Enemy("GIANT_RAT1");
		Assert.True(rat.transform.position.x > 5f);
		// A hit of 20 with the Arrow tag takes 10 off the rat's 120, since Arrow deals half its
		// value to this enemy.
		Run("hit GIANT_RAT1 Arrow 20");
		Assert.Equal(110f, Health("GIANT_RAT1"), 3);
		// A MainCamera-tagged hit deals no damage here; it shows the bar at 110 / 120.
		Run("hit GIANT_RAT1 MainCamera");
		Assert.Equal(110f / 120f, rat.Hideobject.GetComponent<UISlider>().value, 3);
		// GatlingFire deals 1.25 times its value to the rat, so 125 beats the 110 left.
		Run("hit GIANT_RAT1 GatlingFire 100");
		Assert.DoesNotContain(Host.LiveEnemies(), m => m.name == "GIANT_RAT1");
		Run("wait 0.5");
		// The drop is paid half a second after the kill: 300 + 5 = 305.
		Assert.Equal("MONEY : 305", Gui.money.text);
		Assert.True(Reported("sound money"));
	}

	/// <summary>
	/// Sends each tag at strength 10 and subtracts the expected damage, so the listed values are
	/// per 10 points. Health is compared to two decimals after every hit.
	/// </summary>
	static void Check(string enemy, float health, params (string tag, float damage)[] hits)
	{
		foreach (var (tag, damage) in hits)
		{
			Run("hit " + enemy + " " + tag + " 10");
			health -= damage;
			Assert.Equal(health, Health(enemy), 2);
		}
	}

	[Fact]
	public void DamageDependsOnTagAndArmourAndSpellsOnMaximumHealth()
	{
		Run("play", "wait 1.5");
		// The last hit of each group is a spell, which takes 30% of maximum health whatever the
		// strength: 36 of 120, 120 of 400, 45 of 150.
		Check("GIANT_RAT1", 120, ("GatlingFire", 12.5f), ("Arrow", 5), ("CanonFire", 7.5f), ("SpellHole", 36));
		Check("TROLL2", 400, ("MachinegunFire", 7.5f), ("GausShot", 20), ("LightingSphere", 15), ("SpellImpact", 120));
		// The harpy only comes in the next wave, after the current one is cleared.
		ClearWave();
		Run("wait 1.5");
		Check("HARPY2", 150, ("GatlingFire", 10), ("Arrow", 15), ("EletricBolt", 15), ("SpellDeath", 45));
	}

	[Fact]
	public void PoisonAndFireTickFiveTimesWithTheirEffect()
	{
		// Each effect ticks 15 five times, 75 in all, and the poison's particle effect is off
		// again by the end.
		Run("ultra", "play", "wait 1.5", "hit GIANT_RAT1 PoisonSpray 10", "hit TROLL2 fireSphere 10", "wait 1");
		Assert.True(Enemy("GIANT_RAT1").particleEffect[0].activeSelf);
		Run("wait 9");
		Assert.False(Enemy("GIANT_RAT1").particleEffect[0].activeSelf);
		Assert.Equal(120f - 75f, Health("GIANT_RAT1"), 2);
		Assert.Equal(400f - 75f, Health("TROLL2"), 2);
	}

	[Fact]
	public void IceSlowsTheEnemyForFiveTicksEachTime()
	{
		Run("play", "wait 1.5", "hit TROLL2 IceProjectile 10");
		// Ice drops the troll's spline speed from 3 to 2.4 for five seconds. A new hit applies the
		// same slow again rather than stacking.
		Assert.Equal(0.8f * 3f, Enemy("TROLL2").splineM.speed, 3);
		Run("wait 5");
		Assert.Equal(3f, Enemy("TROLL2").splineM.speed, 3);
		Run("hit TROLL2 IceProjectile 10");
		Assert.Equal(0.8f * 3f, Enemy("TROLL2").splineM.speed, 3);
	}

	[Fact]
	public void TheBarFadesThreeSecondsAfterTheLastHit()
	{
		// Hits land at 0, 1.5 and 3.5 seconds. At 5.5 the bar is still fully visible; at 6.6,
		// which is 3.1 seconds after the last hit, it has faded.
		Run("play", "hit TROLL2 MainCamera", "wait 1.5", "hit TROLL2 Arrow 1", "wait 2", "hit TROLL2 Arrow 1", "wait 2");
		UISlider bar = Enemy("TROLL2").Hideobject.GetComponent<UISlider>();
		Assert.Equal(1f, bar.alpha);
		Run("wait 1.1");
		Assert.Equal(0f, bar.alpha);
	}

	[Fact]
	public void ALethalHitBeforeTheBarIsKnownKillsTheEnemy()
	{
		// The hit lands in the first frame, before the bar's cache is set, and still kills.
		Run("play", "hit GIANT_RAT1 Arrow 1000");
		Assert.DoesNotContain(Host.LiveEnemies(), m => m.name == "GIANT_RAT1");
	}

	[Fact]
	public void EnemiesAtThePathEndCostLivesUntilGameOver()
	{
		// The rat reaches the end while poisoned: the ticks after that must not kill it a second time.
		Run("play", "wait 19", "hit GIANT_RAT1 Arrow 140", "hit GIANT_RAT1 PoisonSpray 10", "wait 6");
		// The Arrow hit of 140 deals 70 and leaves the rat at 50, so five poison ticks of 15 would
		// be lethal. Reaching the end costs one of the 20 lives.
		Assert.Equal("LIFE 19", Gui.zivoty.text);
		Assert.False(Gui.levelCompleteWindow.activeSelf);
		Assert.Equal(1, Count("sound money"));
		// Ten minutes let enough enemies reach the end to use up all 20 lives. Game over stops
		// time and shows a second ad.
		Run("wait 600");
		Assert.Equal("LIFE 0", Gui.zivoty.text);
		Assert.True(Gui.gameOverWindow.activeSelf);
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(2, Engine.reports.Count(r => r.StartsWith("ad ")));
		// Killing the rest after game over must not open the level-complete window. Reloading
		// restores 20 lives and normal time.
		KillAll();
		Assert.False(Gui.levelCompleteWindow.activeSelf);
		Run("reloadScene");
		Assert.Equal("LIFE 20", Gui.zivoty.text);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void ClearedWavesPayStarsSendTheNextAndEndTheGameAfterTwentyNine()
	{
		Run("play");
		// Losing no enemy gives five stars and a reward of 100.
		KillAll();
		Assert.True(Gui.levelCompleteWindow.activeSelf);
		Assert.Equal(5, Gui.stars.Count(s => s.activeSelf));
		Assert.Equal("REWARD 100", Gui.reward.text);
		// Five seconds later the next wave starts with three enemies. The first tower slot can be
		// built and its zamky object is hidden.
		Run("wait 5");
		Assert.Equal("WAVE: 2", Gui.wave.text);
		Assert.False(Gui.levelCompleteWindow.activeSelf);
		Assert.True(Gui.canBuildTower[0]);
		Assert.False(Gui.zamky[0].activeSelf);
		Assert.Equal("_head", Gui.topHintButtons[0].GetComponent<UISprite>().spriteName);
		Assert.Equal(3, Host.LiveEnemies().Length);
		// Clears wave after wave until the 29th is showing. Clearing that one completes the game,
		// which returns to the menu after three seconds.
		while (Gui.wave.text != "WAVE: 29")
			ClearWave();
		KillAll();
		Assert.True(Gui.gameCompleteWindow.activeSelf);
		Run("wait 3");
		Assert.Equal("menu", Engine.sceneName);
	}

	[Fact]
	public void StarsAndRewardFollowTheShareOfEnemiesLost()
	{
		Run("play");
		(int lost, int stars, string reward)[] bands = { (0, 5, "REWARD 100"), (2, 4, "REWARD 75"), (4, 3, "REWARD 50"), (6, 2, "REWARD 25"), (8, 1, "NO REWARD") };
		foreach (var band in bands)
		{
			Gui.showEndLevelWindow(10, band.lost);
			Assert.Equal(band.stars, Gui.stars.Count(s => s.activeSelf));
			Assert.Equal(band.reward, Gui.reward.text);
		}
		// Every window pays its reward: 300 + 100 + 75 + 50 + 25 = 550.
		Assert.Equal("MONEY: 550", Gui.money.text);
	}

	[Fact]
	public void ArmedSpellIsCastAtTheNextTapAndCoolsDown()
	{
		Run("play", "openSpells");
		Assert.Equal("SpellsUp", Panel(3).lastState);
		// Pressing spell1 only arms the spell. The tap on the ground casts it, spawns a SpellDeath
		// object and starts the cooldown.
		Run("spell1", "wait 0.5", "tap ground");
		Assert.NotNull(GameObject.FindGameObjectWithTag("SpellDeath"));
		Assert.False(Gui.screenRay.canCastSpells);
		// Arming again during the cooldown fails. About a second in, a fill near 0.9 fits a
		// cooldown of roughly ten seconds, which the 9.2-second wait runs out.
		Run("spell1", "wait 0.5");
		Assert.False(Gui.screenRay.canCastSpells);
		Assert.InRange(Gui.cooldownSprites[0].GetComponent<UISprite>().fillAmount, 0.85f, 0.95f);
		Run("wait 9.2", "spell1", "wait 0.5");
		Assert.True(Gui.screenRay.canCastSpells);
	}

	[Fact]
	public void PauseStopsTimeAndTheFirstPauseShowsAnAd()
	{
		// With rate set to 1, the first pause also reports the rate dialog.
		PlayerPrefs.SetInt("rate", 1);
		Run("play", "wait 5", "pauseGame");
		Assert.Equal(0f, Time.timeScale);
		Assert.True(Reported("dialog Rate Us (market://details?id=com.welnetra.glowball)"));
		// A time scale of 0 freezes the troll through a one-second wait.
		float x = Enemy("TROLL2").transform.position.x;
		Run("wait 1");
		Assert.Equal(x, Enemy("TROLL2").transform.position.x);
		// Unpausing restores time, and half a second later an ad from the next network in turn is
		// reported.
		Run("pauseGame", "wait 0.5");
		Assert.Equal(1f, Time.timeScale);
		Assert.True(Reported("ad AppLovin"));
		// Another pause cycle after five more seconds reports no ad from the network after that.
		Run("wait 5", "pauseGame", "pauseGame", "wait 0.5");
		Assert.False(Reported("ad Chartboost"));
	}

	[Fact]
	public void BooksPageThroughAndWrapBothWays()
	{
		// Going left from the first tower page wraps to the last page, index 15, and going right
		// from there returns to 0.
		Run("play", "openTowers", "toLeft");
		Assert.True(Gui.detailViewTowerWindow[15].activeSelf);
		Run("toRight");
		Assert.True(Gui.detailViewTowerWindow[0].activeSelf);
		// The enemy book has pages 0 to 28 and wraps the same way. Closing it hides every page.
		Run("closeDetailview", "openMinions", "toLeft");
		Assert.True(Gui.detailViewMinionDesc[28].activeSelf);
		Run("toLeft", "toRight");
		Assert.True(Gui.detailViewMinionDesc[28].activeSelf);
		Run("toRight");
		Assert.True(Gui.detailViewMinionDesc[0].activeSelf);
		Run("closeDetailview");
		Assert.DoesNotContain(Gui.detailViewMinionDesc, page => page.activeSelf);
	}

	[Fact]
	public void HintIconsOpenTheHintedPages()
	{
		Run("play");
		// After the first wave, the hint icons point at tower page 3 and enemy page 3. The enemy
		// hint also works while the game is paused.
		ClearWave();
		Run("topIcon2");
		Assert.True(Gui.detailViewTowerWindow[3].activeSelf);
		Run("closeDetailview", "pauseGame", "topIcon1");
		Assert.True(Gui.detailViewMinionDesc[3].activeSelf);
	}

	[Fact]
	public void TheActiveChestPaysItsBonusOnce()
	{
		Run("play");
		GameObject chest = Gui.chesty.Single(c => c.activeSelf);
		// Tapping the active chest pays 100, taking 300 to 400, and hides the chest.
		Run("tap " + chest.name);
		Assert.Equal("MONEY : 400", Gui.money.text);
		Assert.True(Reported("sound money"));
		Assert.False(chest.activeSelf);
		// A direct tap on the hidden chest pays nothing more.
		Gui.screenRay.tap(chest, chest.transform.position);
		Assert.Equal("MONEY : 400", Gui.money.text);
	}

	[Fact]
	public void AdsTakeTurnsAtMostOneInFiveSeconds()
	{
		// This pause cycle comes half a second after the level's own ad and adds none.
		Run("play", "pauseGame", "pauseGame", "wait 0.5");
		Assert.Single(Engine.reports, r => r.StartsWith("ad "));
		// Each reload shows the next network's ad. The fourth load wraps back to the first
		// network, which is then counted twice.
		Run("reloadScene");
		Assert.True(Reported("ad AppLovin"));
		Run("reloadScene");
		Assert.True(Reported("ad Chartboost"));
		Run("reloadScene");
		Assert.Equal(2, Count("ad Unity Ads"));
	}
}
