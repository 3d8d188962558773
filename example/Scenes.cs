// The example host's scenes: what Unity would load for "menu" and "towers_level", built in code and
// wired as the editor would wire them. Numbers are plain, chosen so a level plays in minutes.
using System.Linq;
using UnityEngine;
using UnityStandardAssets.ImageEffects;

/// <summary>
/// Host stores Build in Engine.sceneBuilder. Engine.LoadPendingScene clears the old scene, sets
/// loading and then calls Build. Because of that, no Awake runs until every object here exists and
/// all the editor-style cross references are set.
/// </summary>
public static class Scenes
{
	// name (as minion.Die knows it), health, speed, armour, gold
	static readonly (string name, float health, float speed, minion.armorTypes armour, int money)[] kinds = {
		("ORC", 200, 4, minion.armorTypes.heavyArmor, 20),
		("GOBLIN", 100, 5, minion.armorTypes.lightArmor, 10),
		("GIANT_RAT", 120, 6, minion.armorTypes.unarmored, 5),
		("TROLL", 400, 3, minion.armorTypes.heavyArmor, 30),
		("HARPY", 150, 4, minion.armorTypes.lightArmor, 15),
		("GOLEM", 1000, 2, minion.armorTypes.heavyArmor, 50),
	};
	/// <summary>
	/// One spell prefab per tag, in spell-index order. ScreenRaycaster instantiates
	/// spells[gui.spellIndex], so index 0 is the prefab tagged SpellDeath.
	/// </summary>
	static readonly string[] spellTags = { "SpellDeath", "SpellLightning", "SpellHole", "SpellImpact" };
	/// <summary>
	/// Seconds each cooldown sprite takes to drain, by the same index. FillAmountLower lowers
	/// fillAmount by deltaTime / cooldown, so at time scale 1 a full sprite for spell 1 (10 s)
	/// empties after 100 of the host's 0.1 s frames, and canCastSpellsArray[0] then becomes true.
	/// </summary>
	static readonly float[] spellCooldowns = { 10, 15, 20, 30 };

	/// <summary>
	/// An unknown name only logs. The old scene is already cleared by then, so the host is left
	/// with an empty scene and shows just its name.
	/// </summary>
	public static void Build(string name)
	{
		if (name == "menu")
			Menu();
		else if (name == "towers_level")
			Level();
		else
			Debug.Log("no scene called " + name);
	}

	/// <summary>
	/// The object starts as a root, because the GameObject constructor adds it to Engine.roots, and
	/// moves under parent when one is given. The active flag is set before any Awake, so Awaken
	/// skips an object built inactive at load; its components wake only when something later
	/// activates it.
	/// </summary>
	static GameObject Obj(string name, GameObject parent = null, bool active = true, string tag = "Untagged")
	{
		var go = new GameObject(name) { tag = tag };
		if (parent != null)
			go.transform.parent = parent.transform;
		go.SetActive(active);
		return go;
	}

	/// <summary>
	/// Names count from 1, so element 0 of Objs("tower page", 16, ...) is "tower page 1". The host
	/// prints these names for open pages.
	/// </summary>
	static GameObject[] Objs(string name, int count, GameObject parent, bool active) =>
		Enumerable.Range(1, count).Select(i => Obj(name + " " + i, parent, active)).ToArray();

	static void Menu()
	{
		// The options panel is built inactive, so the host reports the main panel until a button
		// switches the panels.
		var ui = Obj("UI Root");
		var menu = ui.AddComponent<mainmenu>();
		menu.tlacitkaMenu = new[] { Obj("menu buttons", ui), Obj("options buttons", ui, false) };
		menu.ImageToShare = new Texture2D();
	}

