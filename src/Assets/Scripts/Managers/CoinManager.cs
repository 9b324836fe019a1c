/*
 * Keeps the coin balance in a static field that is mirrored to PlayerPrefs on every change, and
 * exposes the instance through activeObject. AddCoins reports spending to MissionManager. It also
 * switches the shield button's animation and collider when the balance moves across the shield
 * price. UseShield charges that price, then raises it.
 */
using UnityEngine;

public class CoinManager : MonoBehaviour {

	public static CoinManager activeObject;
	
	public static int coins = 100;
	public static int skipMultiliperPrice = 100;
	public static int facbookLoginGain = 1000;

	public TextMesh priceShield;
	
	[HideInInspector]
	public bool firstCoins;
	
	[HideInInspector]
	private int shieldUsePrice = 50;
	
	[HideInInspector]
	private int headStartPrice = 200;
	
	public int ShieldUsePrice {
	     get {
			return shieldUsePrice;
		}
	}
	
	public int HeadStartPrice {
	     get {
			return headStartPrice;
		}
	}
	
	/// <summary>
	/// On first run, the default balance of 100 is written out. Later runs load the saved balance
	/// into the static field.
	/// </summary>
	void Awake() {
		if (!PlayerPrefs.HasKey("coins")) {
			PlayerPrefs.SetInt("coins", coins);
			PlayerPrefs.Save();
		} else {
			coins = PlayerPrefs.GetInt("coins");
		}
		
		activeObject = this;
	}
	
	public void AddCoins(int amount) {
		if (Platformer2DUserControl.start && amount > 0) {
			firstCoins = true;
		}
		
		if(amount < 0) {
			MissionManager.activeObject.CheckMission("spend", -amount);
		}
		
		// The flag is set when the balance was already below the price, or when this spend drops
		// it below. With price 50, coins 60 and amount -20, 50 > 40 sets it.
		bool checkShieldButton = false;
		
		if(shieldUsePrice > coins) {
			checkShieldButton = true;
		}
		if(amount < 0 && shieldUsePrice > coins + amount) {
			checkShieldButton = true;
		}
		
		coins += amount;
		
		PlayerPrefs.SetInt("coins", coins);
		PlayerPrefs.Save();
		
		
		// The button is animated only while the player has the shield upgrade and no shield is
		// active. The reverse play marks it as affordable. The forward play runs only if the
		// reverse play came last, as shown by a negative speed, and it also disables the button's
		// collider.
		if(RewardsScript.shieldLevel > 0 && checkShieldButton && !PlatformerCharacter2D.activeObject.isShilded) {
			if(shieldUsePrice <= coins){
				AnimationExtensions.PlayReverseSpeed(MenuScript.activeObject.buttonShield.animation, "ButtonShieldActivated 2", -1);
			} else if (MenuScript.activeObject.buttonShield.animation["ButtonShieldActivated 2"].speed < 0){
				AnimationExtensions.PlayRegularSpeed(MenuScript.activeObject.buttonShield.animation, "ButtonShieldActivated 2", 1f);
				MenuScript.activeObject.buttonShield.collider.enabled = false;
			}
		}
	}
	
	public void UseShield() {
		AddCoins(-shieldUsePrice);
		// The price grows by half of itself, truncated: 50 becomes 75, then 112.
		shieldUsePrice += (int)(shieldUsePrice * .5f);
		priceShield.text = shieldUsePrice.ToString();
		if(shieldUsePrice <= coins){
			MenuScript.activeObject.buttonShield.collider.enabled = true;
		} else {
			MenuScript.activeObject.buttonShield.collider.enabled = false;
		}
	}
}
