/*
 * Loads saved upgrade levels and counters on Awake and exposes itself through activeObject. Each
 * Upgrade call grants the upgrades entry at rewardsLevel, or 500 coins once the list is used up.
 * It then raises mission difficulty and the multiplier and saves everything.
 */
using UnityEngine;

public class RewardsScript : MonoBehaviour {
	public enum UpgradeType{
		railUnlocked,warpLevel,trambolineLevel,shieldLevel,crateLevel,headStartLevel,coins100,coins200,coins500,coins1000
	}
	/// <summary>
	/// Static so other scripts read them directly; Awake replaces them with saved values, or 0 for
	/// a missing key.
	/// </summary>
	public static int railUnlocked=0,warpLevel,trambolineLevel,shieldLevel,crateLevel,headStartLevel,rewardsLevel,activatedMissions;
	/// <summary>
	/// Sets the reward order: rewardsLevel 0 unlocks the rail, 1 raises the shield; shieldLevel
	/// appears twice.
	/// </summary>
	public UpgradeType[] upgrades = new UpgradeType[] { UpgradeType.railUnlocked , UpgradeType.shieldLevel, UpgradeType.headStartLevel, UpgradeType.trambolineLevel, UpgradeType.crateLevel, UpgradeType.warpLevel, UpgradeType.shieldLevel};
	public static RewardsScript activeObject;
	// Use this for initialization
	void Awake () {
		activeObject = this;
		rewardsLevel = PlayerPrefs.GetInt ("rewardsLevel");
		railUnlocked = PlayerPrefs.GetInt ("railUnlocked");
		warpLevel = PlayerPrefs.GetInt ("warpLevel");
		trambolineLevel = PlayerPrefs.GetInt ("trambolineLevel");
		shieldLevel = PlayerPrefs.GetInt ("shieldLevel");
		crateLevel = PlayerPrefs.GetInt ("crateLevel");
		headStartLevel = PlayerPrefs.GetInt ("headStartLevel");
		activatedMissions = PlayerPrefs.GetInt ("activatedMissions");
	}
	public string Upgrade(){
		string upgradeStr=string.Empty;
		// Costs five activated missions per reward; the new count is saved near the end.
		activatedMissions -= 5;
		if (rewardsLevel < upgrades.Length) {
			// Format "g" gives the member name, e.g. "shieldLevel", which is returned.
			upgradeStr = upgrades [rewardsLevel].ToString("g");
			switch (upgrades [rewardsLevel]) {
			case UpgradeType.railUnlocked:
				PlayerPrefs.SetInt ("railUnlocked", ++railUnlocked);
				break;
			case UpgradeType.warpLevel:
				PlayerPrefs.SetInt ("warpLevel", ++warpLevel);
				break;
			case UpgradeType.trambolineLevel:
				PlayerPrefs.SetInt ("trambolineLevel", ++trambolineLevel);
				break;
			case UpgradeType.shieldLevel:
				PlayerPrefs.SetInt ("shieldLevel", ++shieldLevel);
				break;
			case UpgradeType.crateLevel:
				PlayerPrefs.SetInt ("crateLevel", ++crateLevel);
				break;
			case UpgradeType.headStartLevel:
				PlayerPrefs.SetInt ("headStartLevel", ++headStartLevel);
				break;
			case UpgradeType.coins100:
				CoinManager.activeObject.AddCoins (100);
				break;
			case UpgradeType.coins200:
				CoinManager.activeObject.AddCoins (200);
				break;
			case UpgradeType.coins500:
				CoinManager.activeObject.AddCoins (500);
				break;
			case UpgradeType.coins1000:
				CoinManager.activeObject.AddCoins (1000);
				break;
			default:
				break;
			}
		} else {
			// With seven entries, rewardsLevel 7 or above lands here on every call.
			upgradeStr="Coins500";
			CoinManager.activeObject.AddCoins (500);
		}
		MissionManager.activeObject.missionDifficulty++;
		PlayerPrefs.SetInt ("missionDifficulty", MissionManager.activeObject.missionDifficulty);
		// The multiplier rises by one per reward up to 30, and the Multiplier text is refreshed.
		if (ScoreManager.multiplier < 30) {
			PlayerPrefs.SetInt ("multiplier", ++ScoreManager.multiplier);
			GameObject.Find("Multiplier").TextMesh().text="x"+ScoreManager.multiplier;
		}
		PlayerPrefs.SetInt("activatedMissions",activatedMissions);
		// rewardsLevel keeps advancing past the list length, so later calls stay in the fallback
		// branch.
		PlayerPrefs.SetInt ("rewardsLevel", ++rewardsLevel);
		PlayerPrefs.Save ();
		return upgradeStr;
	}
}