	static void Level()
	{
		// Tagged MainCamera so that Camera.main, which searches by that tag, finds it.
		var camera = Obj("Main Camera", tag: "MainCamera");
		camera.AddComponent<Camera>();
		camera.AddComponent<ColorCorrectionCurves>();
		camera.AddComponent<Tonemapping>();
		camera.AddComponent<BloomOptimized>();
		camera.AddComponent<BoxCollider>();

		var ui = Obj("UI Root");
		var gui = ui.AddComponent<guiScript>();
		gui.detail = new[] { Obj("detail trees", active: false), Obj("detail rocks", active: false) };
		// Seven panels by index; the first five start active and the two anchors inactive (i < 5).
		// The host reads the "open" bool on panels 0 and 2 and the last state played on panel 3.
		gui.animaceNGUI = new[] { "build left", "build right", "upgrade", "spells", "spells button", "anchor build", "anchor upgrade" }
			.Select((n, i) => Obj(n, ui, i < 5)).ToArray();
		foreach (var panel in gui.animaceNGUI)
			panel.AddComponent<Animator>();
		// as closeDetailview leaves them, unpaused
		gui.detailViewObjNaPrepnuti = Objs("view", 15, ui, false);
		// Objs builds all 15 views inactive; these seven indices (view 1, 7, 8 and 12 to 15) are
		// then switched on.
		foreach (int i in new[] { 0, 6, 7, 11, 12, 13, 14 })
			gui.detailViewObjNaPrepnuti[i].SetActive(true);
		gui.detailViewObjNaPrepnuti[7].AddComponent<BoxCollider>();
		gui.detailViewTowerWindow = Objs("tower page", 16, ui, false);
		gui.detailViewTowerObj = Objs("tower model", 16, ui, false);
		gui.detailViewMinionDesc = Objs("enemy page", 29, ui, false);
		gui.detailViewMinionObj = Objs("enemy model", 29, ui, false);
		// All five hints start active. The first two get a sprite and a button and are then
		// hidden; the host lists them by sprite name once they are shown.
		gui.topHintButtons = Objs("hint", 5, ui, true);
		foreach (var hint in gui.topHintButtons.Take(2))
		{
			hint.AddComponent<UISprite>();
			hint.AddComponent<UIButton>();
			hint.SetActive(false);
		}
		gui.topHintButtons[4].AddComponent<Animator>();
		gui.stars = Objs("star", 5, ui, false);
		gui.zamky = Objs("lock", 15, ui, true);
		gui.priceLabely = Objs("price", 15, ui, false);
		gui.levelCompleteWindow = Obj("level complete", ui, false);
		gui.gameCompleteWindow = Obj("game complete", ui, false);
		gui.gameOverWindow = Obj("game over", ui, false);
		gui.money = Obj("money label", ui).AddComponent<UILabel>();
		gui.zivoty = Obj("life label", ui).AddComponent<UILabel>();
		gui.wave = Obj("wave label", ui).AddComponent<UILabel>();
		// Starts at wave 1 because wave.Start sends the first pack itself.
		gui.wave.text = "WAVE: 1";
		// Parented to the level-complete window, so it is hidden along with it.
		gui.reward = Obj("reward label", gui.levelCompleteWindow).AddComponent<UILabel>();
		gui.moneySound = Obj("money", ui).AddComponent<AudioSource>();
		gui.buildSound = Obj("build", ui).AddComponent<AudioSource>();
		gui.denySound = Obj("deny", ui).AddComponent<AudioSource>();
		// Each of the four cooldown sprites learns its gui, index and cooldown, and
		// FillAmountLower.Awake finds the UISprite on the same object. fillAmount starts at 0 and
		// refill at false, so nothing drains until refill is set.
		gui.cooldownSprites = new FillAmountLower[4];
		for (int i = 0; i < 4; i++)
		{
			var sprite = Obj("cooldown " + (i + 1), ui);
			sprite.AddComponent<UISprite>();
			gui.cooldownSprites[i] = sprite.AddComponent<FillAmountLower>();
			gui.cooldownSprites[i].guiSkript = gui;
			gui.cooldownSprites[i].spellIndex = i;
			gui.cooldownSprites[i].cooldown = spellCooldowns[i];
		}
		// Chests are root objects named chest1 to chest3, with no space, unlike Objs names. They
		// start hidden, and the host's tap can find one by name only once it is active, because
		// GameObject.Find skips inactive objects.
		gui.chesty = Enumerable.Range(1, 3).Select(i => Obj("chest" + i, active: false)).ToArray();
		foreach (var chest in gui.chesty)
		{
			chest.AddComponent<BoxCollider>();
			var skript = chest.AddComponent<chestSkript>();
			skript.bonus = 100;
			skript.guiSkript = gui;
		}
		gui.reklamy = new[] { Obj("Unity Ads"), Obj("AppLovin"), Obj("Chartboost") };
		gui.reklamy[0].AddComponent<UnityAdsPlay>();
		gui.reklamy[1].AddComponent<Applovin_example>();
		gui.reklamy[2].AddComponent<ChartBoostC>();

		// Three waypoints form an L of 60 + 60 = 120 units.
		var path = Obj("Path", tag: "Path");
		path.AddComponent<SWS.PathManager>().waypoints = new[] { new Vector3(0, 0, 0), new Vector3(60, 0, 0), new Vector3(60, 0, 60) }
			.Select((p, i) => { var point = Obj("waypoint " + (i + 1), path); point.transform.position = p; return point.transform; }).ToArray();

		// Tagged Packs because gold.pay finds the wave by this tag, and the gui through the wave.
		var packs = Obj("Packs", tag: "Packs");
		gui.waveSkript = packs.AddComponent<wave>();
		gui.waveSkript.guiSkript = gui;
		var goldPrefab = Engine.Prefab(Obj("gold"));
		goldPrefab.AddComponent<gold>();
		// 29 pack prefabs, one per wave; sendNextWave(level) instantiates packs[level - 1].
		gui.waveSkript.packs = Enumerable.Range(1, 29).Select(n => Pack(n, goldPrefab)).ToArray();

		// Three tower places named place1 to place3, at x = 10, 20 and 30.
		var places = Enumerable.Range(1, 3).Select(Place).ToArray();
		gui.screenRay = Obj("ScreenRaycaster").AddComponent<ScreenRaycaster>();
		gui.screenRay.guiSkript = gui;
		gui.screenRay.towerPlaces = places;
		gui.screenRay.spells = spellTags.Select(t => Engine.Prefab(Obj(t, tag: t))).ToArray();
		// The ground has neither modifyTower nor chestSkript, so tapping it does something only
		// while a spell is armed.
		Obj("ground").AddComponent<BoxCollider>();
	}

