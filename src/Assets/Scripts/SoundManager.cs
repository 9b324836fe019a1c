/*
 * Holds one scene-wide registry of audio sources plus the persisted sound and music switches.
 * Awake publishes the instance in the static activeObject, loads or seeds the on/off flags from
 * PlayerPrefs, starts the music if allowed, and then looks up each AudioSource by GameObject name.
 * Other scripts check the static soundOn flag before playing a clip through activeObject, as the
 * slow-down trigger does. The toggle methods flip a flag, write it back to PlayerPrefs and return
 * the new state.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {
	/// <summary>
	/// Set in Awake; a later Awake on another instance replaces it, and it stays null until one has
	/// run.
	/// </summary>
	public static SoundManager activeObject;
	
	/// <summary>
	/// Static so callers can check it without an instance; its default of true holds until Awake
	/// reads a saved preference.
	/// </summary>
	public static bool soundOn = true;

	public static bool musicOn = true;
	/// <summary>
	/// Hidden from the Inspector; each of these is overwritten in Awake by a scene lookup by name.
	/// </summary>
	[HideInInspector]
	public AudioSource music;
	[HideInInspector]
	public AudioSource musicWarp;
	[HideInInspector]
	public AudioSource jumpSound;
	[HideInInspector]
	public AudioSource grindSound;
	[HideInInspector]
	public AudioSource doubleJumpSound;
	[HideInInspector]
	public AudioSource landSound;
	[HideInInspector]
	public AudioSource rollSound;
	[HideInInspector]
	public AudioSource coinSound;
	[HideInInspector]
	public AudioSource dieSound;
	[HideInInspector]
	public AudioSource punchSound;
	[HideInInspector]
	public AudioSource clickSound;
	[HideInInspector]
	public AudioSource menuInSound;
	[HideInInspector]
	public AudioSource menuOutSound;
	[HideInInspector]
	public AudioSource handGrindSound;
	[HideInInspector]
	public AudioSource slowDownSound;
	[HideInInspector]
	public AudioSource speedUpSound;
	[HideInInspector]
	public AudioSource run1Sound;
	[HideInInspector]
	public AudioSource run2Sound;
	[HideInInspector]
	public AudioSource run3Sound;
	[HideInInspector]
	public AudioSource run4Sound;
	[HideInInspector]
	public AudioSource groundedSound;
	[HideInInspector]
	public AudioSource hitBilbordSound;
	[HideInInspector]
	public AudioSource hitFlyingEnemySound;
	[HideInInspector]
	public AudioSource hitBombSound;
	[HideInInspector]
	public AudioSource headStartSound;
	[HideInInspector]
	public AudioSource trambolineSound;
	[HideInInspector]
	public AudioSource mysteryBoxOpenSound;
	[HideInInspector]
	public AudioSource mysteryBoxIdleSound;
	[HideInInspector]
	public AudioSource mysteryBoxCloseSound;
	[HideInInspector]
	public AudioSource compleateMissionInGameSound;
	[HideInInspector]
	public AudioSource peharSound;
	[HideInInspector]
	public AudioSource compleateMissionMenuSound;
	[HideInInspector]
	public AudioSource shieldApperSound;
	[HideInInspector]
	public AudioSource shieldBreakSound;
	[HideInInspector]
	public AudioSource reviveSound;
	[HideInInspector]
	public AudioSource warpEffects;
	[HideInInspector]
	public AudioSource newRecordSound;
	[HideInInspector]
	public AudioSource crateOpenSound;
	[HideInInspector]
	public AudioSource crateSmashSound;
	[HideInInspector]
	public AudioSource transitionOpenSound;
	[HideInInspector]
	public AudioSource transitionCloseSound;
	
	void Awake(){
		activeObject = this;
		if(!PlayerPrefs.HasKey("soundOn")){
			PlayerPrefs.SetInt("soundOn",1);
			PlayerPrefs.SetInt("musicOn",1);
			PlayerPrefs.Save();
		}else{
			// Any stored value other than 1 counts as off.
			soundOn = PlayerPrefs.GetInt("soundOn") == 1 ? true : false;
			musicOn = PlayerPrefs.GetInt("musicOn") == 1 ? true : false;
		}
		// Playback starts here only when music is enabled; the music field itself is assigned just
		// below either way.
		if(musicOn){
			GameObject.Find("music").audio.Play();
		}
		// Each name must match an active GameObject carrying an AudioSource; GameObject.Find
		// returns null for a missing or inactive object, so Awake stops with an exception at that
		// lookup and the fields after it stay unset.
		music = GameObject.Find("music").audio;
		musicWarp = GameObject.Find("musicWarp").audio;
		jumpSound = GameObject.Find("jumpSound").audio;
		grindSound = GameObject.Find("grindSound").audio;
		doubleJumpSound = GameObject.Find("doubleJumpSound").audio;
		landSound = GameObject.Find("landSound").audio;
		rollSound = GameObject.Find("rollSound").audio;
		coinSound = GameObject.Find("coinSound").audio;
		dieSound = GameObject.Find("dieSound").audio;
		punchSound = GameObject.Find("punchSound").audio;
		clickSound = GameObject.Find("clickSound").audio;
		menuInSound = GameObject.Find("menuInSound").audio;
		menuOutSound = GameObject.Find("menuOutSound").audio;
		handGrindSound = GameObject.Find("handGrindSound").audio;
		slowDownSound = GameObject.Find("slowDownSound").audio;
		speedUpSound = GameObject.Find("speedUpSound").audio;
		run1Sound = GameObject.Find("run1Sound").audio;
		run2Sound = GameObject.Find("run2Sound").audio;
		run3Sound = GameObject.Find("run3Sound").audio;
		run4Sound = GameObject.Find("run4Sound").audio;
		groundedSound = GameObject.Find("groundedSound").audio;
		hitBilbordSound = GameObject.Find("hitBilbordSound").audio;
		hitFlyingEnemySound = GameObject.Find("hitFlyingEnemySound").audio;
		hitBombSound = GameObject.Find("hitBombSound").audio;
		headStartSound = GameObject.Find("headStartSound").audio;
		trambolineSound = GameObject.Find("trambolineSound").audio;
		mysteryBoxOpenSound = GameObject.Find("mysteryBoxOpenSound").audio;
		mysteryBoxIdleSound = GameObject.Find("mysteryBoxIdleSound").audio;
		mysteryBoxCloseSound = GameObject.Find("mysteryBoxCloseSound").audio;
		compleateMissionInGameSound = GameObject.Find("compleateMissionInGameSound").audio;
		peharSound = GameObject.Find("peharSound").audio;
		compleateMissionMenuSound = GameObject.Find("compleateMissionMenuSound").audio;
		shieldApperSound = GameObject.Find("shieldApperSound").audio;
		shieldBreakSound = GameObject.Find("shieldBreakSound").audio;
		reviveSound = GameObject.Find("reviveSound").audio;
		warpEffects = GameObject.Find("warpEffects").audio;
		newRecordSound = GameObject.Find("newRecordSound").audio;
		crateOpenSound = GameObject.Find("crateOpenSound").audio;
		crateSmashSound = GameObject.Find("crateSmashSound").audio;
		transitionOpenSound = GameObject.Find("transitionOpenSound").audio;
		transitionCloseSound = GameObject.Find("transitionCloseSound").audio;
	}


	/// <summary>
	/// Flips the sound-effects flag, persists it at once and returns the new value, e.g. true
	/// becomes false and key soundOn is saved as 0. Only the flag changes; sources already playing
	/// are not stopped here.
	/// </summary>
	public static bool ToggleSound() {
		soundOn = !soundOn;

		PlayerPrefs.SetInt("soundOn", soundOn ? 1 : 0);
		PlayerPrefs.Save();
		return soundOn;
	}
	/// <summary>
	/// Same pattern for music; it neither starts nor stops the music source, so playback is left to
	/// whoever uses the returned value.
	/// </summary>
	public static bool ToggleMusic() {
		musicOn = !musicOn;

	
		PlayerPrefs.SetInt("musicOn", musicOn ? 1 : 0);
		PlayerPrefs.Save();
		Debug.Log("Music:" + musicOn);
		return musicOn;
	}
	
}
