// The example host, the start: loads the scenes as Unity would (Scenes), passes a player's commands
// to the scripts and prints what the screen would show. Commands come one a line on standard input:
//   <method> [number]           press the button wired to that public method of the scene's UI script
//   tap <name>                  tap that object of the level (tower place, chest, ground)
//   hit <enemy> <tag> [damage]  an object with that tag (and damage) enters the enemy's trigger
//   wait <seconds>              let that much time pass, frame by frame
//   answer RATED|REMIND|DECLINED  answer the rate dialog
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Host
{
	const float frameTime = 0.1f;

	public static void Main()
	{
		Start();
		Console.WriteLine(Screen());
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null)
		{
			Console.WriteLine("> " + line);
			try
			{
				Run(line);
			}
			catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
			{
				Console.WriteLine("bad command: " + line);
			}
			Console.WriteLine(Screen());
		}
	}

	public static void Start()
	{
		Engine.sceneBuilder = Scenes.Build;
		SceneManager.LoadScene("menu");
		Engine.Frame(0f);
	}

	public static void Run(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return;
		switch (words[0])
		{
			case "wait":
				for (int i = (int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) / frameTime); i > 0; i--)
					Engine.Frame(frameTime);
				return;
			case "tap":
				var target = GameObject.Find(words[1]);
				var screenRay = UnityEngine.Object.FindObjectsOfType<ScreenRaycaster>().FirstOrDefault();
				if (target == null || screenRay == null)
					Engine.Report("nothing to tap called " + words[1]);
				else
					screenRay.tap(target, target.transform.position);
				break;
			case "hit":
				var enemy = LiveEnemies().FirstOrDefault(e => e.name == words[1]);
				if (enemy == null)
				{
					Engine.Report("no enemy called " + words[1]);
					break;
				}
				// a projectile out of the scene, as the physics would report it
				var shot = Engine.Prefab(new GameObject(words[2]) { tag = words[2] });
				int damage = words.Length > 3 ? int.Parse(words[3]) : 10;
				shot.AddComponent<particleProjectile>().damage = damage;
				shot.AddComponent<Projectile_BallTurret>().damage = damage;
				enemy.gameObject.SendMessage("OnTriggerEnter", shot.AddComponent<BoxCollider>());
				break;
			case "answer":
				if (!Enum.TryParse(words[1], out AndroidDialogResult result) || !AndroidRateUsPopUp.Answer(result))
					Engine.Report("no dialog to answer " + words[1]);
				break;
			default:
				MonoBehaviour ui = UiScript();
				if (ui == null || ui.GetType().GetMethod(words[0], BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly) == null)
					Engine.Report("no button " + words[0]);
				else
					ui.gameObject.SendMessage(words[0], words.Length > 1 ? int.Parse(words[1]) : null);
				break;
		}
		// the rest of the frame in which the input came
		Engine.Frame(0f);
	}

	static MonoBehaviour UiScript() => Engine.sceneName == "menu"
		? UnityEngine.Object.FindObjectsOfType<mainmenu>().FirstOrDefault()
		: UnityEngine.Object.FindObjectsOfType<guiScript>().FirstOrDefault();

	// A dead enemy hides its meshes while its death plays.
	public static minion[] LiveEnemies() => UnityEngine.Object.FindObjectsOfType<minion>().Where(m => m.currentMeshes[0].activeSelf).ToArray();

	public static string Screen()
	{
		if (Engine.sceneName == "menu")
		{
			var menu = (mainmenu)UiScript();
			return "menu: " + (menu.tlacitkaMenu[1].activeSelf ? "options" : "main") + " panel | start money " + PlayerPrefs.GetInt("initMoney")
				+ " | quality " + QualitySettings.GetQualityLevel();
		}
		var gui = (guiScript)UiScript();
		if (gui == null)
			return Engine.sceneName;
		string screen = gui.money.text + " | " + gui.zivoty.text + " | " + gui.wave.text + " | time scale " + Time.timeScale;
		var open = new System.Collections.Generic.List<string>();
		if (gui.animaceNGUI[0].GetComponent<Animator>().GetBool("open")) open.Add("build panel");
		if (gui.animaceNGUI[2].GetComponent<Animator>().GetBool("open")) open.Add("upgrade panel");
		if (gui.animaceNGUI[3].GetComponent<Animator>().lastState == "SpellsUp") open.Add("spells panel");
		if (gui.levelCompleteWindow.activeSelf) open.Add("level complete " + gui.stars.Count(s => s.activeSelf) + " stars " + gui.reward.text);
		if (gui.gameOverWindow.activeSelf) open.Add("game over");
		if (gui.gameCompleteWindow.activeSelf) open.Add("game complete");
		open.AddRange(gui.detailViewTowerWindow.Where(p => p.activeSelf).Select(p => "towers book " + p.name));
		open.AddRange(gui.detailViewMinionDesc.Where(p => p.activeSelf).Select(p => "enemies book " + p.name));
		open.AddRange(gui.topHintButtons.Take(2).Where(h => h.activeSelf).Select(h => "hint " + h.GetComponent<UISprite>().spriteName));
		open.AddRange(gui.chesty.Where(c => c != null && c.activeSelf).Select(c => "chest " + c.name));
		if (open.Count > 0)
			screen += "\nopen: " + string.Join(", ", open);
		screen += "\nenemies: " + string.Join(", ", LiveEnemies().Select(m => m.name + " health bar "
			+ (m.Hideobject.activeSelf ? m.Hideobject.GetComponent<UISlider>().value.ToString("0.00", CultureInfo.InvariantCulture)
				: m.Hideobject.transform.parent.GetComponent<cacheSliderValue>().sliderValue.ToString("0.00", CultureInfo.InvariantCulture) + " (hidden)")));
		screen += "\nplaces: " + string.Join(", ", gui.screenRay.towerPlaces.Select(p => p.name + " "
			+ (p.GetComponentInChildren<setTower>().activeTower?.name ?? "empty") + (p.GetComponent<modifyTower>().sphere.activeSelf ? " (selected)" : "")));
		screen += "\nspells: " + string.Join(", ", gui.cooldownSprites.Select((c, i) => (i + 1) + " "
			+ (gui.canCastSpellsArray[i] ? "ready" : "cooling " + c.GetComponent<UISprite>().fillAmount.ToString("0.00", CultureInfo.InvariantCulture))))
			+ (gui.screenRay.canCastSpells ? " (armed: tap to cast spell " + (gui.spellIndex + 1) + ")" : "");
		return screen;
	}
}