	// Wave n: one to three enemies of several kinds.
	static GameObject Pack(int n, GameObject goldPrefab)
	{
		var pack = Obj("pack " + n);
		// Wave n has 1 + n % 3 enemies, with kind (n + i) % 6. Wave 1 gives GIANT_RAT1 and TROLL2,
		// wave 2 gives TROLL1, HARPY2 and GOLEM3, and wave 3 gives HARPY1 alone.
		for (int i = 1; i <= 1 + n % 3; i++)
			Enemy(kinds[(n + i) % kinds.Length], i, pack, goldPrefab);
		// Only the pack is taken out of roots; its enemies sit under it, so they leave the scene
		// with it.
		return Engine.Prefab(pack);
	}

	static void Enemy((string name, float health, float speed, minion.armorTypes armour, int money) kind, int i, GameObject pack, GameObject goldPrefab)
	{
		// The name is the kind plus its place in the pack, such as ORC1; the host's hit command
		// picks a live enemy by this name.
		var enemy = Obj(kind.name + i, pack);
		var m = enemy.AddComponent<minion>();
		m.splineM = enemy.AddComponent<SWS.splineMove>();
		enemy.AddComponent<BoxCollider>();
		enemy.AddComponent<AudioSource>();
		m.maxHealth = kind.health;
		m.moveSpeed = kind.speed;
		m.armorType = kind.armour;
		m.money = kind.money;
		m.moneyPrefab = goldPrefab;
		m.particleEffect = new[] { Obj("poison effect", enemy, false), Obj("fire effect", enemy, false), Obj("ice effect", enemy, false) };
		// The host counts an enemy as alive while this first mesh is active.
		m.currentMeshes = new[] { Obj("mesh", enemy) };
		if (kind.name == "GOLEM")
			m.specialDead = Obj("rubble", enemy, false);
		// HUD holds the cached health fraction. While the bar below it is hidden, the host shows
		// that cached value instead of the slider's.
		var hud = Obj("HUD", enemy);
		enemy.AddComponent<ColliderDisplayText>().mText = hud.AddComponent<UILabel>();
		hud.AddComponent<cacheSliderValue>();
		m.Hideobject = Obj("health bar", hud, false);
		m.Hideobject.AddComponent<UISlider>();
		m.Hideobject.AddComponent<setProgressBar>();
	}

	// A tower place: its range sphere and 48 towers, 16 kinds in 3 levels.
	static GameObject Place(int n)
	{
		var place = Obj("place" + n);
		place.transform.position = new Vector3(10 * n, 0, 5);
		place.AddComponent<BoxCollider>();
		var modify = place.AddComponent<modifyTower>();
		modify.sphere = Obj("range", place, false);
		var towers = Obj("towers", place);
		modify.skriptSetTower = towers.AddComponent<setTower>();
		for (int i = 0; i < 48; i++)
		{
			// Index i is kind i / 3 + 1 at level i % 3 + 1, so i = 7 is T3 level 2. All towers
			// start hidden.
			modify.skriptSetTower.towers[i] = Obj("T" + (i / 3 + 1) + " level " + (i % 3 + 1), towers, false);
			// Price rises 20 per kind and 50 per level. For example, i = 7 costs 100 + 40 + 50 =
			// 190, and the last tower (T16 level 3) costs 100 + 300 + 100 = 500.
			modify.skriptSetTower.prices[i] = 100 + 20 * (i / 3) + 50 * (i % 3);
		}
		return place;
	}
}
