/*
 * Runs the main menu and keeps its settings in PlayerPrefs. Awake clears the per-run damage total
 * and, on first launch only, writes default values such as 300 starting money. It then connects to
 * Google Play half a second later and reapplies the saved quality level. The public methods are
 * meant to be called from menu buttons: they load the level, switch between two panels, open store
 * and social pages, and change quality. The rate popup is offered from googleConnect only while
 * "rate" is 1 and "showToast" is 0, and OnRatePopUpClose writes "showToast" to stop it coming
 * back.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class mainmenu : MonoBehaviour
{
	/// <summary>
	/// Passed unchanged to ShowLeaderBoardById by leaderboards().
	/// </summary>
	const string LEADERBOARD_ID = "YOUR_LEADERBOARD_ID";
	public Texture2D ImageToShare;
	/// <summary>
	/// options hides entry 0 and shows entry 1, and optionsBack does the reverse, so the array
	/// needs at least two entries.
	/// </summary>
	public GameObject[] tlacitkaMenu;
	/// <summary>
	/// Chooses which store link moregames and rate use: true picks the http link, false the market:
	/// links.
	/// </summary>
	public bool Amazon;

	void Awake(){
		Time.timeScale = 1;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		// Reset on every menu load; minion.lessTheHealth adds to it during play.
		PlayerPrefs.SetFloat ("damageDone",0);
		// The "ad" key serves as a first-launch marker. When it is missing, every default below is
		// written once, and later loads keep the saved values.
		if ( !PlayerPrefs.HasKey( "ad" )){
			QualitySettings.SetQualityLevel( 1 );
			PlayerPrefs.SetInt( "ad",0 );
			PlayerPrefs.SetInt( "facebook",0 );
			PlayerPrefs.SetInt( "youtube",0 );
			PlayerPrefs.SetInt( "google",0 );
			PlayerPrefs.SetInt( "initMoney",300 );
			PlayerPrefs.SetInt ("money",0);
			PlayerPrefs.SetInt ("showToast",0);
			PlayerPrefs.SetInt ("remindValue",0);
			PlayerPrefs.SetInt ("rate",0);
			PlayerPrefs.SetInt ("quality",1);
		}
		
		// Invoked by method name after 0.5 s, so renaming googleConnect would silently stop the
		// connection.
		Invoke("googleConnect",0.5f);

		// Reapplies the stored level through the same methods the option buttons use, and each of
		// them writes the value back. A stored value outside 1–4 leaves the engine's current level
		// as it is.
		if(PlayerPrefs.GetInt("quality") == 1)
		{
			low();
		}
		else if(PlayerPrefs.GetInt("quality") == 2)
		{
			normal();
		}
		else if(PlayerPrefs.GetInt("quality") == 3)
		{
			high();
		}
		else if(PlayerPrefs.GetInt("quality") == 4)
		{
			ultra();
		}
	}

	public void play()
	{
		SceneManager.LoadScene("towers_level");
	}

	public void leaderboards()
	{
		GooglePlayManager.Instance.ShowLeaderBoardById(LEADERBOARD_ID);
		print ("leaderboard");
	}
	
	public void options()
	{
		tlacitkaMenu[0].SetActive(false);
		tlacitkaMenu[1].SetActive(true);
	}

	public void optionsBack()
	{
		tlacitkaMenu[0].SetActive(true);
		tlacitkaMenu[1].SetActive(false);
	}

	public void exit()
	{
		Application.Quit();
	}

	public void moregames(){
		if (!Amazon)	Application.OpenURL("market://search?q=pub:WelneTra");
		if (Amazon) Application.OpenURL("http://www.amazon.com/s/ref=bl_sr_mobile-apps?_encoding=UTF8&field-brandtextbin=BravoVio&node=2350149011");
	}

	void googleConnect()
	{
		GooglePlayConnection.instance.Connect();
		// Example: with rate=1 and showToast=0 the popup opens. After RATED or DECLINED, showToast
		// is 1 and later loads skip it. Nothing in this class sets "rate" to 1.
		if (PlayerPrefs.GetInt("rate") == 1 && PlayerPrefs.GetInt("showToast") == 0) {
			rate();
		}
	}

	/// <summary>
	/// Both branches build the same popup and subscribe the same handler; only the store link given
	/// to Create differs.
	/// </summary>
	public void rate() {
		if (!Amazon) {
			AndroidRateUsPopUp ratePopUp = AndroidRateUsPopUp.Create("Rate Us", "Do you like the game? Please support us and add 5 star rating in the store. THX!\n\n PT: Você gosta do jogo? Por favor, apoiem-nos e adicione classificação de 5 estrelas na loja. Obrigado!\n\n ID: Apakah Anda menyukai permainan? Kami mohon dukungan dan menambahkan rating bintang 5 di toko. Terima kasih!\n\n ES: Si te gusta nuestro juego se puede disfrutar de nuestros otros juegos. Por favor, intente nuestros otros juegos. GRACIAS\n\n FR: Si vous aimez notre jeu, vous pouvez profiter de nos autres jeux. S'il vous plaît essayer nos autres jeux. MERCI", "market://details?id=com.welnetra.td");
			ratePopUp.ActionComplete += OnRatePopUpClose;
		}
		if (Amazon) {
			AndroidRateUsPopUp ratePopUp = AndroidRateUsPopUp.Create("Rate Us", "Do you like the game? Please support us and add 5 star rating in the store. THX!\n\n PT: Você gosta do jogo? Por favor, apoiem-nos e adicione classificação de 5 estrelas na loja. Obrigado!\n\n ID: Apakah Anda menyukai permainan? Kami mohon dukungan dan menambahkan rating bintang 5 di toko. Terima kasih!\n\n ES: Si te gusta nuestro juego se puede disfrutar de nuestros otros juegos. Por favor, intente nuestros otros juegos. GRACIAS\n\n FR: Si vous aimez notre jeu, vous pouvez profiter de nos autres jeux. S'il vous plaît essayer nos autres jeux. MERCI", "http://www.amazon.com/s/ref=bl_sr_mobile-apps?_encoding=UTF8&field-brandtextbin=BravoVio&node=2350149011");
			ratePopUp.ActionComplete += OnRatePopUpClose;
		}
	}

	/// <summary>
	/// Any result that sets showToast to 1 stops googleConnect from offering the popup on later
	/// loads.
	/// </summary>
	void OnRatePopUpClose(AndroidDialogResult result) {
		switch (result) {
		case AndroidDialogResult.RATED:
			PlayerPrefs.SetInt ("showToast", 1);
			break;
		// The first REMIND leaves showToast at 0 and sets remindValue to 1. A second REMIND then
		// finds remindValue is 1 and sets showToast to 1, so reminders bring the popup back only
		// once.
		case AndroidDialogResult.REMIND:
			PlayerPrefs.SetInt ("showToast", 0);
			if (PlayerPrefs.GetInt ("remindValue") == 1) {
				PlayerPrefs.SetInt ("showToast", 1);
			}
			PlayerPrefs.SetInt ("remindValue", 1);
			break;
		case AndroidDialogResult.DECLINED:
			PlayerPrefs.SetInt ("showToast", 1);
			break;
		default:
			break;
		}
	}

	public void facebook(){
		// The flag makes the 50 bonus to initMoney a one-time reward, while the page opens on
		// every press. google and youtube work the same way, so the default 300 can rise to at
		// most 450.
		if(PlayerPrefs.GetInt("facebook") == 0)
		{
			PlayerPrefs.SetInt( "initMoney", PlayerPrefs.GetInt("initMoney") + 50 );
			PlayerPrefs.SetInt( "facebook",1 );
		}
		Application.OpenURL("https://www.facebook.com/welnetra/?fref=ts");
	}

	public void google(){
		if(PlayerPrefs.GetInt("google") == 0)
		{
			PlayerPrefs.SetInt( "initMoney", PlayerPrefs.GetInt("initMoney") + 50 );
			PlayerPrefs.SetInt( "google",1 );
		}
		Application.OpenURL("https://plus.google.com/u/0/communities/000000000000000000000");
		// The share intent starts by method name 1.5 s after the page is opened.
		Invoke("googlePlus",1.5f);
	}

	public void googlePlus()
	{
		// Attaches ImageToShare and targets the app by its package name.
		AndroidSocialGate.StartShareIntent("Hello Share Intent","Check this super game  https://play.google.com/store/apps/details?id=com.welnetra.td", ImageToShare, "com.google.android.apps.plus");
	}

	public void youtube(){
		if(PlayerPrefs.GetInt("youtube") == 0)
		{
			PlayerPrefs.SetInt( "initMoney", PlayerPrefs.GetInt("initMoney") + 50 );
			PlayerPrefs.SetInt( "youtube",1 );
		}
		Application.OpenURL("https://www.youtube.com/channel/EXAMPLE_CHANNEL_ID");
	}

	/// <summary>
	/// Each quality method sets the engine level and stores the same number under "quality", which
	/// Awake reads on the next load. minion reads the engine level and shows effect particles only
	/// from level 2 up.
	/// </summary>
	public void low(){
		QualitySettings.SetQualityLevel( 1 );
		PlayerPrefs.SetInt ("quality", 1);
	}
	public void normal(){
		QualitySettings.SetQualityLevel( 2 );
		PlayerPrefs.SetInt ("quality", 2);
	}
	public void high(){
		QualitySettings.SetQualityLevel( 3 );
		PlayerPrefs.SetInt ("quality", 3);
	}
	public void ultra(){
		QualitySettings.SetQualityLevel( 4 );
		PlayerPrefs.SetInt ("quality", 4);
	}

	/// <summary>
	/// hra1 to hra4 each open one fixed store page.
	/// </summary>
	public void hra1(){
		Application.OpenURL("market://details?id=com.BravoVio.survivalcraft");
	}
	public void hra2(){
		Application.OpenURL("market://details?id=com.BravoVio.CraftBuilder");
	}
	public void hra3(){
		Application.OpenURL("market://details?id=com.BravoVio.RGHero");
	}
	public void hra4(){
		Application.OpenURL("market://details?id=com.BravoVio.FPSpyro");
	}
}
