/*
 * Runs the game headless: builds the scene (also set as Host.buildScene for level loads), runs
 * args[0] frames or 300, prints active non-empty TextMesh texts and the coins, and returns 1 if
 * any error was recorded.
 */
using System;
using System.Linq;
using UnityEngine;

public static class Program {

	public static int Main(string[] args) {
		WebServer.Use();
		Host.buildScene = Scene.Build;
		Scene.Build();
		Host.Frames(args.Length > 0 ? int.Parse(args[0]) : 300);
		Console.WriteLine("== Main menu (" + LanguageManager.languageName + ")");
		foreach (GameObject text in Host.objects.Where(o => o.activeInHierarchy && o.GetComponents<TextMesh>().Length > 0 && o.GetComponent<TextMesh>().text != "")) {
			Console.WriteLine(text.name + ": " + text.GetComponent<TextMesh>().text.Replace("\n", " "));
		}
		Console.WriteLine("== Coins: " + CoinManager.coins);
		WebServer.Stop();
		return Host.errors.Count == 0 ? 0 : 1;
	}
}
