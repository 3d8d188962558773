/*
 * Drives the main menu scene through the shared test host. Each test presses menu buttons, answers
 * the rate dialog or waits, then asserts on PlayerPrefs, quality settings, menu panels and the
 * engine's reports of opened pages, dialogs and shares.
 */
using UnityEngine;
using Xunit;

public class MenuTests : Player
{
	const string rateDialog = "dialog Rate Us (market://details?id=com.welnetra.td)";
	const string amazon = "http://www.amazon.com/s/ref=bl_sr_mobile-apps?_encoding=UTF8&field-brandtextbin=BravoVio&node=2350149011";

	[Fact]
	public void FirstLaunchWritesDefaultsOnceAndEveryLoadResets()
	{
		// The test base deleted all prefs, so these are the defaults the menu writes on its first
		// load.
		Assert.True(PlayerPrefs.HasKey("ad"));
		Assert.Equal(300, PlayerPrefs.GetInt("initMoney"));
		Assert.Equal(1, QualitySettings.GetQualityLevel());
		PlayerPrefs.SetInt("initMoney", 420);
		PlayerPrefs.SetFloat("damageDone", 12f);
		Time.timeScale = 0f;
		QualitySettings.SetQualityLevel(5);
		// A reload keeps the saved money but resets damageDone to 0, the time scale to 1 and the
		// quality to 1.
		LoadMenu();
		Assert.Equal(420, PlayerPrefs.GetInt("initMoney"));
		Assert.Equal(0f, PlayerPrefs.GetFloat("damageDone"));
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(1, QualitySettings.GetQualityLevel());
	}

	[Fact]
	public void PlayLoadsTheLevel()
	{
		Run("play");
		Assert.Equal("towers_level", Engine.sceneName);
		Assert.Equal("LIFE 20", Gui.zivoty.text);
	}

	[Fact]
	public void OptionsSwitchThePanels()
	{
		Run("options");
		Assert.False(Menu.tlacitkaMenu[0].activeSelf);
		Assert.True(Menu.tlacitkaMenu[1].activeSelf);
		Run("optionsBack");
		Assert.True(Menu.tlacitkaMenu[0].activeSelf);
		Assert.False(Menu.tlacitkaMenu[1].activeSelf);
	}

	[Fact]
	public void QualityIsSavedAndReappliedOnTheNextMenuLoad()
	{
		// "high" is quality level 3, which is applied and saved; the next menu load applies the
		// saved level again.
		Run("high");
		Assert.Equal(3, QualitySettings.GetQualityLevel());
		Assert.Equal(3, PlayerPrefs.GetInt("quality"));
		QualitySettings.SetQualityLevel(0);
		LoadMenu();
		Assert.Equal(3, QualitySettings.GetQualityLevel());
	}

	[Fact]
	public void SocialPagesPayFiftyOnceAndOpenEveryTime()
	{
		// Each page opens on every press but pays 50 only once: 300 + 3 × 50 = 450. The payment
		// and the share report arrive after the 1.5-second wait.
		Run("facebook", "facebook", "youtube", "google");
		Assert.Equal(2, Count("open https://www.facebook.com/welnetra/?fref=ts"));
		Assert.DoesNotContain(Engine.reports, r => r.StartsWith("share"));
		Run("wait 1.5");
		Assert.Equal(450, PlayerPrefs.GetInt("initMoney"));
		Assert.Contains(Engine.reports, r => r.StartsWith("share com.google.android.apps.plus"));
	}

	[Fact]
	public void RateDialogShowsOnMenuLoadUntilAnswered()
	{
		// A RATED answer sets showToast to 1.
		Run("rate", "answer RATED");
		Assert.Equal(1, PlayerPrefs.GetInt("showToast"));
		PlayerPrefs.SetInt("rate", 1);
		PlayerPrefs.SetInt("showToast", 0);
		// With rate 1 and showToast 0, the menu shows the dialog again half a second after
		// loading. DECLINED sets showToast, and the next load adds no dialog.
		LoadMenu();
		Run("wait 0.5");
		Assert.Equal(2, Count(rateDialog));
		Run("answer DECLINED");
		Assert.Equal(1, PlayerPrefs.GetInt("showToast"));
		LoadMenu();
		Run("wait 0.5");
		Assert.Equal(2, Count(rateDialog));
	}

	[Fact]
	public void RemindLaterAsksOnceMore()
	{
		// The first REMIND only sets remindValue to 1; the second one sets showToast.
		Run("rate", "answer REMIND");
		Assert.Equal(0, PlayerPrefs.GetInt("showToast"));
		Assert.Equal(1, PlayerPrefs.GetInt("remindValue"));
		Run("rate", "answer REMIND");
		Assert.Equal(1, PlayerPrefs.GetInt("showToast"));
	}

	[Fact]
	public void GooglePlayConnectsAfterHalfASecondAndShowsTheLeaderboard()
	{
		// The connect report appears only half a second after loading; then the leaderboard button
		// is reported.
		Assert.False(Reported("Google Play: connect"));
		Run("wait 0.5", "leaderboards");
		Assert.True(Reported("Google Play: connect"));
		Assert.True(Reported("Google Play: leaderboard YOUR_LEADERBOARD_ID"));
	}

	[Fact]
	public void StorePagesOpenAndExitQuits()
	{
		// Each store button reports an opened page, and exit sets the engine's quit flag.
		Run("moregames", "hra1", "hra4", "exit");
		Assert.True(Reported("open market://search?q=pub:WelneTra"));
		Assert.True(Reported("open market://details?id=com.BravoVio.survivalcraft"));
		Assert.True(Reported("open market://details?id=com.BravoVio.FPSpyro"));
		Assert.True(Engine.quit);
	}

	[Fact]
	public void AmazonLinksToItsOwnStore()
	{
		// With this flag set, both the rate dialog and more-games use the other store address.
		Menu.Amazon = true;
		Run("rate", "moregames");
		Assert.True(Reported("dialog Rate Us (" + amazon + ")"));
		Assert.True(Reported("open " + amazon));
	}
}
