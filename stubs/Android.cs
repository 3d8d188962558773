// A plain stand-in for the Android / Google Play plug-in: the device's rate dialog, Google Play
// sign-in and leaderboards, and the share intent. Sign-in and device services are not rebuilt: each
// call reports what it was asked on standard output, and the host answers the rate dialog.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum AndroidDialogResult { RATED, REMIND, DECLINED }

public class AndroidRateUsPopUp
{
	static readonly List<AndroidRateUsPopUp> open = new List<AndroidRateUsPopUp>();
	public event Action<AndroidDialogResult> ActionComplete;

	public static AndroidRateUsPopUp Create(string title, string message, string url)
	{
		Engine.Report("dialog " + title + " (" + url + ")");
		AndroidRateUsPopUp popUp = new AndroidRateUsPopUp();
		open.Add(popUp);
		return popUp;
	}

	// The player answers the newest open dialog; false when none is open.
	public static bool Answer(AndroidDialogResult result)
	{
		if (open.Count == 0)
			return false;
		AndroidRateUsPopUp popUp = open[open.Count - 1];
		open.Remove(popUp);
		Engine.Report("dialog answered " + result);
		popUp.ActionComplete?.Invoke(result);
		return true;
	}
}

public class GooglePlayConnection
{
	public static GooglePlayConnection instance { get; } = new GooglePlayConnection();
	public void Connect() => Engine.Report("Google Play: connect");
}

public class GooglePlayManager
{
	public static GooglePlayManager Instance { get; } = new GooglePlayManager();
	public void ShowLeaderBoardById(string leaderboardId) => Engine.Report("Google Play: leaderboard " + leaderboardId);
}

public static class AndroidSocialGate
{
	public static void StartShareIntent(string caption, string message, Texture2D texture, string packageNamePattern) =>
		Engine.Report("share " + packageNamePattern + ": " + message);
}
