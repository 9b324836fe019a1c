/*
 * Builds the upgrades menu: it plays the menu's spawn animation, sets localized label text and
 * fonts, shows each upgrade's icon and level pips from the levels stored in RewardsScript, and
 * freezes six upgrade holders at staggered points of one shared scroll clip. AnimateButton shrinks
 * a pressed button and restores it on release through the single scaleSave field, so a release has
 * to follow the press of the same button. RaycastFunct maps a screen point to the name of the
 * object under it, trying the GUI camera before the main camera.
 */
using UnityEngine;
using ArabicSupport;

public partial class MenuScript : MonoBehaviour {
	public struct ScoreHelp {
		public int score;
		public string id;
	}
	
	/// <summary>
	/// Every object is looked up by scene name on each call, so the names below must match the
	/// hierarchy exactly.
	/// </summary>
	void PopulateUpgrades(){
		GameObject.Find("Upgrades").animation.PlayRegular("UpgradesMenuSpawnAnimation");
			
		LanguageManager.activeObject.AdjustFont(GameObject.Find("ShieldUpgradeText").TextMesh());
		LanguageManager.activeObject.AdjustFont(GameObject.Find("HeadStartText").TextMesh());
		LanguageManager.activeObject.AdjustFont(GameObject.Find("WarpText").TextMesh());
		LanguageManager.activeObject.AdjustFont(GameObject.Find("CrateText").TextMesh());
		LanguageManager.activeObject.AdjustFont(GameObject.Find("JumpText").TextMesh());
		LanguageManager.activeObject.AdjustFont(GameObject.Find("RailText").TextMesh());
		
		GameObject.Find("ShieldUpgradeText").TextMesh().text =LanguageManager.shieldText;
		GameObject.Find("HeadStartText").TextMesh().text =LanguageManager.headStartText;
		GameObject.Find("WarpText").TextMesh().text =LanguageManager.warpText;
		GameObject.Find("CrateText").TextMesh().text =LanguageManager.crateText;
		GameObject.Find("JumpText").TextMesh().text =LanguageManager.jumpText;
		GameObject.Find("RailText").TextMesh().text =LanguageManager.railText;
		
		// Rail has one pip and is treated as on or off; icon 2 shows when unlocked, and icon 6 is
		// the locked icon every row falls back to.
		if(RewardsScript.railUnlocked > 0){
			GameObject.Find("RewardIcoRail").SpriteRenderer().sprite = rewardIcons[2];
			GameObject.Find("RailText").renderer.enabled = true;
			GameObject.Find("Raillvl1").SpriteRenderer().renderer.enabled = true;
		}else{
			GameObject.Find("RewardIcoRail").SpriteRenderer().sprite = rewardIcons[6];
			GameObject.Find("RailText").renderer.enabled = false;
			GameObject.Find("Raillvl1").SpriteRenderer().renderer.enabled = false;
		}
		
		// Each leveled row shows pips 1 to level and hides level+1 to 6. For example, crateLevel 4
		// shows Cratelvl1 to Cratelvl4 and hides Cratelvl5 and Cratelvl6. Level 0 hides the label
		// and all six pips.
		if(RewardsScript.crateLevel > 0){
			GameObject.Find("RewardIcoCrate").SpriteRenderer().sprite = rewardIcons[0];
			GameObject.Find("CrateText").renderer.enabled = true;
			string tempString = "Cratelvl";
			for(int i=1; i<=RewardsScript.crateLevel; i++){
				GameObject.Find(tempString+i).SpriteRenderer().renderer.enabled = true;
			}
			for(int i=RewardsScript.crateLevel+1; i<=6; i++){
				GameObject.Find(tempString+i).SpriteRenderer().renderer.enabled = false;
			}
		}else{
			GameObject.Find("RewardIcoCrate").SpriteRenderer().sprite = rewardIcons[6];
			GameObject.Find("CrateText").renderer.enabled = false;
			string tempString = "Cratelvl";
			for(int i=1; i<=6; i++){
				GameObject.Find(tempString+i).SpriteRenderer().renderer.enabled = false;
			}
		}
		
		// Head start follows the same pip pattern with icon 5.
		if(RewardsScript.headStartLevel > 0){
			GameObject.Find("RewardIcoHeadStart").SpriteRenderer().sprite = rewardIcons[5];
			GameObject.Find("HeadStartText").renderer.enabled = true;
			string tempString = "HeadStartlvl";
			for(int i=1; i<=RewardsScript.headStartLevel; i++){
				GameObject.Find(tempString+i).SpriteRenderer().renderer.enabled = true;
			}
			for(int i=RewardsScript.headStartLevel+1; i<=6; i++){
				GameObject.Find(tempString+i).SpriteRenderer().renderer.enabled = false;
			}
		}else{
			GameObject.Find("RewardIcoHeadStart").SpriteRenderer().sprite = rewardIcons[6];
			GameObject.Find("HeadStartText").renderer.enabled = false;
			string tempString = "HeadStartlvl";
			for(int i=1; i<=6; i++){
				GameObject.Find(tempString+i).SpriteRenderer().renderer.enabled = false;
			}
		}
		
		// trambolineLevel drives the Jump row, using icon 1.
		if(RewardsScript.trambolineLevel > 0){
			GameObject.Find("RewardIcoJump").SpriteRenderer().sprite = rewardIcons[1];
			GameObject.Find("JumpText").renderer.enabled = true;
			string tempString = "Jumplvl";
			for(int i=1; i<=RewardsScript.trambolineLevel; i++){
				GameObject.Find(tempString+i).SpriteRenderer().renderer.enabled = true;
			}
			for(int i=RewardsScript.trambolineLevel+1; i<=6; i++){
				GameObject.Find(tempString+i).SpriteRenderer().renderer.enabled = false;
			}
		}else{
			GameObject.Find("RewardIcoJump").SpriteRenderer().sprite = rewardIcons[6];
			GameObject.Find("JumpText").renderer.enabled = false;
			string tempString = "Jumplvl";
			for(int i=1; i<=6; i++){
				GameObject.Find(tempString+i).SpriteRenderer().renderer.enabled = false;
			}
		}
		
		// The warp row uses icon 4.
		if(RewardsScript.warpLevel > 0){
			GameObject.Find("RewardIcoWarp").SpriteRenderer().sprite = rewardIcons[4];
			GameObject.Find("WarpText").renderer.enabled = true;
			string tempString = "Warplvl";
			for(int i=1; i<=RewardsScript.warpLevel; i++){
				GameObject.Find(tempString+i).SpriteRenderer().renderer.enabled = true;
			}
			for(int i=RewardsScript.warpLevel+1; i<=6; i++){
				GameObject.Find(tempString+i).SpriteRenderer().renderer.enabled = false;
			}
		}else{
			GameObject.Find("RewardIcoWarp").SpriteRenderer().sprite = rewardIcons[6];
			GameObject.Find("WarpText").renderer.enabled = false;
			string tempString = "Warplvl";
			for(int i=1; i<=6; i++){
				GameObject.Find(tempString+i).SpriteRenderer().renderer.enabled = false;
			}
		}
		
		// The shield row uses icon 3 and the ShieldUpgradeText label.
		if(RewardsScript.shieldLevel > 0){
			GameObject.Find("RewardIcoShield").SpriteRenderer().sprite = rewardIcons[3];
			GameObject.Find("ShieldUpgradeText").renderer.enabled = true;
			string tempString = "Shieldlvl";
			for(int i=1; i<=RewardsScript.shieldLevel; i++){
				GameObject.Find(tempString+i).SpriteRenderer().renderer.enabled = true;
			}
			for(int i=RewardsScript.shieldLevel+1; i<=6; i++){
				GameObject.Find(tempString+i).SpriteRenderer().renderer.enabled = false;
			}
		}else{
			GameObject.Find("RewardIcoShield").SpriteRenderer().sprite = rewardIcons[6];
			GameObject.Find("ShieldUpgradeText").renderer.enabled = false;
			string tempString = "Shieldlvl";
			for(int i=1; i<=6; i++){
				GameObject.Find(tempString+i).SpriteRenderer().renderer.enabled = false;
			}
		}
		
		
		
		// Speed 0 freezes the clip, so normalizedTime picks a fixed pose rather than a start
		// point. Play then applies that pose. Each holder sits at upgradesAnimationPosition plus a
		// multiple of 0.2852 (0.5704 is twice that and 0.8556 is three times). With a position of
		// 0.3, the six holders sit at -0.2704, 0.0148, 0.3, 0.5852, 0.8704 and 1.1556, in the
		// order crate, head start, warp, shield, rail, jump.
		GameObject.Find("UpgradeHoldeCrate").animation["UpgradesScroll"].speed = 0.0f;
		GameObject.Find("UpgradeHoldeCrate").animation["UpgradesScroll"].normalizedTime = (upgradesAnimationPosition-0.5704f);
		GameObject.Find("UpgradeHoldeCrate").animation.Play("UpgradesScroll");
			
		GameObject.Find("UpgradeHolderHeadStart").animation["UpgradesScroll"].speed = 0.0f;
		GameObject.Find("UpgradeHolderHeadStart").animation["UpgradesScroll"].normalizedTime = (upgradesAnimationPosition-0.2852f);
		GameObject.Find("UpgradeHolderHeadStart").animation.Play("UpgradesScroll");
			
		GameObject.Find("UpgradeHoldeWarp").animation["UpgradesScroll"].speed = 0.0f;
		GameObject.Find("UpgradeHoldeWarp").animation["UpgradesScroll"].normalizedTime = (upgradesAnimationPosition);
		GameObject.Find("UpgradeHoldeWarp").animation.Play("UpgradesScroll");
			
		GameObject.Find("UpgradeHolderShield").animation["UpgradesScroll"].speed = 0.0f;
		GameObject.Find("UpgradeHolderShield").animation["UpgradesScroll"].normalizedTime = (upgradesAnimationPosition+0.2852f);
		GameObject.Find("UpgradeHolderShield").animation.Play("UpgradesScroll");
			
		GameObject.Find("UpgradeHoldeRail").animation["UpgradesScroll"].speed = 0.0f;
		GameObject.Find("UpgradeHoldeRail").animation["UpgradesScroll"].normalizedTime = (upgradesAnimationPosition+0.5704f);
		GameObject.Find("UpgradeHoldeRail").animation.Play("UpgradesScroll");
			
		GameObject.Find("UpgradeHoldeJump").animation["UpgradesScroll"].speed = 0.0f;
		GameObject.Find("UpgradeHoldeJump").animation["UpgradesScroll"].normalizedTime = (upgradesAnimationPosition+0.8556f);
		GameObject.Find("UpgradeHoldeJump").animation.Play("UpgradesScroll");
	}
	
