/*
 * Starts the game with French chosen and 321 coins saved, then checks that the main menu shows the
 * French texts and the coin count.
 */
using UnityEngine;
using Xunit;

public class StartTests {

	[Fact]
	public void StartReachesTheMainMenuInTheChosenLanguageWithTheCoins() {
		Game.Start(() => {
			PlayerPrefs.SetString("choosenLanguage", "_fr");
			PlayerPrefs.SetInt("coins", 321);
		}, 100);
		Assert.Equal("Français", LanguageManager.languageName);
		Assert.Equal(LanguageManager.playText, Game.Text("Play"));
		Assert.NotEqual("Play", Game.Text("Play"));
		Assert.Equal("321", Game.Text("CoinsText"));
		Game.NoErrors();
	}
}
