using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Plays one race from the garage: clicks the race type and Next as a player would, then drives at
/// the given speed and prints the result screen.
/// Usage: dotnet run --project example -- endless|time SPEED_KMH
/// </summary>
public static class Program {

	public static int Main(string[] args) {
		float speed;
		if (args.Length != 2 || (args[0] != "endless" && args[0] != "time") || !float.TryParse(args[1], NumberStyles.Float, CultureInfo.InvariantCulture, out speed) || speed < 0) {
			Console.WriteLine("usage: dotnet run --project example -- endless|time SPEED_KMH");
			return 2;
		}
		UnityEngine.Random.seed = 8;
		Scenes.Persistent();
		Scenes.Garage garage = Scenes.BuildGarage();
		Time.Frame(0.02f);
		Scenes.Click(garage.raceTypes[args[0] == "endless" ? GameData.RACE_TYPE_ENDLESS - 1 : GameData.RACE_TYPE_TIME - 1]);
		Scenes.Click(garage.garNext);
		if (Application.loadedLevelName != Scenes.RaceLevel) return 1;

		Scenes.Race race = Scenes.BuildRace();
		Time.Frame(0.02f);
		if (!Scenes.PlayRace(race, speed, 600f)) {
			Console.WriteLine("No result after 600 s of racing; stopped.");
			return 1;
		}
		TrafficRaceManager m = race.manager;
		Console.WriteLine();
		Console.WriteLine(m.resTitle.text);
		Console.WriteLine("Close calls:     " + m.resCloseCalls.text + " (" + m.resCloseCallsAns.text + " coins)");
		Console.WriteLine("Distance (km):   " + m.resDistCovered.text + " (" + m.resDistCoveredAns.text + " coins)");
		Console.WriteLine("Overtake bonus:  " + m.resOvertakeBonus.text);
		Console.WriteLine("Coins earned:    " + m.resCoinsEarned.text);
		Console.WriteLine("Total coins:     " + m.resTotalCoins.text);
		GoogleGPGS.Instance().ShowAllLeaderboards();
		GoogleGPGS.Instance().ShowAchievements();
		return 0;
	}
}