	/// <summary>
	/// Objects whose names match any entry in this chain are backgrounds and other non-button
	/// surfaces, and they are left unscaled. Most checks match a substring, but
	/// InterfaceBGDCUpgrades and ScoreBoardHolder must match the whole name.
	/// </summary>
	void AnimateButton(GameObject btn,int Onoff){
		if(btn.name.Contains("Dark")){}
		else
		if(btn.name.Contains("PauseResumeButton")){}
		else
		if(btn.name.Contains("FriendScroller")){}
		else
		if(btn.name.Contains("MusicButtonBGD")){}
		else
		if(btn.name.Contains("SoundButtonBGD")){}
		else
		if(btn.name.Contains("InterfaceBGDCSettings")){}
		else
		if(btn.name == "InterfaceBGDCUpgrades"){}
		else
		if(btn.name == "ScoreBoardHolder"){}
		else
		if(btn.name.Contains("Crnilo")){}
		else
		if(btn.name.Contains("Darkness")){}
		else
		if(btn.name.Contains("SkipMissi")){}
		else{	
			// Onoff 1 means press; any other value restores the scale saved at the last press.
			if(Onoff == 1){
				// scaleSave holds one scale for whichever button was pressed last. A second press
				// before a release overwrites it, and the release then restores the wrong size.
				scaleSave = btn.transform.localScale;
				// A scale of (1,1,1) becomes (0.8,0.8,0.8) while the button is held.
				btn.transform.localScale = btn.transform.localScale*0.8f;
			}else{
				btn.transform.localScale = scaleSave;
			}
		}
								
			
	}
	
	/// <summary>
	/// Returns the name of the transform that was hit, or an empty string when nothing is hit
	/// within 500 units from either camera.
	/// </summary>
	string RaycastFunct(Vector3 v){
		// A z offset of 10 is added to the screen point before the ray is built.
		Ray ray = guiCamera.ScreenPointToRay(v + Vector3.forward * 10);
		RaycastHit hit;
		// The GUI camera is tried first, so menu objects in front win over scene objects behind
		// them.
		if(Physics.Raycast(ray, out hit, 500)){
			return hit.transform.name;
		}else{
			// The ray is cast from the main camera only when the GUI camera's ray hits nothing.
			ray = Camera.main.camera.ScreenPointToRay(v + Vector3.forward * 10);
			if(Physics.Raycast(ray, out hit, 500)){   
				return hit.transform.name;
			}else{
				// Callers get an empty string rather than null when neither camera hits anything.
				return string.Empty;
			}
		}
	}
	
	static void dq(bool what){ 
	}
	
	static void dr(bool what){ 
	}
	
	static void ds(bool what){ 
	}
}
