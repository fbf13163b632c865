// Stand-ins for the outside services (not their code): billing (SmartIAP), Play Games (GoogleGPGS) and
// ads (ADManager). Nothing leaves the machine.
using System.Collections.Generic;
using UnityEngine;

// Billing stand-in: every purchase answers unpaid and credits nothing.
public class SmartIAP {
	static SmartIAP instance;

	public static SmartIAP Instance() {
		if (instance == null) instance = new SmartIAP();
		return instance;
	}

	public void Purchase(string sku) {
		Debug.Log("Purchase of " + sku + " did not go through: not paid.");
	}
}

// Play Games stand-in: signs in locally and keeps each board's best and the achievements unlocked.
public class GoogleGPGS {
	public static GoogleGPGS instance;
	bool loggedIn;
	public readonly Dictionary<string, long> scores = new Dictionary<string, long>();
	public readonly List<string> achievements = new List<string>();

	public static GoogleGPGS Instance() {
		if (instance == null) instance = new GoogleGPGS();
		return instance;
	}

	public void Login() {
		loggedIn = true;
		Debug.Log("Signed in to Play Games.");
	}

	public bool IsUserLoggedIn() {
		return loggedIn;
	}

	public void SubmitScore(string boardId, long score) {
		long best;
		if (!scores.TryGetValue(boardId, out best) || score > best) scores[boardId] = score;
	}

	public void UnlockAchievement(string id) {
		if (!achievements.Contains(id)) achievements.Add(id);
	}

	public void ShowAchievements() {
		Debug.Log("Achievements unlocked: " + string.Join(", ", achievements));
	}

	public void ShowAllLeaderboards() {
		foreach (KeyValuePair<string, long> board in scores) Debug.Log("Leaderboard " + board.Key + ": " + board.Value);
	}
}

// Ad stand-in: says where an ad would show.
public class ADManager {
	public static readonly ADManager instance = new ADManager();

	public void ShowRandomAd() {
		Debug.Log("An ad would show here.");
	}
}
