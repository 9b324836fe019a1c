/*
 * Supplies every piece of on-screen text for the game in the player's chosen language, and picks a
 * font to match. The text lives in public static string fields that start with English defaults.
 * RefreshTexts overwrites them, in a fixed order, from an XML resource chosen by the language
 * suffix in chosenLanguage, and passes every string through ArabicFixer when the suffix is "_uae".
 * It then raises RefreshTextsEvent so listeners can redraw. Awake restores the saved suffix from
 * PlayerPrefs before the first load. GenerateMissionText builds mission lines from the loaded
 * templates by putting numbers in place of "$".
 */
using ArabicSupport;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using UnityEngine;
using System;

/// <summary>
/// MonoBehaviour that exposes its one scene instance through activeObject. It holds the three
/// inspector-assigned fonts, while all text data is static and shared process-wide.
/// </summary>
public class LanguageManager : MonoBehaviour
{
    /// <summary>
    /// Raised at the end of every RefreshTexts call with a null sender and null args, including
    /// calls whose load threw part way. Subscribers should reread the static text fields in their
    /// handler.
    /// </summary>
    public static event EventHandler RefreshTextsEvent;

    /// <summary>
    /// Language suffix, such as "_en", used in three ways: appended to the resource path, matched
    /// by AdjustFont, and saved to PlayerPrefs under "choosenLanguage". To switch language, set
    /// this field and then call RefreshTexts.
    /// </summary>
    public static string chosenLanguage = "_en";
    /// <summary>
    /// Matched by plain substring search in AdjustFont, so a suffix counts if it appears anywhere
    /// in this string. For example "_ru" matches inside "_rus", so "_ru" selects the fallback font.
    /// "_en" appears nowhere here, so it gets the regular font.
    /// </summary>
    public static string badLanguages = "_srb_rus_zh_jp_gre_uae_pol_tur";


    /// <summary>
    /// Inspector-assigned fonts: regular for most languages, fallBackFont for suffixes found in
    /// badLanguages, and koreanFont for "_ko" only.
    /// </summary>
    public Font regularFont;
    public Font fallBackFont;
    public Font koreanFont;

    /// <summary>
    /// Suffixes offered as choices. A suffix only loads if a TextAsset named "Language" plus that
    /// suffix sits at xmls/inGameText inside a Resources folder.
    /// </summary>
    public static string[] avaiableLanguages = { "_en", "_usa", "_zh", "_fr", "_ger", "_gre", "_ind", "_it", "_srb", "_tai", "_jp", "_ko", "_por", "_ru", "_swe", "_uae", "_esp", "_tur", "_pol" };

    /// <summary>
    /// Static handle to the manager; each Awake overwrites it, so with several instances the last
    /// one awakened wins.
    /// </summary>
    public static LanguageManager activeObject;

