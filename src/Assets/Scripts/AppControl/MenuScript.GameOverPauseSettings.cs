/*
 * Builds the game-over, login pop-up, pause and settings screens of MenuScript by finding scene
 * objects by name and writing localized text, colors, visibility and animation states into them.
 * Strings and fonts come from LanguageManager, mission state from MissionManager, and the login
 * reward amount from CoinManager. FB.IsLoggedIn decides whether friend content or login prompts
 * are shown. GoToCenterBox is a coroutine that shares the waitForTap field with the rest of the
 * class: it holds the mystery box in front of the GUI camera until that field goes negative. Most
 * lookups use GameObject.Find, which only returns active objects, so the named objects must be
 * active when these methods run.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class MenuScript : MonoBehaviour {

	/// <summary>
	/// Coroutine that flies the box to a spot in front of the GUI camera while growing it toward
	/// 1.8 times its size, then flies it back. It moves at 10 units/s and scales at 1.5 units/s, so
	/// a box 5 units away arrives in 0.5 s. After a 1 s pause it waits, frame by frame, until other
	/// code makes waitForTap negative. The return trip runs at twice both speeds.
	/// </summary>
	private IEnumerator GoToCenterBox(){
		// Yielding 0 waits one frame, so nothing moves in the frame the coroutine starts.
		yield return 0;
		GameObject.Find("GlowParticle").particleSystem.Play();
		GameObject boxToMove = GameObject.Find("MisteryBoxHolder");
		// The starting position and scale are saved here so the box can return to exactly where
		// and how big it was.
		Vector3 oldPoz = boxToMove.transform.position;
		Vector3 oldScale = boxToMove.transform.localScale;
		// Subtracting Vector3.back*3 adds (0,0,3), so the target is 3 units along +z from the
		// camera's position.
		Vector3 poz = GameObject.Find("GUI Camera").transform.position - Vector3.back*3.0f;
		Vector3 scal = oldScale*1.8f;
		// The exact comparison ends the loop because MoveTowards returns the target itself once it
		// is within one step. Scale only changes while the position is still moving, so the box
		// can stop short of 1.8x if it arrives first.
		while(boxToMove.transform.position!=poz){
			boxToMove.transform.position = Vector3.MoveTowards(boxToMove.transform.position, poz, 10.0f*Time.deltaTime);
			boxToMove.transform.localScale = Vector3.MoveTowards(boxToMove.transform.localScale, scal,1.5f* Time.deltaTime);
			yield return 0;
		}
		yield return new WaitForSeconds(1.0f);
		// A waitForTap of 0 or more keeps the box waiting; only a negative value lets it continue.
		while(waitForTap>=0){
			yield return 0;
		}
		GameObject.Find("GlowParticle").particleSystem.Stop();
		yield return new WaitForSeconds(0.5f);
		// The return uses the saved values, so the box ends at its exact original position. As on
		// the way out, scale may not fully reach oldScale if the position arrives first.
		while(boxToMove.transform.position!=oldPoz){
			boxToMove.transform.position = Vector3.MoveTowards(boxToMove.transform.position, oldPoz, 20.0f*Time.deltaTime);
			boxToMove.transform.localScale = Vector3.MoveTowards(boxToMove.transform.localScale, oldScale, 3.0f*Time.deltaTime);
			yield return 0;
		}
	}



	/// <summary>
	/// Delegates entirely to AnimateGameOverButtonsIn.
	/// </summary>
	public void PopulateGameOverMenu(){
		AnimateGameOverButtonsIn();
	}

	
	

	/// <summary>
	/// Turns the named button's collider on so it can be tapped, and dims it: the sprite drops to
	/// 0.3 alpha and the label and two icons take one dark color. The two methods below expect
	/// "World" and "Friends" to have six children in a different order from the other buttons, so
	/// GetChild indices must match the scene hierarchy.
	/// </summary>
	private void DisableActiveLeaderBoardsButton(string toDisable){

		var newButton = GameObject.Find(toDisable);
		
		newButton.collider.enabled=true;
		// Plain buttons keep their own sprite, a TextMesh label at child 0 and material renderers
		// at children 1 and 2.
		if(toDisable!="World" && toDisable!="Friends"){
			newButton.SpriteRenderer().color = new Color(1,1,1,0.3f);
			newButton.transform.GetChild(0).TextMesh().color= new Color(0.2F,0.349019611F,0.384313732F,1F);
			newButton.transform.GetChild(1).renderer.material.color = new Color(0.2F,0.349019611F,0.384313732F,1F);
			newButton.transform.GetChild(2).renderer.material.color = new Color(0.2F,0.349019611F,0.384313732F,1F);
		}
		else{
			// For World and Friends, child 0 is a material renderer, child 1 is the label sprite
			// and children 2 to 5 are sprites that get dimmed.
			newButton.transform.GetChild(0).renderer.material.color = new Color(0.2F,0.349019611F,0.384313732F,1F);
			newButton.transform.GetChild(1).SpriteRenderer().color= new Color(0.2F,0.349019611F,0.384313732F,1F);
			newButton.transform.GetChild(2).SpriteRenderer().color = new Color(1,1,1,0.3f);
			newButton.transform.GetChild(3).SpriteRenderer().color = new Color(1,1,1,0.3f);
			newButton.transform.GetChild(4).SpriteRenderer().color = new Color(1,1,1,0.3f);
			newButton.transform.GetChild(5).SpriteRenderer().color = new Color(1,1,1,0.3f);
		}
	}

	/// <summary>
	/// The mirror of the method above: it turns the collider off and restores full opacity and the
	/// light colors, touching the same children in the same order, so changes to one method must be
	/// made in the other too.
	/// </summary>
	private void EnableActiveLeaderBoardsButton(string toEnable){

		var newButton = GameObject.Find(toEnable);
		
		newButton.collider.enabled=false;
		if(toEnable!="World" && toEnable!="Friends"){
			newButton.SpriteRenderer().color = new Color(1,1,1,1);
			newButton.transform.GetChild(0).TextMesh().color= new Color(0.847058832F,0.972549021F,1,1F);
			newButton.transform.GetChild(1).renderer.material.color = new Color(0.28627452F,0.674509823F,1,1F);
			newButton.transform.GetChild(2).renderer.material.color = new Color(0.28627452F,0.674509823F,1,1F);
		}
		else{
			newButton.transform.GetChild(0).renderer.material.color = new Color(0.28627452F,0.674509823F,1,1F);
			newButton.transform.GetChild(1).SpriteRenderer().color= new Color(0.847058832F,0.972549021F,1,1);
			newButton.transform.GetChild(2).SpriteRenderer().color = new Color(1,1,1,1);
			newButton.transform.GetChild(3).SpriteRenderer().color = new Color(1,1,1,1);
			newButton.transform.GetChild(4).SpriteRenderer().color = new Color(1,1,1,1);
			newButton.transform.GetChild(5).SpriteRenderer().color = new Color(1,1,1,1);
		}
	}

	/// <summary>
	/// Fills the login pop-up. Each text comes as a pair (name and name2) that gets the same string
	/// and sizing, so both must always be updated together. Fonts are swapped for the current
	/// language before any text is written.
	/// </summary>
	public void LoginPopUp(){

		LanguageManager.activeObject.AdjustFont(GameObject.Find("LoginPopUp").TextMesh());
		LanguageManager.activeObject.AdjustFont(GameObject.Find("FacebookPopUpButton").TextMesh());
		LanguageManager.activeObject.AdjustFont(GameObject.Find("PopUpCoins").TextMesh());
		LanguageManager.activeObject.AdjustFont(GameObject.Find("PopUpCoins2").TextMesh());
		LanguageManager.activeObject.AdjustFont(GameObject.Find("JoinText").TextMesh());
		LanguageManager.activeObject.AdjustFont(GameObject.Find("JoinText2").TextMesh());
		LanguageManager.activeObject.AdjustFont(GameObject.Find("PopUpFriends").TextMesh());
		LanguageManager.activeObject.AdjustFont(GameObject.Find("PopUpFriends2").TextMesh());
		LanguageManager.activeObject.AdjustFont(GameObject.Find("PopUpBackUp").TextMesh());
		LanguageManager.activeObject.AdjustFont(GameObject.Find("PopUpBackUp2").TextMesh());

		// Set before the spawn animation plays, so other code sees the pop-up as out from this
		// call onward.
		loginPopUpOut=true;
		GameObject.Find("loginpopup").animation.PlayRegular("LoginSpawn");
		GameObject.Find("LoginPopUp").TextMesh().text=LanguageManager.logInText;
		GameObject.Find("FacebookPopUpButton").TextMesh().text=LanguageManager.logInText;
		GameObject.Find("LoginPopUp").TextMesh().AdjustFontSize(false,true,true);
		GameObject.Find("FacebookPopUpButton").TextMesh().AdjustFontSize(false,true,true);
		
		GameObject.Find("JoinText").TextMesh().text=LanguageManager.joinText;
		GameObject.Find("JoinText2").TextMesh().text=LanguageManager.joinText;
		GameObject.Find("JoinText").TextMesh().AdjustFontSize(true,true,true);
		GameObject.Find("JoinText2").TextMesh().AdjustFontSize(true,true,true);
		
		// "$" in the template is replaced with the reward amount; with a facbookLoginGain of 50,
		// "Get $ coins" becomes "Get 50 coins".
		GameObject.Find("PopUpCoins").TextMesh().text=LanguageManager.popUpCoinsText.Replace("$",CoinManager.facbookLoginGain.ToString());
		GameObject.Find("PopUpCoins2").TextMesh().text=LanguageManager.popUpCoinsText.Replace("$",CoinManager.facbookLoginGain.ToString());
		GameObject.Find("PopUpCoins").TextMesh().AdjustFontSize(true,true,false);
		GameObject.Find("PopUpCoins2").TextMesh().AdjustFontSize(true,true,false);

		GameObject.Find("PopUpFriends").TextMesh().text=LanguageManager.popUpFriends;
		GameObject.Find("PopUpFriends2").TextMesh().text=LanguageManager.popUpFriends;
		
		GameObject.Find("PopUpFriends").TextMesh().AdjustFontSize(true,true,false);
		GameObject.Find("PopUpFriends2").TextMesh().AdjustFontSize(true,true,false);
		
		GameObject.Find("PopUpBackUp").TextMesh().text=LanguageManager.popUpBackUp;
		GameObject.Find("PopUpBackUp2").TextMesh().text=LanguageManager.popUpBackUp;
		GameObject.Find("PopUpBackUp").TextMesh().AdjustFontSize(true,true,false);
		GameObject.Find("PopUpBackUp2").TextMesh().AdjustFontSize(true,true,false);

	}

	/// <summary>
	/// Fills the pause screen for the three missions, then the friends area. Each mission has two
	/// text objects: the double-digit one shows an unfinished mission and is split into rows, while
	/// the single-digit one shows a finished mission and is font-fitted. Only one of each pair is
	/// rendered.
	/// </summary>
	public void PopulatePauseMenu(){

		LanguageManager.activeObject.AdjustFont(GameObject.Find("MissionText11").TextMesh());
		LanguageManager.activeObject.AdjustFont(GameObject.Find("MissionText1").TextMesh());
		LanguageManager.activeObject.AdjustFont(GameObject.Find("MissionText2").TextMesh());
		LanguageManager.activeObject.AdjustFont(GameObject.Find("MissionText22").TextMesh());
		LanguageManager.activeObject.AdjustFont(GameObject.Find("MissionText3").TextMesh());
		LanguageManager.activeObject.AdjustFont(GameObject.Find("MissionText33").TextMesh());
		
		
		// For an unfinished mission the single-digit object is hidden and the double-digit one
		// gets the generated text.
		if(!MissionManager.activeObject.mission1.compleated){
			GameObject.Find("MissionText1").renderer.enabled=false;
			GameObject.Find("MissionText11").renderer.enabled=true;
			GameObject.Find("MissionText11").TextMesh().text = LanguageManager.GenerateMissionText(MissionManager.activeObject.mission1.mission.type,(int)MissionManager.activeObject.mission1.mission.leftToFinish,MissionManager.activeObject.mission1.mission.singleRun,(int)MissionManager.activeObject.mission1.left);
			GameObject.Find("MissionText11").TextMesh().SplitIntoRows(true);
			// After splitting, "|" becomes an opening green color tag and "]" closes it. Row
			// splitting runs before this, so it never sees the markup.
			GameObject.Find("MissionText11").TextMesh().text = GameObject.Find("MissionText11").TextMesh().text.Replace("|","<color=green>").Replace("]","</color>");
			
		}
		else{
			GameObject.Find("MissionText11").renderer.enabled=false;
			GameObject.Find("MissionText1").renderer.enabled=true;
			GameObject.Find("MissionText1").TextMesh().text= LanguageManager.GenerateMissionText(MissionManager.activeObject.mission1.mission.type,(int)MissionManager.activeObject.mission1.mission.leftToFinish,MissionManager.activeObject.mission1.mission.singleRun,(int)MissionManager.activeObject.mission1.left);
			GameObject.Find("MissionText1").TextMesh().AdjustFontSize(true,true,false);
			GameObject.Find("MissionText1").TextMesh().text = GameObject.Find("MissionText1").TextMesh().text.Replace("|","<color=green>").Replace("]","</color>");
		}
		if(!MissionManager.activeObject.mission2.compleated){
			GameObject.Find("MissionText2").renderer.enabled=false;
			GameObject.Find("MissionText22").renderer.enabled=true;
			GameObject.Find("MissionText22").TextMesh().text= LanguageManager.GenerateMissionText(MissionManager.activeObject.mission2.mission.type,(int)MissionManager.activeObject.mission2.mission.leftToFinish,MissionManager.activeObject.mission2.mission.singleRun,(int)MissionManager.activeObject.mission2.left);
			GameObject.Find("MissionText22").TextMesh().SplitIntoRows(true);
			GameObject.Find("MissionText22").TextMesh().text = GameObject.Find("MissionText22").TextMesh().text.Replace("|","<color=green>").Replace("]","</color>");
		}
		else{
			GameObject.Find("MissionText22").renderer.enabled=false;
			GameObject.Find("MissionText2").renderer.enabled=true;
			GameObject.Find("MissionText2").TextMesh().text= LanguageManager.GenerateMissionText(MissionManager.activeObject.mission2.mission.type,(int)MissionManager.activeObject.mission2.mission.leftToFinish,MissionManager.activeObject.mission2.mission.singleRun,(int)MissionManager.activeObject.mission2.left);
			GameObject.Find("MissionText2").TextMesh().AdjustFontSize(true,true,false);
			GameObject.Find("MissionText2").TextMesh().text = GameObject.Find("MissionText2").TextMesh().text.Replace("|","<color=green>").Replace("]","</color>");
		}
		if(!MissionManager.activeObject.mission3.compleated){
			GameObject.Find("MissionText3").renderer.enabled=false;
			GameObject.Find("MissionText33").renderer.enabled=true;
			GameObject.Find("MissionText33").TextMesh().text= LanguageManager.GenerateMissionText(MissionManager.activeObject.mission3.mission.type,(int)MissionManager.activeObject.mission3.mission.leftToFinish,MissionManager.activeObject.mission3.mission.singleRun,(int)MissionManager.activeObject.mission3.left);
			GameObject.Find("MissionText33").TextMesh().SplitIntoRows(true);
			GameObject.Find("MissionText33").TextMesh().text = GameObject.Find("MissionText33").TextMesh().text.Replace("|","<color=green>").Replace("]","</color>");
			
		}
		else{			
			GameObject.Find("MissionText33").renderer.enabled=false;
			GameObject.Find("MissionText3").renderer.enabled=true;
			GameObject.Find("MissionText3").TextMesh().text= LanguageManager.GenerateMissionText(MissionManager.activeObject.mission3.mission.type,(int)MissionManager.activeObject.mission3.mission.leftToFinish,MissionManager.activeObject.mission3.mission.singleRun,(int)MissionManager.activeObject.mission3.left);
			GameObject.Find("MissionText3").TextMesh().AdjustFontSize(true,true,false);
			GameObject.Find("MissionText3").TextMesh().text = GameObject.Find("MissionText3").TextMesh().text.Replace("|","<color=green>").Replace("]","</color>");		}


		// Each COMPLETED! label's visibility follows its mission's compleated flag.
		if(MissionManager.activeObject.mission1.compleated){
			GameObject.Find("COMPLETED!1").renderer.enabled=true;
		}else{
			GameObject.Find("COMPLETED!1").renderer.enabled=false;
		}
		if(MissionManager.activeObject.mission2.compleated){
			GameObject.Find("COMPLETED!2").renderer.enabled=true;
		}else{
			GameObject.Find("COMPLETED!2").renderer.enabled=false;
		}
		if(MissionManager.activeObject.mission3.compleated){
			GameObject.Find("COMPLETED!3").renderer.enabled=true;
		}else{
			GameObject.Find("COMPLETED!3").renderer.enabled=false;
		}
		// When logged in, friends are added. Otherwise the friends holder and header are
		// deactivated and the pause login button and text are shown.
		if(FB.IsLoggedIn){
	
			AddPauseFriends ();
	
		}else{
			// Once friendsHolder has been deactivated, Find returns null for it, so later calls
			// skip this whole block.
			if(GameObject.Find("friendsHolder")!=null){
				GameObject.Find("friendsHolder").SetActive(false);
				GameObject.Find("FRIENDS").SetActive(false);
				GameObject.Find("FacebookLoginPause").renderer.enabled=true;
				GameObject.Find("FacebookLoginPause").collider.enabled=true;
				GameObject.Find("LoginTextPause").renderer.enabled=true;
				
			}
		}
	
	}

	
	/// <summary>
	/// Fills the settings screen: the login or logout label, the reward text, which popupCoins3
	/// shows only when logged out, and the language picker's animation offsets.
	/// </summary>
	private void PopulateSettings(){
		LanguageManager.activeObject.AdjustFont(GameObject.Find("LogoutText").TextMesh());
		if(FB.IsLoggedIn){
			GameObject.Find("LogoutText").TextMesh().text=LanguageManager.logOutText;
			popupCoins3.gameObject.SetActive(false);
		}else{
			GameObject.Find("LogoutText").TextMesh().text=LanguageManager.logInText;
			popupCoins3.gameObject.SetActive(true);

			LanguageManager.activeObject.AdjustFont(popupCoins3);
			LanguageManager.activeObject.AdjustFont(popupCoins3.transform.GetChild(0).TextMesh());
			// popupCoins3 and its first child get the same reward string with "$" replaced by the
			// coin amount.
			popupCoins3.text=LanguageManager.reviveCoinsText.Replace("$",CoinManager.facbookLoginGain.ToString());	
			popupCoins3.transform.GetChild(0).TextMesh().text= LanguageManager.reviveCoinsText.Replace("$",CoinManager.facbookLoginGain.ToString());
			popupCoins3.transform.GetChild(0).TextMesh().AdjustFontSize(false,true,true);
			popupCoins3.AdjustFontSize(false,true,true);

		}

		// The label first gets the language code so the font can be adjusted for it, then it is
		// overwritten with the readable languageName.
		GameObject.Find("LanguageText").TextMesh().text= LanguageManager.chosenLanguage;
		settingsAnimationPosition=0.5f;
		LanguageManager.activeObject.AdjustFont(GameObject.Find("LanguageText").TextMesh());
		GameObject.Find("LanguageText").TextMesh().text= LanguageManager.languageName;
		
		// Each known code shifts a base of 0.5 by a multiple of 0.17: _usa gives 0.67 and _tai
		// 2.03, while _jp gives 0.33 and _pol -1.03. An unmatched code leaves 0.5.
		if(LanguageManager.chosenLanguage=="_usa"){
			settingsAnimationPosition+=0.17f;
		}
		if(LanguageManager.chosenLanguage=="_zh"){
			settingsAnimationPosition+=0.34f;
		}
		if(LanguageManager.chosenLanguage=="_fr"){
			settingsAnimationPosition+=0.51f;
		}
		if(LanguageManager.chosenLanguage=="_ger"){
			settingsAnimationPosition+=0.68f;
		}
		if(LanguageManager.chosenLanguage=="_gre"){
			settingsAnimationPosition+=0.85f;
		}
		if(LanguageManager.chosenLanguage=="_ind"){
			settingsAnimationPosition+=1.02f;
		}
		if(LanguageManager.chosenLanguage=="_it"){
			settingsAnimationPosition+=1.19f;
		}
		if(LanguageManager.chosenLanguage=="_srb"){
			settingsAnimationPosition+=1.36f;
		}
		if(LanguageManager.chosenLanguage=="_tai"){
			settingsAnimationPosition+=1.53f;
		}
		if(LanguageManager.chosenLanguage=="_jp"){
			settingsAnimationPosition-=0.17f;
		}
		if(LanguageManager.chosenLanguage=="_ko"){
			settingsAnimationPosition-=0.34f;
		}
		if(LanguageManager.chosenLanguage=="_por"){
			settingsAnimationPosition-=0.51f;
		}
		if(LanguageManager.chosenLanguage=="_ru"){
			settingsAnimationPosition-=0.68f;
		}
		if(LanguageManager.chosenLanguage=="_swe"){
			settingsAnimationPosition-=0.85f;
		}
		if(LanguageManager.chosenLanguage=="_uae"){
			settingsAnimationPosition-=1.02f;
		}
		if(LanguageManager.chosenLanguage=="_esp"){
			settingsAnimationPosition-=1.19f;
		}
		if(LanguageManager.chosenLanguage=="_tur"){
			settingsAnimationPosition-=1.36f;
		}
		if(LanguageManager.chosenLanguage=="_pol"){
			settingsAnimationPosition-=1.53f;
		}

		// k runs through avaiableLanguages across both loops, so the list needs at least 19
		// entries: 0 to 9 in the first loop and 10 to 18 in the second.
		int k =0;
		
		// Entry i is started at the base minus 0.17*i. With a base of 0.67, entry 0 starts at 0.67
		// and entry 1 at 0.5. Rounding to two places removes float drift from the multiplication.
		for(int i =0;+i<=9;i++){
			GameObject.Find("Language"+LanguageManager.avaiableLanguages[k++]).animation.PlayStopedAtTimeArtificialLoop("LanguageSelectAnimation", (float)System.Math.Round(settingsAnimationPosition-0.17f*i,2),-1.03f,2.2f);
		}
		// The remaining entries are started at the base plus 0.17*i for i from 1 to 9. With a base
		// of 0.67, entry 10 starts at 0.84.
		for(int i =1;+i<=9;i++){
			GameObject.Find("Language"+LanguageManager.avaiableLanguages[k++]).animation.PlayStopedAtTimeArtificialLoop("LanguageSelectAnimation", (float)System.Math.Round(settingsAnimationPosition+0.17f*i,2),-1.03f,2.2f);

		}


	}
}
