using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine stand-in is static state: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the game at the menu through the example host and plays it as a player does.
public abstract class Player : IDisposable
{
	protected Player()
	{
		Engine.Reset();
		PlayerPrefs.DeleteAll();
		Host.Start();
	}

	// An exception inside a script is only logged by the engine, as in Unity: none may happen.
	public void Dispose() => Assert.DoesNotContain(Engine.reports, r => r.StartsWith("exception"));

	protected static void Run(params string[] commands)
	{
		foreach (string command in commands)
			Host.Run(command);
	}

	protected static int Count(string report) => Engine.reports.Count(r => r == report);
	protected static bool Reported(string report) => Engine.reports.Contains(report);
	protected static mainmenu Menu => UnityEngine.Object.FindObjectsOfType<mainmenu>()[0];
	protected static guiScript Gui => UnityEngine.Object.FindObjectsOfType<guiScript>()[0];
	protected static Animator Panel(int i) => Gui.animaceNGUI[i].GetComponent<Animator>();
	protected static setTower Place(string name) => GameObject.Find(name).GetComponentInChildren<setTower>();
	protected static minion Enemy(string name) => Host.LiveEnemies().Single(m => m.name == name);

	protected static void LoadMenu()
	{
		SceneManager.LoadScene("menu");
		Engine.Frame(0f);
	}

	// Read off the bar's cache, which the enemy keeps from its first second on.
	protected static float Health(string name) =>
		Enemy(name).Hideobject.transform.parent.GetComponent<cacheSliderValue>().sliderValue * Enemy(name).maxHealth;

	protected static void KillAll()
	{
		foreach (minion m in Host.LiveEnemies())
			Run("hit " + m.name + " Arrow 100000");
	}

	protected static void ClearWave()
	{
		KillAll();
		Run("wait 5");
	}
}