    /// <summary>
    /// Unity calls Awake once, when the object loads. That is early enough for the saved language
    /// and its strings to be in place before most other scripts read them.
    /// </summary>
    void Awake()
    {
        activeObject = this;
        // The PlayerPrefs key is spelled "choosenLanguage" and must match the key RefreshTexts
        // writes. The stored string is used as is, without checking it against avaiableLanguages.
        if (PlayerPrefs.HasKey("choosenLanguage"))
        {
            chosenLanguage = PlayerPrefs.GetString("choosenLanguage");
        }
        else
        {
            chosenLanguage = "_en";
        }
        // Loads the strings at once and also writes the suffix back to PlayerPrefs, so a first run
        // stores "_en".
        RefreshTexts();

    }
    /// <summary>
    /// Sets both the font and the renderer material on a TextMesh. A TextMesh draws glyphs from the
    /// font's material texture, so changing only the font would leave the old glyph atlas in use.
    /// </summary>
    public void AdjustFont(TextMesh txtMesh)
    {
        // "_ko" is tested before the substring check, so Korean always gets koreanFont. Example:
        // "_jp" is found in badLanguages and gets fallBackFont; "_fr" falls through to
        // regularFont.
        if (chosenLanguage == "_ko")
        {
            txtMesh.font = koreanFont;
            txtMesh.renderer.material = koreanFont.material;
        }
        else if (badLanguages.Contains(chosenLanguage))
        {
            txtMesh.font = fallBackFont;
            txtMesh.renderer.material = fallBackFont.material;
        }
        else
        {
            txtMesh.font = regularFont;
            txtMesh.renderer.material = regularFont.material;
        }

        // Sends "Awake" to every component on the TextMesh's GameObject, so any script that sets
        // its text in Awake runs again with the new font. DontRequireReceiver means nothing is
        // logged when no component has such a method.
        txtMesh.SendMessage("Awake", SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// English defaults for the UI strings. They show until RefreshTexts loads a language, and they
    /// stay for any field the load does not reach when it throws part way.
    /// </summary>
    public static string watchVideoText = "Watch Video";
    public static string freeText = "Free";
    /// <summary>
    /// A "$" in these templates marks where a number goes. GenerateMissionText does the replacing
    /// for mission texts; other templates, such as this one, toGoPtsText, dayText and
    /// increasedMultiplierText, are filled in by their callers.
    /// </summary>
    public static string reviveCoinsText = "$ coins";
    public static string retryText = "Retry";
    public static string menuText = "Menu";
    public static string resumeText = "Resum";
    public static string gameOverText = "Game Over";


    public static string pauseMenuText = "Pause Menu";

    public static string missionsText = "Missions";
    public static string singleText = "Single";
    public static string totalText = "Total";
    public static string weeklyText = "Weekly";
    public static string monthlyText = "Monthly";
    public static string allTimeText = "AllTime";
    public static string loadingText = "Loading";
    public static string refreshText = "Refresh";
    public static string bestText = "Best";
    public static string scoreText = "Score";
    public static string logInText = "logIn";
    public static string logOutText = "logOut";
    public static string hiScoreText = "Hi-Score";
    public static string tutorialText = "Tutorial";
    public static string playText = "Play";
    public static string inviteText = "Invite";
    public static string completedText = "Completed";
    public static string likeText = "Like";
    public static string inOneRunText = "In One Run";
    public static string levelText = "Level";
    public static string shieldText = "Shield Machine";
    public static string railText = "RAIL SURFING";
    public static string jumpText = "PREASURE PAD";
    public static string warpText = "Warp Zone";
    public static string headStartText = "HEAD START";
    public static string crateText = "Bonus Crate";
    /// <summary>
    /// Declaration order here is not the XML order: RefreshTexts reads crate, warp, jump, rail and
    /// then headStart, so the file must follow the read order.
    /// </summary>
    public static string toGoPtsText = "$ pts To Go";
    public static string saveMeText = "Save Me!";
    public static string shareText = "Share";
    public static string loginInProgresText = "Login in Progres";
    public static string upgradesText = "Upgrades";
    public static string settingsText = "Settings";
    public static string musicText = "Music";
    public static string soundText = "Sound";
    public static string newRecordText = "New Record!";
    public static string skipText = "Skip";
    public static string initializingText = "initializing components";
    public static string friendsText = "Friends";
    public static string rewardProgressText = "Reward Progress";
    public static string currentMissionText = "Current Mission";
    public static string leaderBoardText = "LeaderBoard";
    public static string tapToContinueText = "Tap To Continue";
    public static string unlockedText = "Unlocked";
    public static string upgradedText = "Upgraded";
    public static string earnedText = "Earned";
    /// <summary>
    /// Appended by GenerateMissionText when a remaining count is given. Its "$" is replaced by
    /// numberToFinish, not numberOnStart.
    /// </summary>
    public static string toGoMissionText = "$ To Go";
    public static string nowText = "Now!";
    public static string jumpTutorialText = "Tap Or Swipe Up To Jump";
    public static string jumpAirTutorialText = "Tap or Swipe Up in air to preforme double jump!";
    public static string slideTutorialText = "Swipe Down To Slide Beneath Obsticles";
    public static string kickTutorialText = "Swipe Right to preform punch and break obsticles";
    public static string slideAirTutorialText = "Swipe Down while in air to fall down quicker and slide";
    public static string joinText = "Login And Gain!";
    public static string popUpCoinsText = "Get & Coins!";
    public static string popUpFriends = "Compete with friends across platforms!";
    public static string popUpBackUp = "Back up your progress!";

    /// <summary>
    /// Mission templates, each with one "$" for the target count except highScoreMissionText, which
    /// has none, so the number passed for "highScore" never appears. Names with SR are the
    /// single-run wording.
    /// </summary>
    public static string killSecurityMissionText = "Disable $ security drones";
    public static string slideUnderMissionText = "Slide under $ obsticles";
    public static string collectCoinsMissionText = "Collect $ Coins";
    public static string dieMissionText = "Get killed $ times";
    public static string collectCoinsSRMissionText = "Collect $ Coins in a single run";
    public static string bilboardMissionText = "Break bilboard $ times";
    public static string reviveMissionText = "revive $ times";
    public static string headStartMissionText = "use headstart $ times";
    public static string dailyCompleateMissionText = "Compleat $ daily Missions ";
    public static string shieldMissionText = "use shiled $ times";
    public static string shieldNoNeedMissionText = "use shield $ times without damaging it";
    public static string pointsMissionText = "get $ points";
    public static string pointsSRMissionText = "get $ points in a single run";
    public static string slideUnderSRMissionText = "Slide under $ obsticles in a Single run";
    public static string pointsNoCoinMissionText = "get $ points without collecting any coins";
    public static string pointsNoCoinSRMissionText = "get $ points without collecting any coins in a single run";
    public static string jumpMissionText = "jump $ times";
    public static string jumpSRMissionText = "jump $ times in a single run";
    public static string slideSRMissionText = "slide $ times in a single run";
    public static string slideMissionText = "slide $ times";
    public static string crashMissionText = "crash $ times";
    public static string crashSRMissionText = "crash $ times in a single run";
    public static string pointsSurfOnMissionText = "get $ points surffin on rail";
    public static string pointsSurfOnSRMissionText = "get $ points surffin on rail in a single Run";
    public static string pointsHangMissionText = "get $ points hanging on rail";
    public static string pointsHangSRMissionText = "get $ points hanging on rail in a single Run";
    public static string spendMissionText = "spend $ coins";
    public static string beatFriendMissionText = "beat $ friends";
    public static string highScoreMissionText = "Get new HighScore ";
    public static string preasurePadMissionText = "use $ preasure pads";
    public static string preasurePadSRMissionText = "use $ preasure pads in a single run";
    public static string crateMissionText = "open $ crates";
    public static string pointsTunnelMissionText = "get $ points in tunnel ";
    public static string pointsTunnelSRMissionText = "get $ points in tunnel in a single run";

    public static string MissionText = " $ ";


    /// <summary>
    /// Builds a mission line by picking a template from tip and replacing every "$" in it with
    /// numberOnStart. singleRun changes the wording only for slideUnder, collectCoins, points,
    /// pointsNoCoin, jump, slide, crash, pointsRailTop, pointsRailUnder, preassurePad and
    /// pointsTunnel; the other ten tips use the same template in both branches. It reads the
    /// current static templates, so it reflects the last RefreshTexts.
    /// </summary>
    public static string GenerateMissionText(string tip, int numberOnStart, bool singleRun, int numberToFinish = 0)
    {
        string mission = string.Empty;

        // The match is exact and case-sensitive on the spellings written here, including
        // "preassurePad" and "bilboard". An unknown or null tip leaves mission empty.
        switch (tip)
        {
            case "die":
                mission = dieMissionText.Replace("$", numberOnStart.ToString());
                break;
            case "killSecurity":
                mission = killSecurityMissionText.Replace("$", numberOnStart.ToString());
                break;
            // Example: tip "slideUnder", numberOnStart 5 and singleRun true give "Slide under 5
            // obsticles in a Single run" with the English defaults.
            case "slideUnder":
                if (singleRun)
                    mission = slideUnderSRMissionText.Replace("$", numberOnStart.ToString());
                else
                    mission = slideUnderMissionText.Replace("$", numberOnStart.ToString());
                break;
            case "collectCoins":
                if (singleRun)
                    mission = collectCoinsSRMissionText.Replace("$", numberOnStart.ToString());
                else
                    mission = collectCoinsMissionText.Replace("$", numberOnStart.ToString());
                break;
            case "bilboard":
                if (singleRun)
                    mission = bilboardMissionText.Replace("$", numberOnStart.ToString());
                else
                    mission = bilboardMissionText.Replace("$", numberOnStart.ToString());
                break;
            case "revive":
                if (singleRun)
                    mission = reviveMissionText.Replace("$", numberOnStart.ToString());
                else
                    mission = reviveMissionText.Replace("$", numberOnStart.ToString());
                break;
            case "headStart":
                if (singleRun)
                    mission = headStartMissionText.Replace("$", numberOnStart.ToString());
                else
                    mission = headStartMissionText.Replace("$", numberOnStart.ToString());
                break;
            case "daily":
                if (singleRun)
                    mission = dailyCompleateMissionText.Replace("$", numberOnStart.ToString());
                else
                    mission = dailyCompleateMissionText.Replace("$", numberOnStart.ToString());
                break;
            case "shield":
                if (singleRun)
                    mission = shieldMissionText.Replace("$", numberOnStart.ToString());
                else
                    mission = shieldMissionText.Replace("$", numberOnStart.ToString());
                break;
            case "shieldNoNeed":
                if (singleRun)
                    mission = shieldNoNeedMissionText.Replace("$", numberOnStart.ToString());
                else
                    mission = shieldNoNeedMissionText.Replace("$", numberOnStart.ToString());
                break;
            case "points":
                if (singleRun)
                    mission = pointsSRMissionText.Replace("$", numberOnStart.ToString());
                else
                    mission = pointsMissionText.Replace("$", numberOnStart.ToString());
                break;
            case "pointsNoCoin":
                if (singleRun)
                    mission = pointsNoCoinSRMissionText.Replace("$", numberOnStart.ToString());
                else
                    mission = pointsNoCoinMissionText.Replace("$", numberOnStart.ToString());
                break;
            case "jump":

                if (singleRun)
                    mission = jumpSRMissionText.Replace("$", numberOnStart.ToString());
                else
                    mission = jumpMissionText.Replace("$", numberOnStart.ToString());
                break;
            case "slide":

                if (singleRun)
                    mission = slideSRMissionText.Replace("$", numberOnStart.ToString());
                else
                    mission = slideMissionText.Replace("$", numberOnStart.ToString());
                break;
            case "crash":
                if (singleRun)
                    mission = crashSRMissionText.Replace("$", numberOnStart.ToString());
                else
                    mission = crashMissionText.Replace("$", numberOnStart.ToString());
                break;

            case "pointsRailTop":

                if (singleRun)
                    mission = pointsSurfOnSRMissionText.Replace("$", numberOnStart.ToString());
                else
                    mission = pointsSurfOnMissionText.Replace("$", numberOnStart.ToString());
                break;
            case "pointsRailUnder":

                if (singleRun)
                    mission = pointsHangSRMissionText.Replace("$", numberOnStart.ToString());
                else
                    mission = pointsHangMissionText.Replace("$", numberOnStart.ToString());
                break;
            case "spend":

                if (singleRun)
                    mission = spendMissionText.Replace("$", numberOnStart.ToString());
                else
                    mission = spendMissionText.Replace("$", numberOnStart.ToString());
                break;
            case "beatFriend":
                if (singleRun)
                    mission = beatFriendMissionText.Replace("$", numberOnStart.ToString());
                else
                    mission = beatFriendMissionText.Replace("$", numberOnStart.ToString());
                break;
            case "highScore":
                if (singleRun)
                    mission = highScoreMissionText.Replace("$", numberOnStart.ToString());
                else
                    mission = highScoreMissionText.Replace("$", numberOnStart.ToString());
                break;
            case "preassurePad":
                if (singleRun)
                    mission = preasurePadSRMissionText.Replace("$", numberOnStart.ToString());
                else
                    mission = preasurePadMissionText.Replace("$", numberOnStart.ToString());
                break;
            case "crate":
                if (singleRun)
                    mission = crateMissionText.Replace("$", numberOnStart.ToString());
                else
                    mission = crateMissionText.Replace("$", numberOnStart.ToString());
                break;
            case "pointsTunnel":

                if (singleRun)
                    mission = pointsTunnelSRMissionText.Replace("$", numberOnStart.ToString());
                else
                    mission = pointsTunnelMissionText.Replace("$", numberOnStart.ToString());
                break;
        }

        // Zero, the default, returns the bare mission text. Any other value, negatives included,
        // appends the literal "| ", the filled toGo template and "]". Example: "jump", 10, true, 4
        // gives "jump 10 times in a single run| 4 To Go]". With an unknown tip the result starts
        // with "| ".
        if (numberToFinish == 0)
            return mission;
        else
            return (mission + "| " + toGoMissionText.Replace("$", numberToFinish.ToString()) + "]");
    }

    /// <summary>
    /// Display name of the loaded language, read from the XML. It stays empty until a load reaches
    /// its element.
    /// </summary>
    public static string languageName = string.Empty;


    public static string dailyRewardText = "Daily Reward";
    public static string nextDailyText = "nextDailyText";
    /// <summary>
    /// Template for the day label; its "$" is left for the caller to replace.
    /// </summary>
    public static string dayText = "Day $";

    public static string shopText = "Shop";

    public static string bronzeText = "Bronze Pack";
    public static string silverText = "Silver Pack";
    public static string goldenText = "Golden Pack";
    public static string platinumText = "Platinum Pack";

    public static string todayText = "Today";
    public static string increasedMultiplierText = "Multiplier increased to $";
    public static string notEnoughCoinsText = "Not Enough Coins";

    public static bool hasWhiteSpaces = true;
    /// <summary>
    /// Reloads every text field for chosenLanguage. It saves the suffix, loads and parses the XML,
    /// assigns the child elements by position, applies ArabicFixer for "_uae", and then always
    /// raises RefreshTextsEvent. Any exception is swallowed: fields assigned before the failure
    /// keep their new values and later ones keep their previous values. The event still fires
    /// afterwards.
    /// </summary>
    public static void RefreshTexts()
    {
        // Saving happens before the load, so the suffix is stored even if its resource is missing
        // and the load fails.
        PlayerPrefs.SetString("choosenLanguage", chosenLanguage);
  

        try
        {
            // Example: "_fr" loads "xmls/inGameText/Language_fr". Resources.Load returns null when
            // no such asset exists; ta.ToString() then throws, the catch absorbs it, and no field
            // changes.
            TextAsset ta = (TextAsset)Resources.Load("xmls/inGameText/Language" + chosenLanguage);

            // TextAsset.ToString returns the asset's text. Parse needs a single root element and
            // throws on malformed XML, which the catch swallows.
            XElement xElement = XElement.Parse(ta.ToString());

            // Only the root's direct children are read, and only their text Value is used. Element
            // names are ignored, so a child's meaning comes entirely from its position.
            var elements = xElement.Elements();
            // Running index into the children. The reads below use 110 positions, from 0 to 109,
            // so the root needs at least 110 children; with fewer, ElementAt throws at the first
            // missing index. Children beyond 109 are ignored.
            int i = 0;
            watchVideoText = elements.ElementAt(i++).Value;
            freeText = elements.ElementAt(i++).Value;
            reviveCoinsText = elements.ElementAt(i++).Value;
            retryText = elements.ElementAt(i++).Value;
            menuText = elements.ElementAt(i++).Value;
            resumeText = elements.ElementAt(i++).Value;
            gameOverText = elements.ElementAt(i++).Value;
            pauseMenuText = elements.ElementAt(i++).Value;

            missionsText = elements.ElementAt(i++).Value;

            singleText = elements.ElementAt(i++).Value;
            totalText = elements.ElementAt(i++).Value;
            weeklyText = elements.ElementAt(i++).Value;
            monthlyText = elements.ElementAt(i++).Value;
            allTimeText = elements.ElementAt(i++).Value;
            loadingText = elements.ElementAt(i++).Value;
            refreshText = elements.ElementAt(i++).Value;
            bestText = elements.ElementAt(i++).Value;
            scoreText = elements.ElementAt(i++).Value;
            logInText = elements.ElementAt(i++).Value;
            logOutText = elements.ElementAt(i++).Value;
            hiScoreText = elements.ElementAt(i++).Value;
            tutorialText = elements.ElementAt(i++).Value;
            playText = elements.ElementAt(i++).Value;
            inviteText = elements.ElementAt(i++).Value;
            completedText = elements.ElementAt(i++).Value;
            likeText = elements.ElementAt(i++).Value;
            inOneRunText = elements.ElementAt(i++).Value;
            levelText = elements.ElementAt(i++).Value;
            shieldText = elements.ElementAt(i++).Value;
            crateText = elements.ElementAt(i++).Value;
            warpText = elements.ElementAt(i++).Value;
            jumpText = elements.ElementAt(i++).Value;
            railText = elements.ElementAt(i++).Value;
            headStartText = elements.ElementAt(i++).Value;
            toGoPtsText = elements.ElementAt(i++).Value;
            saveMeText = elements.ElementAt(i++).Value;
            shareText = elements.ElementAt(i++).Value;
            loginInProgresText = elements.ElementAt(i++).Value;
            upgradesText = elements.ElementAt(i++).Value;
            settingsText = elements.ElementAt(i++).Value;
            musicText = elements.ElementAt(i++).Value;
            soundText = elements.ElementAt(i++).Value;
            newRecordText = elements.ElementAt(i++).Value;
            skipText = elements.ElementAt(i++).Value;
            initializingText = elements.ElementAt(i++).Value;
            friendsText = elements.ElementAt(i++).Value;
            rewardProgressText = elements.ElementAt(i++).Value;
            currentMissionText = elements.ElementAt(i++).Value;
            leaderBoardText = elements.ElementAt(i++).Value;
            tapToContinueText = elements.ElementAt(i++).Value;
            unlockedText = elements.ElementAt(i++).Value;
            upgradedText = elements.ElementAt(i++).Value;
            earnedText = elements.ElementAt(i++).Value;
            toGoMissionText = elements.ElementAt(i++).Value;
            nowText = elements.ElementAt(i++).Value;
            jumpTutorialText = elements.ElementAt(i++).Value;
            jumpAirTutorialText = elements.ElementAt(i++).Value;
            slideTutorialText = elements.ElementAt(i++).Value;
            kickTutorialText = elements.ElementAt(i++).Value;
            slideAirTutorialText = elements.ElementAt(i++).Value;
            joinText = elements.ElementAt(i++).Value;
            popUpCoinsText = elements.ElementAt(i++).Value;
            popUpFriends = elements.ElementAt(i++).Value;
            popUpBackUp = elements.ElementAt(i++).Value;
       

            // Mission templates start at index 64, after the 64 UI strings. Their translated text
            // should keep the "$" marker, or GenerateMissionText will have nothing to replace.
            killSecurityMissionText = elements.ElementAt(i++).Value;
            slideUnderMissionText = elements.ElementAt(i++).Value;
            collectCoinsMissionText = elements.ElementAt(i++).Value;
            dieMissionText = elements.ElementAt(i++).Value;
            collectCoinsSRMissionText = elements.ElementAt(i++).Value;
            bilboardMissionText = elements.ElementAt(i++).Value;
            reviveMissionText = elements.ElementAt(i++).Value;
            headStartMissionText = elements.ElementAt(i++).Value;
            dailyCompleateMissionText = elements.ElementAt(i++).Value;
            shieldMissionText = elements.ElementAt(i++).Value;
            shieldNoNeedMissionText = elements.ElementAt(i++).Value;
            pointsMissionText = elements.ElementAt(i++).Value;
            pointsSRMissionText = elements.ElementAt(i++).Value;
            slideUnderSRMissionText = elements.ElementAt(i++).Value;
            pointsNoCoinMissionText = elements.ElementAt(i++).Value;
            pointsNoCoinSRMissionText = elements.ElementAt(i++).Value;
            jumpMissionText = elements.ElementAt(i++).Value;
            jumpSRMissionText = elements.ElementAt(i++).Value;
            slideSRMissionText = elements.ElementAt(i++).Value;
            slideMissionText = elements.ElementAt(i++).Value;
            crashMissionText = elements.ElementAt(i++).Value;
            crashSRMissionText = elements.ElementAt(i++).Value;
            pointsSurfOnMissionText = elements.ElementAt(i++).Value;
            pointsSurfOnSRMissionText = elements.ElementAt(i++).Value;
            pointsHangMissionText = elements.ElementAt(i++).Value;
            pointsHangSRMissionText = elements.ElementAt(i++).Value;
            spendMissionText = elements.ElementAt(i++).Value;
            beatFriendMissionText = elements.ElementAt(i++).Value;
            highScoreMissionText = elements.ElementAt(i++).Value;
            preasurePadMissionText = elements.ElementAt(i++).Value;
            preasurePadSRMissionText = elements.ElementAt(i++).Value;
            crateMissionText = elements.ElementAt(i++).Value;
            pointsTunnelMissionText = elements.ElementAt(i++).Value;
            pointsTunnelSRMissionText = elements.ElementAt(i++).Value;


            // Index 98 holds the language's display name, between the mission templates and the
            // shop and daily-reward strings at indexes 99 to 109.
            languageName = elements.ElementAt(i++).Value;

            dailyRewardText = elements.ElementAt(i++).Value;
            nextDailyText = elements.ElementAt(i++).Value;
            dayText = elements.ElementAt(i++).Value;
            shopText = elements.ElementAt(i++).Value;
            bronzeText = elements.ElementAt(i++).Value;
            silverText = elements.ElementAt(i++).Value;
            goldenText = elements.ElementAt(i++).Value;
            platinumText = elements.ElementAt(i++).Value;
            todayText = elements.ElementAt(i++).Value;
            increasedMultiplierText = elements.ElementAt(i++).Value;
            notEnoughCoinsText = elements.ElementAt(i++).Value;


            // Only "_uae" gets this pass. All 110 loaded strings, languageName included, go
            // through ArabicFixer.Fix with both flags false before any caller sees them. Mission
            // templates are fixed while they still contain "$", and GenerateMissionText
            // substitutes the number afterwards.
            if (chosenLanguage == "_uae")
            {
                watchVideoText = ArabicFixer.Fix(watchVideoText, false, false);
                freeText = ArabicFixer.Fix(freeText, false, false);
                reviveCoinsText = ArabicFixer.Fix(reviveCoinsText, false, false);
                retryText = ArabicFixer.Fix(retryText, false, false);
                menuText = ArabicFixer.Fix(menuText, false, false);
                resumeText = ArabicFixer.Fix(resumeText, false, false);
                gameOverText = ArabicFixer.Fix(gameOverText, false, false);
                pauseMenuText = ArabicFixer.Fix(pauseMenuText, false, false);
                missionsText = ArabicFixer.Fix(missionsText, false, false);
                singleText = ArabicFixer.Fix(singleText, false, false);
                totalText = ArabicFixer.Fix(totalText, false, false);
                weeklyText = ArabicFixer.Fix(weeklyText, false, false);
                monthlyText = ArabicFixer.Fix(monthlyText, false, false);
                allTimeText = ArabicFixer.Fix(allTimeText, false, false);
                loadingText = ArabicFixer.Fix(loadingText, false, false);
                refreshText = ArabicFixer.Fix(refreshText, false, false);
                bestText = ArabicFixer.Fix(bestText, false, false);
                scoreText = ArabicFixer.Fix(scoreText, false, false);
                logInText = ArabicFixer.Fix(logInText, false, false);
                logOutText = ArabicFixer.Fix(logOutText, false, false);
                hiScoreText = ArabicFixer.Fix(hiScoreText, false, false);
                tutorialText = ArabicFixer.Fix(tutorialText, false, false);
                playText = ArabicFixer.Fix(playText, false, false);
                inviteText = ArabicFixer.Fix(inviteText, false, false);
                completedText = ArabicFixer.Fix(completedText, false, false);
                likeText = ArabicFixer.Fix(likeText, false, false);
                inOneRunText = ArabicFixer.Fix(inOneRunText, false, false);
                levelText = ArabicFixer.Fix(levelText, false, false);
                shieldText = ArabicFixer.Fix(shieldText, false, false);
                crateText = ArabicFixer.Fix(crateText, false, false);
                warpText = ArabicFixer.Fix(warpText, false, false);
                jumpText = ArabicFixer.Fix(jumpText, false, false);
                railText = ArabicFixer.Fix(railText, false, false);
                headStartText = ArabicFixer.Fix(headStartText, false, false);
                toGoPtsText = ArabicFixer.Fix(toGoPtsText, false, false);
                saveMeText = ArabicFixer.Fix(saveMeText, false, false);
                shareText = ArabicFixer.Fix(shareText, false, false);
                loginInProgresText = ArabicFixer.Fix(loginInProgresText, false, false);
                upgradesText = ArabicFixer.Fix(upgradesText, false, false);
                settingsText = ArabicFixer.Fix(settingsText, false, false);
                musicText = ArabicFixer.Fix(musicText, false, false);
                soundText = ArabicFixer.Fix(soundText, false, false);
                newRecordText = ArabicFixer.Fix(newRecordText, false, false);
                skipText = ArabicFixer.Fix(skipText, false, false);
                initializingText = ArabicFixer.Fix(initializingText, false, false);
                friendsText = ArabicFixer.Fix(friendsText, false, false);
                rewardProgressText = ArabicFixer.Fix(rewardProgressText, false, false);
                currentMissionText = ArabicFixer.Fix(currentMissionText, false, false);
                leaderBoardText = ArabicFixer.Fix(leaderBoardText, false, false);
                tapToContinueText = ArabicFixer.Fix(tapToContinueText, false, false);
                unlockedText = ArabicFixer.Fix(unlockedText, false, false);
                upgradedText = ArabicFixer.Fix(upgradedText, false, false);
                earnedText = ArabicFixer.Fix(earnedText, false, false);
                toGoMissionText = ArabicFixer.Fix(toGoMissionText, false, false);
                nowText = ArabicFixer.Fix(nowText, false, false);
                jumpTutorialText = ArabicFixer.Fix(jumpTutorialText, false, false);
                jumpAirTutorialText = ArabicFixer.Fix(jumpAirTutorialText, false, false);
                slideTutorialText = ArabicFixer.Fix(slideTutorialText, false, false);
                kickTutorialText = ArabicFixer.Fix(kickTutorialText, false, false);
                slideAirTutorialText = ArabicFixer.Fix(slideAirTutorialText, false, false);
                joinText = ArabicFixer.Fix(joinText, false, false);
                popUpCoinsText = ArabicFixer.Fix(popUpCoinsText, false, false);
                popUpFriends = ArabicFixer.Fix(popUpFriends, false, false);
                popUpBackUp = ArabicFixer.Fix(popUpBackUp, false, false);
               

                killSecurityMissionText = ArabicFixer.Fix(killSecurityMissionText, false, false);
                slideUnderMissionText = ArabicFixer.Fix(slideUnderMissionText, false, false);
                collectCoinsMissionText = ArabicFixer.Fix(collectCoinsMissionText, false, false);
                dieMissionText = ArabicFixer.Fix(dieMissionText, false, false);
                collectCoinsSRMissionText = ArabicFixer.Fix(collectCoinsSRMissionText, false, false);
                bilboardMissionText = ArabicFixer.Fix(bilboardMissionText, false, false);
                reviveMissionText = ArabicFixer.Fix(reviveMissionText, false, false);
                headStartMissionText = ArabicFixer.Fix(headStartMissionText, false, false);
                dailyCompleateMissionText = ArabicFixer.Fix(dailyCompleateMissionText, false, false);
                shieldMissionText = ArabicFixer.Fix(shieldMissionText, false, false);
                shieldNoNeedMissionText = ArabicFixer.Fix(shieldNoNeedMissionText, false, false);
                pointsMissionText = ArabicFixer.Fix(pointsMissionText, false, false);
                pointsSRMissionText = ArabicFixer.Fix(pointsSRMissionText, false, false);
                slideUnderSRMissionText = ArabicFixer.Fix(slideUnderSRMissionText, false, false);
                pointsNoCoinMissionText = ArabicFixer.Fix(pointsNoCoinMissionText, false, false);
                pointsNoCoinSRMissionText = ArabicFixer.Fix(pointsNoCoinSRMissionText, false, false);
                jumpMissionText = ArabicFixer.Fix(jumpMissionText, false, false);
                jumpSRMissionText = ArabicFixer.Fix(jumpSRMissionText, false, false);
                slideSRMissionText = ArabicFixer.Fix(slideSRMissionText, false, false);
                slideMissionText = ArabicFixer.Fix(slideMissionText, false, false);
                crashMissionText = ArabicFixer.Fix(crashMissionText, false, false);
                crashSRMissionText = ArabicFixer.Fix(crashSRMissionText, false, false);
                pointsSurfOnMissionText = ArabicFixer.Fix(pointsSurfOnMissionText, false, false);
                pointsSurfOnSRMissionText = ArabicFixer.Fix(pointsSurfOnSRMissionText, false, false);
                pointsHangMissionText = ArabicFixer.Fix(pointsHangMissionText, false, false);
                pointsHangSRMissionText = ArabicFixer.Fix(pointsHangSRMissionText, false, false);
                spendMissionText = ArabicFixer.Fix(spendMissionText, false, false);
                beatFriendMissionText = ArabicFixer.Fix(beatFriendMissionText, false, false);
                highScoreMissionText = ArabicFixer.Fix(highScoreMissionText, false, false);
                preasurePadMissionText = ArabicFixer.Fix(preasurePadMissionText, false, false);
                preasurePadSRMissionText = ArabicFixer.Fix(preasurePadSRMissionText, false, false);
                crateMissionText = ArabicFixer.Fix(crateMissionText, false, false);
                pointsTunnelMissionText = ArabicFixer.Fix(pointsTunnelMissionText, false, false);
                pointsTunnelSRMissionText = ArabicFixer.Fix(pointsTunnelSRMissionText, false, false);
                // languageName is fixed here too, so a language list that shows it gets the same
                // processed form as the other strings.
                languageName = ArabicFixer.Fix(languageName, false, false);
                dailyRewardText = ArabicFixer.Fix(dailyRewardText, false, false);
                nextDailyText = ArabicFixer.Fix(nextDailyText, false, false);
                dayText = ArabicFixer.Fix(dayText, false, false);
                shopText = ArabicFixer.Fix(shopText, false, false);
                bronzeText = ArabicFixer.Fix(bronzeText, false, false);
                silverText = ArabicFixer.Fix(silverText, false, false);
                goldenText = ArabicFixer.Fix(goldenText, false, false);
                platinumText = ArabicFixer.Fix(platinumText, false, false);
                todayText = ArabicFixer.Fix(todayText, false, false);
                increasedMultiplierText = ArabicFixer.Fix(increasedMultiplierText, false, false);
                notEnoughCoinsText = ArabicFixer.Fix(notEnoughCoinsText, false, false);
            }

        }
        catch
        {
        }

        // The null check covers the case with no subscribers, which would otherwise throw. Being
        // outside the try, the event is raised whether or not the load succeeded.
        if (RefreshTextsEvent != null)
        {
            RefreshTextsEvent(null, null);
        }
    }

    /// <summary>
    /// Returns s with its UTF-16 chars in reverse order, such as "abc" to "cba". A null s throws
    /// from ToCharArray, and an empty string returns empty.
    /// </summary>
    public static string ReverseString(string s)
    {
        char[] arr = s.ToCharArray();
        Array.Reverse(arr);
        return new string(arr);
    }
}
