using System;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class guiScript : MonoBehaviour {

    public GameObject[] animaceNGUI;
    bool zaply = false;
    [HideInInspector]
    public GameObject ObjToChange;
    private bool buildEnabled;
    private bool upgradeEnabled;
    bool[] towerBuiltAt = new bool[51];
    int aktualneOznacenaVez;
    int totalMoney = 300;
    public UILabel money;
    public AudioSource moneySound, buildSound, denySound;
    public GameObject[] detailViewTowerWindow;
    public GameObject[] detailViewTowerObj;
    public GameObject[] detailViewObjNaPrepnuti;
    public GameObject[] detailViewMinionDesc;
    public GameObject[] detailViewMinionObj;
    public GameObject[] topHintButtons;
    public GameObject[] stars;
    public GameObject[] zamky;
    public GameObject[] priceLabely;
    public GameObject levelCompleteWindow, gameCompleteWindow, gameOverWindow;
    public UILabel reward, zivoty, wave;
	public FillAmountLower[] cooldownSprites;

    int gameSpeed = 1;

    string[] towers = new string[]{ "acid", "canon", "crossbow", "crysal", "fire_light", "gatling", "gaus", "hammer", "laser", "machinegun", "mortar", "plasma", "radar", "rocket1", "rocket2", "tesla" };
    string[] minions = new string[] { "_chimera", "_cyclop", "_demon", "_dragon", "_dragonide", "_ent", "_frog", "_ghul", "_goblin", "_golem", "_griffin", "_harpy", "_head", "_hydra", "_manticore", "_mummy", "_ogre", "_orc", "_rat", "_skeleton", "_snake", "_spider", "_troll", "_undead", "_vampire", "viking", "volf", "werewolf", "wyvern" };

    int currentLevel = 1;
    bool detailViewTower;
    bool detailViewMinion;
    int detailViewCurrentIndex;
    bool gamePaused;

	bool spellsOpened;
	public ScreenRaycaster screenRay;
	[HideInInspector]
	public int spellIndex;

    int currentTowerIndex;
    int currentMinionIndex;

    public wave waveSkript;

    int firstHintMinion;
    int secondHintMinion;
    bool doubleMinion;

    public GameObject[] chesty;
    int chestIndex;

    public GameObject[] detail;

    [HideInInspector]
    public bool[] canCastSpellsArray = new bool[] { true, true, true, true };
    public bool[] canBuildTower = new bool[15];

    int life = 20;
    bool end;
	public GameObject[] reklamy;
	bool Reklama;
	bool reklama2=true;
	public bool Amazon;

    void Awake()
    {
    }
    void Start()
    {
        Time.timeScale = 1;
        int kvalita = QualitySettings.GetQualityLevel();

        showAd();

        //Kvalita 0 je fastest, 1 je fast, 2 je simple, 3 je good, 4 je beautiful, 5 je fantastic
        if (kvalita == 1) {
            Destroy(detail[0]);
            Destroy(detail[1]);
            Camera.main.GetComponent<ColorCorrectionCurves>().enabled = false;
            Camera.main.GetComponent<Tonemapping>().enabled = false;
            Camera.main.GetComponent<BloomOptimized>().enabled = false;
        }
        if (kvalita == 2) {
            Destroy(detail[0]);
            Destroy(detail[1]);
            Camera.main.GetComponent<ColorCorrectionCurves>().enabled = false;
            Camera.main.GetComponent<Tonemapping>().enabled = false;
            Camera.main.GetComponent<BloomOptimized>().enabled = true;
        }
        if (kvalita == 3)
        {
            detail[0].SetActive(true);
            Destroy(detail[1]);
            Camera.main.GetComponent<ColorCorrectionCurves>().enabled = true;
            Camera.main.GetComponent<Tonemapping>().enabled = false;
            Camera.main.GetComponent<BloomOptimized>().enabled = true;
        }
        if (kvalita > 3) {
            detail[0].SetActive(true);
            detail[1].SetActive(true);
			Camera.main.GetComponent<ColorCorrectionCurves>().enabled = true;
			Camera.main.GetComponent<Tonemapping>().enabled = false;
			Camera.main.GetComponent<BloomOptimized>().enabled = true;
        }

        totalMoney = PlayerPrefs.GetInt("initMoney");
        money.text = "MONEY: " + totalMoney.ToString();
        zivoty.text = "LIFE " + life;

        activateChest();
    }

    public void activateChest() {
        chestIndex = UnityEngine.Random.Range(0, chesty.Length);
        chesty[chestIndex].SetActive(true);
        chesty[chestIndex].GetComponent<chestSkript>().activateChest();
    }

    public void pauseGame()
    {
        if (reklama2)
        {
            Invoke("showAd", 0.5f);
            reklama2=false;
        }

		if(PlayerPrefs.GetInt("rate")==1 && PlayerPrefs.GetInt("showToast")==0){
			rate();
		}

        gamePaused = !gamePaused;
        if (gamePaused)
        {
            animaceNGUI[5].SetActive(true);
            animaceNGUI[6].SetActive(true);

            detailViewObjNaPrepnuti[8].SetActive(true);
            detailViewObjNaPrepnuti[14].SetActive(false);
            detailViewObjNaPrepnuti[7].GetComponent<BoxCollider>().enabled = false;

            Time.timeScale = 0;

        }
        else {

            detailViewObjNaPrepnuti[8].SetActive(false);
            detailViewObjNaPrepnuti[14].SetActive(true);
            detailViewObjNaPrepnuti[7].GetComponent<BoxCollider>().enabled = true;
            Time.timeScale = 1f;

            if (!buildEnabled)
            {
                animaceNGUI[5].SetActive(false);
                animaceNGUI[6].SetActive(false);
            }
        }
    }

    public void openTowers() {
        animaceNGUI[5].SetActive(true);
        animaceNGUI[6].SetActive(true);

        Time.timeScale = 0;
        topHintButtons[3].SetActive(false);
        detailViewTower = true;
        //uklidnime sipky a zapnem prvni obrazek speed, tlacitka a promenny obrazky
        detailViewObjNaPrepnuti[0].SetActive(false);
        detailViewObjNaPrepnuti[1].SetActive(true);
        detailViewObjNaPrepnuti[2].SetActive(true);
        detailViewObjNaPrepnuti[4].SetActive(false);
        detailViewObjNaPrepnuti[5].SetActive(true);
        detailViewObjNaPrepnuti[6].SetActive(false);
        detailViewObjNaPrepnuti[7].SetActive(false);
        detailViewObjNaPrepnuti[8].SetActive(false);
        detailViewObjNaPrepnuti[9].SetActive(true);
        detailViewObjNaPrepnuti[10].SetActive(true);
        detailViewObjNaPrepnuti[11].SetActive(false);
        detailViewObjNaPrepnuti[12].SetActive(false);
        detailViewObjNaPrepnuti[13].SetActive(false);

        //zapneme prvni tower
        detailViewTowerWindow[currentTowerIndex].SetActive(true);
        detailViewTowerObj[currentTowerIndex].SetActive(true);
        animaceNGUI[0].SetActive(false);
        animaceNGUI[1].SetActive(false);
        animaceNGUI[2].SetActive(false);
    }

    public void openMinions() {
        animaceNGUI[5].SetActive(true);
        animaceNGUI[6].SetActive(true);

        Time.timeScale = 0;
        topHintButtons[3].SetActive(false);
        detailViewMinion = true;
        detailViewObjNaPrepnuti[0].SetActive(false);
        detailViewObjNaPrepnuti[1].SetActive(true);
        detailViewObjNaPrepnuti[2].SetActive(true);
        detailViewObjNaPrepnuti[4].SetActive(true);
        detailViewObjNaPrepnuti[5].SetActive(false);
        detailViewObjNaPrepnuti[6].SetActive(false);
        detailViewObjNaPrepnuti[7].SetActive(false);
        detailViewObjNaPrepnuti[8].SetActive(false);
        detailViewObjNaPrepnuti[9].SetActive(true);
        detailViewObjNaPrepnuti[11].SetActive(false);
        detailViewObjNaPrepnuti[12].SetActive(false);
        detailViewObjNaPrepnuti[13].SetActive(false);
        //zapneme prvni minion
        detailViewMinionObj[currentMinionIndex].SetActive(true);
        detailViewMinionDesc[currentMinionIndex].SetActive(true);
        animaceNGUI[0].SetActive(false);
        animaceNGUI[1].SetActive(false);
        animaceNGUI[2].SetActive(false);
    }

    public void toRight() {
        if (detailViewTower)
        {
            detailViewTowerWindow[detailViewCurrentIndex].SetActive(false);
            detailViewTowerObj[detailViewCurrentIndex].SetActive(false);
            detailViewCurrentIndex++;
            if (detailViewCurrentIndex == towers.Length)
                detailViewCurrentIndex = 0;
            detailViewTowerWindow[detailViewCurrentIndex].SetActive(true);
            detailViewTowerObj[detailViewCurrentIndex].SetActive(true);
        }

        if (detailViewMinion)
        {
            detailViewMinionDesc[detailViewCurrentIndex].SetActive(false);
            detailViewMinionObj[detailViewCurrentIndex].SetActive(false);
            detailViewCurrentIndex++;
            if (detailViewCurrentIndex == minions.Length)
                detailViewCurrentIndex = 0;
            detailViewMinionDesc[detailViewCurrentIndex].SetActive(true);
            detailViewMinionObj[detailViewCurrentIndex].SetActive(true);
        }

    }

    public void toLeft() {
        if (detailViewTower)
        {
            detailViewTowerWindow[detailViewCurrentIndex].SetActive(false);
            detailViewTowerObj[detailViewCurrentIndex].SetActive(false);
            detailViewCurrentIndex--;
            if (detailViewCurrentIndex == -1)
                detailViewCurrentIndex = towers.Length - 1;
            detailViewTowerWindow[detailViewCurrentIndex].SetActive(true);
            detailViewTowerObj[detailViewCurrentIndex].SetActive(true);
        }

        if (detailViewMinion)
        {
            detailViewMinionDesc[detailViewCurrentIndex].SetActive(false);
            detailViewMinionObj[detailViewCurrentIndex].SetActive(false);
            detailViewCurrentIndex--;
            if (detailViewCurrentIndex == -1)
                detailViewCurrentIndex = minions.Length - 1;
            detailViewMinionDesc[detailViewCurrentIndex].SetActive(true);
            detailViewMinionObj[detailViewCurrentIndex].SetActive(true);
        }
    }

    public void changeLifeLabel() {
        life--;
        if (life <= 0)
        {
            life = 0;
            end = true;
            gameOverWindow.SetActive(true);
            Time.timeScale = 0;
			showAd();
        }
        zivoty.text = "LIFE " + life.ToString();
    }

    public void reloadScene() {
        SceneManager.LoadScene("towers_level");
    }

    public void topIcon1() {
        if (gamePaused)
            return;
        gamePaused = true;
        topHintButtons[0].SetActive(false);
        topHintButtons[1].SetActive(false);
        currentMinionIndex = firstHintMinion;
        detailViewCurrentIndex = firstHintMinion;
        openMinions();
    }

    public void topIcon2() {
        if (gamePaused)
            return;
        gamePaused = true;
        topHintButtons[0].SetActive(false);
        topHintButtons[1].SetActive(false);
        currentMinionIndex = secondHintMinion;
        if (doubleMinion)
        {
            detailViewCurrentIndex = secondHintMinion;
            openMinions();
        }
        else
        {
            detailViewCurrentIndex = currentTowerIndex;
        }
        openTowers();
    }

    public void topIcon3() {
        if (gamePaused)
            return;
    }

    public void topIcon4()
    {
        if (gamePaused)
            return;
    }

    //for waveScript
    public void showEndLevelWindow(int totalCount, int lostCount)
    {
        if (end)
            return;
        levelCompleteWindow.SetActive(true);
        float percent = (float)lostCount / totalCount;

        for (int i = 0; i < 5; i++)
        {
            stars[i].SetActive(false);
        }
        reward.text = "NO REWARD";

        if (percent >= 0f && percent < 0.2f)
        {
            for (int i = 0; i < 5; i++)
            {
                stars[i].SetActive(true);
            }
            totalMoney = totalMoney + 100;
            money.text = "MONEY: " + totalMoney.ToString();
            reward.text = "REWARD 100";
        }
        else if (percent >= 0.2f && percent < 0.4f)
        {
            for (int i = 0; i < 4; i++)
            {
                stars[i].SetActive(true);
            }
            totalMoney = totalMoney + 75;
            money.text = "MONEY: " + totalMoney.ToString();
            reward.text = "REWARD 75";
        }
        else if (percent >= 0.4f && percent < 0.6f)
        {
            for (int i = 0; i < 3; i++)
            {
                stars[i].SetActive(true);
            }
            totalMoney = totalMoney + 50;
            money.text = "MONEY: " + totalMoney.ToString();
            reward.text = "REWARD 50";
        }
        else if (percent >= 0.6f && percent < 0.8f)
        {
            for (int i = 0; i < 2; i++)
            {
                stars[i].SetActive(true);
            }
            totalMoney = totalMoney + 25;
            money.text = "MONEY: " + totalMoney.ToString();
            reward.text = "REWARD 25";
        }
        else if (percent >= 0.8f && percent < 1)
        {
            stars[0].SetActive(true);
            reward.text = "NO REWARD";
        }

        Invoke("vypniOkno", 5f);

        if (currentLevel >= 29) {
            CancelInvoke("vypniOkno");
            levelCompleteWindow.SetActive(false);
            gameCompleteWindow.SetActive(true);
            Invoke("konec", 3);
        }
    }

    public void konec() {
        SceneManager.LoadScene("menu");
    }

    private void zajetHinty()
    {
        topHintButtons[4].GetComponent<Animator>().Play("TopUp");
    }

    private void showSomeHints(int level)
    {
        if (level == 2)
        {
            hintFunction("_head", "laser", 3, 0, 3, false);
        }
        else if (level == 3)
        {
            hintFunction("_demon", "acid", 2, 0, 2, false);
        }
        else if (level == 4)
        {
            hintFunction("_spider", "canon", 6, 0, 5, false);
        }
        else if (level == 5)
        {
            hintFunction("_rat", "radar", 1, 0, 1, false);
        }
        else if (level == 6)
        {
            hintFunction("_snake", "rocket1", 0, 0, 15, false);
        }
        else if (level == 7)
        {
            hintFunction("_volf", "mortar", 7, 0, 12, false);
        }
        else if (level == 8)
        {
            hintFunction("_dragonide", "crystal", 8, 0, 4, false);
        }
        else if (level == 9)
        {
            hintFunction("_hydra", "fire_light", 9, 0, 10, false);
        }
        else if (level == 10)
        {
            hintFunction("_frog", "machinegun", 10, 0, 13, false);
        }
        else if (level == 11)
        {
            hintFunction("_dragon", "crossbow", 11, 0, 11, false);
        }
        else if (level == 12)
        {
            hintFunction("_wyvern", "rocket2", 12, 0, 8, false);
        }
        else if (level == 13)
        {
            hintFunction("_ghul", "hammer", 9, 0, 6, false);
        }
        else if (level == 14)
        {
            hintFunction("_mummy", "tesla", 14, 0, 14, false);
        }
        else if (level == 15)
        {
            hintFunction("_skeleton", "gaus", 15, 0, 7, false);
        }
        else if (level == 16)
        {
            hintFunction("_undead", "plasma", 16, 0, 9, false);
        }
        else if (level == 17)
        {
            hintFunction("_vampire", "_golem", 17, 4, 0, true);
        }
        else if (level == 18)
        {
            hintFunction("_cyclop", "_golem", 18, 4, 0, true);
        }
        else if (level == 19)
        {
            hintFunction("_goblin", "_golem", 19, 4, 0, true);
        }
        else if (level == 20)
        {
            hintFunction("_viking", "_golem", 20, 4, 0, true);
        }
        else if (level == 21)
        {
            hintFunction("_ogre", "_golem", 21, 4, 0, true);
        }
        else if (level == 22)
        {
            hintFunction("_orc", "_golem", 22, 4, 0, true);
        }
        else if (level == 23)
        {
            hintFunction("_troll", "_golem", 23, 4, 0, true);
        }
        else if (level == 24)
        {
            hintFunction("_chimera", "_golem", 24, 4, 0, true);
        }
        else if (level == 25)
        {
            hintFunction("_griffin", "_golem", 25, 4, 0, true);
        }
        else if (level == 26)
        {
            hintFunction("_harpy", "_golem", 26, 4, 0, true);
        }
        else if (level == 27)
        {
            hintFunction("_manticore", "_golem", 27, 4, 0, true);
        }
        else if (level == 28)
        {
            hintFunction("_werewolf", "_golem", 28, 4, 0, true);
        }
        else if (level == 29)
        {
            hintFunction("_ent", "_golem", 5, 4, 0, true);
        }
    }

    private void hintFunction(string sprite1, string sprite2, int firstM, int secondM, int towerI, bool doubleM)
    {
        topHintButtons[0].SetActive(true);
        topHintButtons[1].SetActive(true);
        topHintButtons[0].GetComponent<UISprite>().spriteName = sprite1;
        topHintButtons[0].GetComponent<UIButton>().normalSprite = sprite1;
        if (sprite2 != "_golem")
        {
            topHintButtons[1].GetComponent<UISprite>().spriteName = sprite2;
            topHintButtons[1].GetComponent<UIButton>().normalSprite = sprite2;
        }
        else
        {
            topHintButtons[1].SetActive(false);
        }

        firstHintMinion = firstM;
        secondHintMinion = secondM;
        doubleMinion = doubleM;
        currentTowerIndex = towerI;

    }

    private void vypniOkno()
    {
        CancelInvoke("vypniOkno");
        levelCompleteWindow.SetActive(false);
        for (int a = 0; a < 2; a++)
        {
            stars[a].SetActive(false);
        }

        //spustim novou wave
        currentLevel++;
        waveSkript.sendNextWave(currentLevel);
        topHintButtons[4].GetComponent<Animator>().Play("TopDown");
		Invoke("zajetHinty",5);

        showSomeHints(currentLevel);
        wave.text = "WAVE: " + currentLevel;
        if (currentLevel == 2)
        {
            enableTower(0);
        }
        else if (currentLevel == 3)
        {
            enableTower(1);
        }
        else if (currentLevel == 4)
        {
            enableTower(2);
        }
        else if (currentLevel == 5)
        {
            enableTower(3);
        }
        else if (currentLevel == 6)
        {
            enableTower(4);
        }
        else if (currentLevel == 7)
        {
            enableTower(5);
        }
        else if (currentLevel == 8)
        {
            enableTower(6);
        }
        else if (currentLevel == 9)
        {
            enableTower(7);
        }
        else if (currentLevel == 10)
        {
            enableTower(8);
        }
        else if (currentLevel == 11)
        {
            enableTower(9);
        }
        else if (currentLevel == 12)
        {
            enableTower(10);
        }
        else if (currentLevel == 13)
        {
            enableTower(11);
        }
        else if (currentLevel == 14)
        {
            enableTower(12);
        }
        else if (currentLevel == 15)
        {
            enableTower(13);
        }
        else if (currentLevel == 16)
        {
            enableTower(14);
        }
    }

    private void enableTower(int index)
    {
        zamky[index].SetActive(false);
        priceLabely[index].SetActive(true);
        canBuildTower[index] = true;
    }


	public void openSpells(){
        if (gamePaused)
            return;

		if (spellsOpened) {
			animaceNGUI [4].GetComponent<Animator> ().StopPlayback ();
			animaceNGUI [4].GetComponent<Animator> ().Play ("SpellsButtonUp");
			animaceNGUI [3].GetComponent<Animator> ().StopPlayback ();
			animaceNGUI [3].GetComponent<Animator> ().Play ("SpellsDown");
			spellsOpened = false;
		} else {
			screenRay.canCastSpells = false;
			animaceNGUI [4].GetComponent<Animator> ().StopPlayback ();
			animaceNGUI [4].GetComponent<Animator> ().Play ("SpellsButtonDown");
			animaceNGUI [3].GetComponent<Animator> ().StopPlayback ();
			animaceNGUI [3].GetComponent<Animator> ().Play ("SpellsUp");
			spellsOpened = true;
		}
	}

	public void spell1(){
        if (gamePaused)
            return;
		if (canCastSpellsArray [0]) {
			canCastSpellsArray [0] = false;
			spellIndex = 0;
			CancelInvoke ("spell1Enable");
			Invoke ("spell1Enable", 0.5f);
			cooldownSprites [0].toOne ();
			cooldownSprites [0].refill = true;
		}
	}

	void spell1Enable(){
		screenRay.canCastSpells = true;
	}

	public void spell2(){
        if (gamePaused)
            return;
		if (canCastSpellsArray [1]) {
			canCastSpellsArray [1] = false;
			spellIndex = 1;
			CancelInvoke ("spell1Enable");
			Invoke ("spell1Enable", 0.5f);
			cooldownSprites [1].toOne ();
			cooldownSprites [1].refill = true;
		}
	}

	public void spell3(){
        if (gamePaused)
            return;
		if (canCastSpellsArray [2]) {
			canCastSpellsArray [2] = false;
			spellIndex = 2;
			CancelInvoke ("spell1Enable");
			Invoke ("spell1Enable", 0.5f);
			cooldownSprites [2].toOne ();
			cooldownSprites [2].refill = true;
		}
	}

	public void spell4(){
        if (gamePaused)
            return;
		if (canCastSpellsArray [3]) {
			canCastSpellsArray [3] = false;
			spellIndex = 3;
			CancelInvoke ("spell1Enable");
			Invoke ("spell1Enable", 0.5f);
			cooldownSprites [3].toOne ();
			cooldownSprites [3].refill = true;
		}
	}

    public void PlayMoneySound()
    {
        moneySound.Play();
    }

    public void pridatPenize(int hodnota)
    {
        totalMoney = totalMoney + hodnota;
        money.text = "MONEY : " + totalMoney.ToString();
    }

    void odebratPenize(int hodnota)
    {
        totalMoney = totalMoney - hodnota;
        money.text = "MONEY: " + totalMoney.ToString();
    }

    public void showButtons(int index)
    {
        aktualneOznacenaVez = index;
        if (ObjToChange.GetComponentInChildren<setTower>().activeTower == null)
        {
            openBuild();
        }
        else
        {
            if (towerBuiltAt[index] == true)
            {
                if (buildEnabled)
                    closeBuild();
                openUpgrade();
            }

        }
    }

    public void closeDetailview() {
        currentTowerIndex = 0;
        currentMinionIndex = 0;
        detailViewObjNaPrepnuti[0].SetActive(true);
        detailViewObjNaPrepnuti[1].SetActive(false);
        detailViewObjNaPrepnuti[2].SetActive(false);
        detailViewObjNaPrepnuti[3].SetActive(false);
        detailViewObjNaPrepnuti[4].SetActive(false);
        detailViewObjNaPrepnuti[5].SetActive(false);
        detailViewObjNaPrepnuti[6].SetActive(true);
        detailViewObjNaPrepnuti[7].SetActive(true);
        detailViewObjNaPrepnuti[8].SetActive(true);
        detailViewObjNaPrepnuti[9].SetActive(false);
        detailViewObjNaPrepnuti[11].SetActive(true);
        detailViewObjNaPrepnuti[12].SetActive(true);
        detailViewObjNaPrepnuti[13].SetActive(true);
        animaceNGUI[0].SetActive(true);
        animaceNGUI[1].SetActive(true);
        animaceNGUI[2].SetActive(true);

        if (detailViewTower == true)
        {
            detailViewTower = false;
            detailViewObjNaPrepnuti[10].SetActive(false);
            detailViewTowerWindow[detailViewCurrentIndex].SetActive(false);
            detailViewTowerObj[detailViewCurrentIndex].SetActive(false);
        }

        if (detailViewMinion == true)
        {
            detailViewMinion = false;
            detailViewMinionDesc[detailViewCurrentIndex].SetActive(false);
            detailViewMinionObj[detailViewCurrentIndex].SetActive(false);
        }
        detailViewCurrentIndex = 0;
    }

    public void upgradeTowerButton()
    {
        if (gamePaused)
            return;
        if (ObjToChange.GetComponentInChildren<setTower>().canBeUpgraded())
        {
            int i = ObjToChange.GetComponentInChildren<setTower>().activeIndex;
            float price = ObjToChange.GetComponentInChildren<setTower>().getPrice(i);
            if (totalMoney - price >= 0)
            {
                odebratPenize((int)price);
                print(ObjToChange.name);
                ObjToChange.GetComponentInChildren<setTower>().deactivateTower();
                ObjToChange.GetComponentInChildren<setTower>().upgradeTower(i + 1);

            }
            else {
                denySound.Play();
            }
        }
    }

    public void sellTower()
    {
        if (gamePaused)
            return;
        float price = ObjToChange.GetComponentInChildren<setTower>().getPriceToSell();
        pridatPenize((int)(price * 0.75f));
        ObjToChange.GetComponent<modifyTower>().sphere.SetActive(false);
        ObjToChange.GetComponentInChildren<setTower>().deactivateTower();
        ObjToChange = null;
        closeUpgrade();
    }

    public void closeUpgradeButton()
    {
        if (gamePaused)
            return;
        closeUpgrade();
        ObjToChange.GetComponent<modifyTower>().sphere.SetActive(false);
        ObjToChange = null;
    }

    public void closeBuildButton()
    {
        if (gamePaused)
            return;
        if (ObjToChange != null)
        {
            ObjToChange.GetComponent<modifyTower>().sphere.SetActive(false);
            ObjToChange = null;
            closeBuild();
        }
    }

    void openBuild()
    {
        if (animaceNGUI[0].GetComponent<Animator>().GetBool("open") == true)
            buildEnabled = false;
        if (buildEnabled == false)
        {
            animaceNGUI[5].SetActive(true);
            animaceNGUI[6].SetActive(true);
            animaceNGUI[0].GetComponent<Animator>().SetBool("open", true);
            animaceNGUI[1].GetComponent<Animator>().SetBool("open", true);
            animaceNGUI[0].GetComponent<Animator>().Play("LToRight");
            animaceNGUI[1].GetComponent<Animator>().Play("RToLeft");
            buildEnabled = true;
            if (upgradeEnabled == true)
            {
                closeUpgrade();
                upgradeEnabled = false;
            }
        }
    }

    public void closeBuild()
    {
        if (buildEnabled == true)
        {
            animaceNGUI[0].GetComponent<Animator>().SetBool("open", false);
            animaceNGUI[1].GetComponent<Animator>().SetBool("open", false);
            animaceNGUI[0].GetComponent<Animator>().Play("LToLeft");
            animaceNGUI[1].GetComponent<Animator>().Play("RToRight");
            buildEnabled = false;
            CancelInvoke("vypniKotvy");
            Invoke("vypniKotvy", 2.1f);
        }
    }

    void vypniKotvy()
    {
        if (buildEnabled == true)
            return;
        if(upgradeEnabled == false && buildEnabled == false)
        {
            animaceNGUI[5].SetActive(false);
            animaceNGUI[6].SetActive(false);
        }
        else if (upgradeEnabled == true)
            animaceNGUI[5].SetActive(false);
    }

    void openUpgrade()
    {
        if (animaceNGUI[2].GetComponent<Animator>().GetBool("open") == true)
            upgradeEnabled = false;
        if (upgradeEnabled == false )
        {
            animaceNGUI[6].SetActive(true);
            upgradeEnabled = true;
            animaceNGUI[2].GetComponent<Animator>().StopPlayback();
            animaceNGUI[2].GetComponent<Animator>().SetBool("open", true);
            animaceNGUI[2].GetComponent<Animator>().Play("activeToLeft");
            if (buildEnabled == true)
            {
                closeBuild();
                buildEnabled = false;
            }
        }
        else
        {
        }
    }

    void closeUpgrade()
    {
        if (upgradeEnabled == true)
        {
            CancelInvoke("vypniKotvy");
            Invoke("vypniKotvy", 2f);
            upgradeEnabled = false;
            animaceNGUI[2].GetComponent<Animator>().SetBool("open", false);
            animaceNGUI[2].GetComponent<Animator>().StopPlayback();
            animaceNGUI[2].GetComponent<Animator>().Play("activeToRight");
        }
    }

    public void T1()
    {
        if (gamePaused)
            return;
        float price = ObjToChange.GetComponentInChildren<setTower>().getPrice(0);
        if (totalMoney - price >= 0)
        {
            buildSound.Play();
            odebratPenize((int)price);
            ObjToChange.GetComponentInChildren<setTower>().activateTower(0);
            towerBuiltAt[aktualneOznacenaVez] = true;
            closeBuild();
            openUpgrade();
        }
        else {

        }
    }
    public void T2()
    {
        if (gamePaused)
            return;
        if (canBuildTower[3] == false)
            return;

        float price = ObjToChange.GetComponentInChildren<setTower>().getPrice(3);
        if (totalMoney - price >= 0)
        {
            buildSound.Play();
            odebratPenize((int)price);
            ObjToChange.GetComponentInChildren<setTower>().activateTower(3);
            towerBuiltAt[aktualneOznacenaVez] = true;
            closeBuild();
            openUpgrade();
        }
        else {

        }
    }

    public void T3()
    {
        if (gamePaused)
            return;
        if (canBuildTower[1] == false)
            return;

        float price = ObjToChange.GetComponentInChildren<setTower>().getPrice(6);
        if (totalMoney - price >= 0)
        {
            buildSound.Play();
            odebratPenize((int)price);
            ObjToChange.GetComponentInChildren<setTower>().activateTower(6);
            towerBuiltAt[aktualneOznacenaVez] = true;
            closeBuild();
            openUpgrade();
        }
        else
        {
            
        }
    }

    public void T4()
    {
        if (gamePaused)
            return;
        if (canBuildTower[0] == false)
            return;

        float price = ObjToChange.GetComponentInChildren<setTower>().getPrice(9);
        if (totalMoney - price >= 0)
        {
            buildSound.Play();
            odebratPenize((int)price);
            ObjToChange.GetComponentInChildren<setTower>().activateTower(9);
            towerBuiltAt[aktualneOznacenaVez] = true;
            closeBuild();
            openUpgrade();
        }
        else
        {
            
        }
    }

    public void T5()
    {
        if (gamePaused)
            return;
        if (canBuildTower[6] == false)
            return;

        float price = ObjToChange.GetComponentInChildren<setTower>().getPrice(12);
        if (totalMoney - price >= 0)
        {
            buildSound.Play();
            odebratPenize((int)price);
            ObjToChange.GetComponentInChildren<setTower>().activateTower(12);
            towerBuiltAt[aktualneOznacenaVez] = true;
            closeBuild();
            openUpgrade();
        }
        else
        {
           
        }
    }

    public void T6()
    {
        if (gamePaused)
            return;
        if (canBuildTower[2] == false)
            return;

        float price = ObjToChange.GetComponentInChildren<setTower>().getPrice(15);
        if (totalMoney - price >= 0)
        {
            buildSound.Play();
            odebratPenize((int)price);
            ObjToChange.GetComponentInChildren<setTower>().activateTower(15);
            towerBuiltAt[aktualneOznacenaVez] = true;
            closeBuild();
            openUpgrade();
        }
        else
        {
            
        }
    }

    public void T7()
    {
        if (gamePaused)
            return;
        if (canBuildTower[11] == false)
            return;

        float price = ObjToChange.GetComponentInChildren<setTower>().getPrice(18);
        if (totalMoney - price >= 0)
        {
            buildSound.Play();
            odebratPenize((int)price);
            ObjToChange.GetComponentInChildren<setTower>().activateTower(18);
            towerBuiltAt[aktualneOznacenaVez] = true;
            closeBuild();
            openUpgrade();
        }
        else
        {
            
        }
    }

    public void T8()
    {
        if (gamePaused)
            return;
        if (canBuildTower[13] == false)
            return;

        float price = ObjToChange.GetComponentInChildren<setTower>().getPrice(21);
        if (totalMoney - price >= 0)
        {
            buildSound.Play();
            odebratPenize((int)price);
            ObjToChange.GetComponentInChildren<setTower>().activateTower(21);
            towerBuiltAt[aktualneOznacenaVez] = true;
            closeBuild();
            openUpgrade();
        }
        else
        {
            
        }
    }

    public void T9()
    {
        if (gamePaused)
            return;
        if (canBuildTower[4] == false)
            return;

        float price = ObjToChange.GetComponentInChildren<setTower>().getPrice(24);
        if (totalMoney - price >= 0)
        {
            buildSound.Play();
            odebratPenize((int)price);
            ObjToChange.GetComponentInChildren<setTower>().activateTower(24);
            towerBuiltAt[aktualneOznacenaVez] = true;
            closeBuild();
            openUpgrade();
        }
        else
        {
            
        }
    }

    public void T10()
    {
        if (gamePaused)
            return;
        if (canBuildTower[12] == false)
            return;

        float price = ObjToChange.GetComponentInChildren<setTower>().getPrice(27);
        if (totalMoney - price >= 0)
        {
            buildSound.Play();
            odebratPenize((int)price);
            ObjToChange.GetComponentInChildren<setTower>().activateTower(27);
            towerBuiltAt[aktualneOznacenaVez] = true;
            closeBuild();
            openUpgrade();
        }
        else
        {
            
        }
    }

    public void T11()
    {
        if (gamePaused)
            return;
        if (canBuildTower[8] == false)
            return;

        float price = ObjToChange.GetComponentInChildren<setTower>().getPrice(30);
        if (totalMoney - price >= 0)
        {
            buildSound.Play();
            odebratPenize((int)price);
            ObjToChange.GetComponentInChildren<setTower>().activateTower(30);
            towerBuiltAt[aktualneOznacenaVez] = true;
            closeBuild();
            openUpgrade();
        }
        else
        {
            
        }
    }

    public void T12()
    {
        if (gamePaused)
            return;
        if (canBuildTower[5] == false)
            return;

        float price = ObjToChange.GetComponentInChildren<setTower>().getPrice(33);
        if (totalMoney - price >= 0)
        {
            buildSound.Play();
            odebratPenize((int)price);
            ObjToChange.GetComponentInChildren<setTower>().activateTower(33);
            towerBuiltAt[aktualneOznacenaVez] = true;
            closeBuild();
            openUpgrade();
        }
        else
        {
            
        }
    }

    public void T13()
    {
        if (gamePaused)
            return;
        if (canBuildTower[9] == false)
            return;

        float price = ObjToChange.GetComponentInChildren<setTower>().getPrice(36);
        if (totalMoney - price >= 0)
        {
            buildSound.Play();
            odebratPenize((int)price);
            ObjToChange.GetComponentInChildren<setTower>().activateTower(36);
            towerBuiltAt[aktualneOznacenaVez] = true;
            closeBuild();
            openUpgrade();
        }
        else
        {
            
        }
    }

    public void T14()
    {
        if (gamePaused)
            return;
        if (canBuildTower[7] == false)
            return;

        float price = ObjToChange.GetComponentInChildren<setTower>().getPrice(39);
        if (totalMoney - price >= 0)
        {
            buildSound.Play();
            odebratPenize((int)price);
            ObjToChange.GetComponentInChildren<setTower>().activateTower(39);
            towerBuiltAt[aktualneOznacenaVez] = true;
            closeBuild();
            openUpgrade();
        }
        else
        {
            
        }
    }

    public void T15()
    {
        if (gamePaused)
            return;
        if (canBuildTower[14] == false)
            return;

        float price = ObjToChange.GetComponentInChildren<setTower>().getPrice(42);
        if (totalMoney - price >= 0)
        {
            buildSound.Play();
            odebratPenize((int)price);
            ObjToChange.GetComponentInChildren<setTower>().activateTower(42);
            towerBuiltAt[aktualneOznacenaVez] = true;
            closeBuild();
            openUpgrade();
        }
        else
        {
            
        }
    }

    public void T16()
    {
        if (gamePaused)
            return;
        if (canBuildTower[10] == false)
            return;

        float price = ObjToChange.GetComponentInChildren<setTower>().getPrice(45);
        if (totalMoney - price >= 0)
        {
            buildSound.Play();
            odebratPenize((int)price);
            ObjToChange.GetComponentInChildren<setTower>().activateTower(45);
            towerBuiltAt[aktualneOznacenaVez] = true;
            closeBuild();
            openUpgrade();
        }
        else
        {
            
        }
    }

	public void rate(){
		#if UNITY_ANDROID
		if (!Amazon) {
			AndroidRateUsPopUp rateUs = AndroidRateUsPopUp.Create ("Rate Us", "Do you like the game? Please support us and add 5 star rating in the store. THX!\n\n PT: Você gosta do jogo? Por favor, apoiem-nos e adicione classificação de 5 estrelas na loja. Obrigado!\n\n ID: Apakah Anda menyukai permainan? Kami mohon dukungan dan menambahkan rating bintang 5 di toko. Terima kasih!\n\n ES: Si te gusta nuestro juego se puede disfrutar de nuestros otros juegos. Por favor, intente nuestros otros juegos. GRACIAS\n\n FR: Si vous aimez notre jeu, vous pouvez profiter de nos autres jeux. S'il vous plaît essayer nos autres jeux. MERCI", "market://details?id=com.welnetra.glowball");
			rateUs.ActionComplete += OnRatePopUpClose;
		}
		if (Amazon){
			AndroidRateUsPopUp rateUs = AndroidRateUsPopUp.Create ("Rate Us", "Do you like the game? Please support us and add 5 star rating in the store. THX!\n\n PT: Você gosta do jogo? Por favor, apoiem-nos e adicione classificação de 5 estrelas na loja. Obrigado!\n\n ID: Apakah Anda menyukai permainan? Kami mohon dukungan dan menambahkan rating bintang 5 di toko. Terima kasih!\n\n ES: Si te gusta nuestro juego se puede disfrutar de nuestros otros juegos. Por favor, intente nuestros otros juegos. GRACIAS\n\n FR: Si vous aimez notre jeu, vous pouvez profiter de nos autres jeux. S'il vous plaît essayer nos autres jeux. MERCI", "http://www.amazon.com/s/ref=bl_sr_mobile-apps?_encoding=UTF8&field-brandtextbin=BravoVio&node=2350149011");
			rateUs.ActionComplete += OnRatePopUpClose;
		}
		#endif
	}

	private void OnRatePopUpClose (AndroidDialogResult result) {
		switch(result) {
		case AndroidDialogResult.RATED:	
			PlayerPrefs.SetInt ("showToast", 1);
			break;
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
		}
	}

	public void showAd(){	

		if (Reklama) {
			return;
		}
		Reklama = true;
		int adIndex = PlayerPrefs.GetInt ("ad");
		if (adIndex == 0) {
			reklamy [adIndex].GetComponent<UnityAdsPlay> ().ShowAd ();
		} else if (adIndex == 1) {
			reklamy [adIndex].GetComponent<Applovin_example> ().showAddFullScreen ();
		} else if (adIndex == 2) {
			reklamy [adIndex].GetComponent<ChartBoostC> ().ShowCharboostAd ();
		}
		adIndex++;
		if (adIndex > 2) {
			adIndex = 0;
		}
		PlayerPrefs.SetInt ("ad", adIndex);	
		Invoke ("ReklamaFalse", 5f);
	}

	void ReklamaFalse(){
		Reklama = false;
	}

}
