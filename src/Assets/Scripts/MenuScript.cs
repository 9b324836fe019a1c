/*
 * Drives a language carousel and fills the shop, daily-reward and missions panels of the main
 * menu, finding every scene object by its exact name with GameObject.Find. The two snap coroutines
 * slide every "Language"+code object's LanguageSelectAnimation by the same per-frame step until
 * one of them sits at normalized time 0.5. They then store the choice in LanguageManager, refresh
 * texts, and lay all entries out again at fixed 0.17 spacing. They keep settingsSnapping true
 * while they run, zero forceX, and leave settingsAnimationPosition at the rebuilt layout's anchor.
 * The Populate methods copy localized strings and daily progress into text meshes and sprites;
 * PopulateDailyMenu also starts RefreshTimer, which keeps the countdown text current.
 */
using UnityEngine;
using System.Collections;

public partial class MenuScript : MonoBehaviour
{
    /// <summary>
    /// Centres the language whose GameObject name is passed in, then commits it as the chosen
    /// language; the name is expected to be "Language" plus a code that begins with an underscore.
    /// </summary>
    IEnumerator SnapToClickedLanguage(string languageToSnap)
    {


        settingsSnapping = true;
        string animName = "LanguageSelectAnimation";

        // Waits one frame before reading any animation time, so the slide begins on the following
        // frame.
        yield return null;

        forceX = 0f;
        // Signed distance of the clicked entry from the centre time 0.5; for example, 0.84 gives
        // 0.34.
        float toAnim = GameObject.Find(languageToSnap).animation[animName].normalizedTime - 0.5f;
        // MoveTowards returns exactly 0 once the remaining distance fits inside one step, so the
        // loop ends; while Time.deltaTime is 0 the step is 0 and the loop keeps yielding.
        while (toAnim != 0f)
        {
            float oldAnim = toAnim;
            // The step is capped at 3 normalized units per second: with 0.34 left and a 0.02 s
            // frame, toAnim becomes 0.28 and deltaAnim is -0.06.
            toAnim = Mathf.MoveTowards(toAnim, 0f, 3f * Time.deltaTime);
            float deltaAnim = toAnim - oldAnim;

            // Tracks index 0's time after this frame's shift, so the field follows the carousel
            // while it moves.
            settingsAnimationPosition = GameObject.Find("Language" + LanguageManager.avaiableLanguages[0]).animation[animName].normalizedTime + deltaAnim;
            for (int j = 0; j < LanguageManager.avaiableLanguages.Length; j++)
            {
                // Every entry moves by the same deltaAnim, which keeps their spacing while the
                // clicked one reaches 0.5.
                GameObject.Find("Language" + LanguageManager.avaiableLanguages[j]).animation.PlayStopedAtTimeArtificialLoop(animName, GameObject.Find("Language" + LanguageManager.avaiableLanguages[j]).animation[animName].normalizedTime + deltaAnim, -1.03f, 2.2f);
            }

            yield return null;
        }


        // Takes the part after the first underscore: "Language_fr" gives "fr", and chosenLanguage
        // below becomes "_fr".
        GameObject.Find("LanguageText").TextMesh().text = languageToSnap.Split('_')[1];
        LanguageManager.chosenLanguage = "_" + languageToSnap.Split('_')[1];
        LanguageManager.RefreshTexts();


        // One more frame passes after RefreshTexts before the snapping flag clears.
        yield return null;
        settingsSnapping = false;


        // Replaces the bare code written above with the localized language name, using the font
        // for the new language.
        LanguageManager.activeObject.AdjustFont(GameObject.Find("LanguageText").TextMesh());
        GameObject.Find("LanguageText").TextMesh().text = LanguageManager.languageName;

        // Rebuilds the layout from scratch. Each listed code shifts the anchor by a multiple of
        // 0.17, so that one array entry lands on 0.5: "_fr" gives 1.01, and index 3 then gets 1.01
        // - 0.51 = 0.50. A code not listed keeps 0.5, which centres index 0.
        settingsAnimationPosition = 0.5f;
        if (LanguageManager.chosenLanguage == "_usa") { settingsAnimationPosition += 0.17f; }
        if (LanguageManager.chosenLanguage == "_zh") { settingsAnimationPosition += 0.34f; }
        if (LanguageManager.chosenLanguage == "_fr") { settingsAnimationPosition += 0.51f; }
        if (LanguageManager.chosenLanguage == "_ger") { settingsAnimationPosition += 0.68f; }
        if (LanguageManager.chosenLanguage == "_gre") { settingsAnimationPosition += 0.85f; }
        if (LanguageManager.chosenLanguage == "_ind") { settingsAnimationPosition += 1.02f; }
        if (LanguageManager.chosenLanguage == "_it") { settingsAnimationPosition += 1.19f; }
        if (LanguageManager.chosenLanguage == "_srb") { settingsAnimationPosition += 1.36f; }
        if (LanguageManager.chosenLanguage == "_tai") { settingsAnimationPosition += 1.53f; }

        if (LanguageManager.chosenLanguage == "_jp") { settingsAnimationPosition -= 0.17f; }
        if (LanguageManager.chosenLanguage == "_ko") { settingsAnimationPosition -= 0.34f; }
        if (LanguageManager.chosenLanguage == "_por") { settingsAnimationPosition -= 0.51f; }
        if (LanguageManager.chosenLanguage == "_ru") { settingsAnimationPosition -= 0.68f; }
        if (LanguageManager.chosenLanguage == "_swe") { settingsAnimationPosition -= 0.85f; }
        if (LanguageManager.chosenLanguage == "_uae") { settingsAnimationPosition -= 1.02f; }
        if (LanguageManager.chosenLanguage == "_esp") { settingsAnimationPosition -= 1.19f; }
        if (LanguageManager.chosenLanguage == "_tur") { settingsAnimationPosition -= 1.36f; }
        if (LanguageManager.chosenLanguage == "_pol") { settingsAnimationPosition -= 1.53f; }

        // Runs across both loops below, so entries 0 to 9 go below the anchor and entries 10 to
        // 18; the array needs at least 19 entries.
        int ij = 0;

        // Index j gets anchor minus 0.17*j, so later entries sit further below the anchor.
        for (int j = 0; j <= 9; j++)
        {
            float val = settingsAnimationPosition - 0.17f * j;
            // Rounding to two decimals keeps the times at exact hundredths; 1.01 - 0.17*3 is
            // stored as 0.50, not a nearby float.
            GameObject.Find("Language" + LanguageManager.avaiableLanguages[ij++]).animation.PlayStopedAtTimeArtificialLoop("LanguageSelectAnimation", (float)System.Math.Round(val, 2), -1.03f, 2.2f);
        }

        // Starts at 1 so that index 10 sits one step above the anchor; with "_jp" the anchor is
        // 0.33 and index 10 gets 0.50.
        for (int j = 1; j <= 9; j++)
        {
            float val = settingsAnimationPosition + 0.17f * j;
            GameObject.Find("Language" + LanguageManager.avaiableLanguages[ij++]).animation.PlayStopedAtTimeArtificialLoop("LanguageSelectAnimation", (float)System.Math.Round(val, 2), -1.03f, 2.2f);
        }


    }

    /// <summary>
    /// Snaps to whichever language entry is currently nearest time 0.5 and commits that entry's
    /// code as the chosen language; the slide and layout match SnapToClickedLanguage.
    /// </summary>
    IEnumerator SnapToLanguage()
    {


        settingsSnapping = true;
        string animName = "LanguageSelectAnimation";

        yield return null;
        int index = 0;
        // Linear search for the smallest distance from 0.5; the comparison is strict, so on a tie
        // the lower index wins.
        float close = Mathf.Abs(GameObject.Find("Language" + LanguageManager.avaiableLanguages[0]).animation[animName].normalizedTime - 0.5f);
        for (int i = 1; i < LanguageManager.avaiableLanguages.Length; i++)
        {
            float diff = Mathf.Abs(GameObject.Find("Language" + LanguageManager.avaiableLanguages[i]).animation[animName].normalizedTime - 0.5f);
            if (diff < close)
            {
                index = i;
                close = diff;
            }
        }
        forceX = 0f;
        // Same frame-by-frame slide as in SnapToClickedLanguage, driven by the nearest entry's
        // distance from centre.
        float toAnim = GameObject.Find("Language" + LanguageManager.avaiableLanguages[index]).animation[animName].normalizedTime - 0.5f;
        while (toAnim != 0f)
        {
            float oldAnim = toAnim;
            toAnim = Mathf.MoveTowards(toAnim, 0f, 3f * Time.deltaTime);
            float deltaAnim = toAnim - oldAnim;

            settingsAnimationPosition = GameObject.Find("Language" + LanguageManager.avaiableLanguages[0]).animation[animName].normalizedTime + deltaAnim;
            for (int j = 0; j < LanguageManager.avaiableLanguages.Length; j++)
            {
                GameObject.Find("Language" + LanguageManager.avaiableLanguages[j]).animation.PlayStopedAtTimeArtificialLoop(animName, GameObject.Find("Language" + LanguageManager.avaiableLanguages[j]).animation[animName].normalizedTime + deltaAnim, -1.03f, 2.2f);
            }

            yield return null;
        }


        // The array entry is used as it is, underscore included, both for the text and as
        // chosenLanguage.
        GameObject.Find("LanguageText").TextMesh().text = LanguageManager.avaiableLanguages[index];
        LanguageManager.chosenLanguage = LanguageManager.avaiableLanguages[index];
        LanguageManager.RefreshTexts();


        // Here the flag clears in the same frame as RefreshTexts, without an extra yield.
        settingsSnapping = false;

        settingsAnimationPosition = 0.5f;
        LanguageManager.activeObject.AdjustFont(GameObject.Find("LanguageText").TextMesh());
        GameObject.Find("LanguageText").TextMesh().text = LanguageManager.languageName;
        // Same offset table as in SnapToClickedLanguage; a change to the array order must be made
        // in both tables.
        if (LanguageManager.chosenLanguage == "_usa") { settingsAnimationPosition += 0.17f; }
        if (LanguageManager.chosenLanguage == "_zh") { settingsAnimationPosition += 0.34f; }
        if (LanguageManager.chosenLanguage == "_fr") { settingsAnimationPosition += 0.51f; }
        if (LanguageManager.chosenLanguage == "_ger") { settingsAnimationPosition += 0.68f; }
        if (LanguageManager.chosenLanguage == "_gre") { settingsAnimationPosition += 0.85f; }
        if (LanguageManager.chosenLanguage == "_ind") { settingsAnimationPosition += 1.02f; }
        if (LanguageManager.chosenLanguage == "_it") { settingsAnimationPosition += 1.19f; }
        if (LanguageManager.chosenLanguage == "_srb") { settingsAnimationPosition += 1.36f; }
        if (LanguageManager.chosenLanguage == "_tai") { settingsAnimationPosition += 1.53f; }

        if (LanguageManager.chosenLanguage == "_jp") { settingsAnimationPosition -= 0.17f; }
        if (LanguageManager.chosenLanguage == "_ko") { settingsAnimationPosition -= 0.34f; }
        if (LanguageManager.chosenLanguage == "_por") { settingsAnimationPosition -= 0.51f; }
        if (LanguageManager.chosenLanguage == "_ru") { settingsAnimationPosition -= 0.68f; }
        if (LanguageManager.chosenLanguage == "_swe") { settingsAnimationPosition -= 0.85f; }
        if (LanguageManager.chosenLanguage == "_uae") { settingsAnimationPosition -= 1.02f; }
        if (LanguageManager.chosenLanguage == "_esp") { settingsAnimationPosition -= 1.19f; }
        if (LanguageManager.chosenLanguage == "_tur") { settingsAnimationPosition -= 1.36f; }
        if (LanguageManager.chosenLanguage == "_pol") { settingsAnimationPosition -= 1.53f; }

        int ij = 0;

        // The two layout loops match the ones above and place entries 0 to 18 around the anchor.
        for (int j = 0; j <= 9; j++)
        {
            float val = settingsAnimationPosition - 0.17f * j;
            GameObject.Find("Language" + LanguageManager.avaiableLanguages[ij++]).animation.PlayStopedAtTimeArtificialLoop("LanguageSelectAnimation", (float)System.Math.Round(val, 2), -1.03f, 2.2f);
        }

        for (int j = 1; j <= 9; j++)
        {
            float val = settingsAnimationPosition + 0.17f * j;
            GameObject.Find("Language" + LanguageManager.avaiableLanguages[ij++]).animation.PlayStopedAtTimeArtificialLoop("LanguageSelectAnimation", (float)System.Math.Round(val, 2), -1.03f, 2.2f);
        }

    }

    /// <summary>
    /// Rewrites the countdown text every 0.1 s with no exit condition. It runs until it is stopped
    /// by name with StopCoroutine("RefreshTimer"), or until the object is disabled or destroyed.
    /// </summary>
    IEnumerator RefreshTimer() {
        while (true) {
            yield return new WaitForSeconds(0.1f);
            GameObject.Find("TimerText").TextMesh().text = DailyManagerScript.activeObject.TimeTillNextDaily();
        }
    }

    /// <summary>
    /// Marks the shop as open, plays its spawn animation, and localizes the title and the four tier
    /// labels with their shadow copies. Each shadow gets the same text as its label so the two line
    /// up.
    /// </summary>
    public void PopulateShopMenu() {
        shopOpen = true;
        GameObject.Find("CoinShop").animation.PlayRegular("ShopMenuSpawn");
        LanguageManager.activeObject.AdjustFont(GameObject.Find("ShopText").TextMesh());
        LanguageManager.activeObject.AdjustFont(GameObject.Find("NameBronze").TextMesh());
        LanguageManager.activeObject.AdjustFont(GameObject.Find("NameSilver").TextMesh());
        LanguageManager.activeObject.AdjustFont(GameObject.Find("NameGolden").TextMesh());
        LanguageManager.activeObject.AdjustFont(GameObject.Find("NamePlatinum").TextMesh());
        LanguageManager.activeObject.AdjustFont(GameObject.Find("NameBronzeShadow").TextMesh());
        LanguageManager.activeObject.AdjustFont(GameObject.Find("NameSilverShadow").TextMesh());
        LanguageManager.activeObject.AdjustFont(GameObject.Find("NameGoldenShadow").TextMesh());
        LanguageManager.activeObject.AdjustFont(GameObject.Find("NamePlatinumShadow").TextMesh());
   
        GameObject.Find("ShopText").TextMesh().text = LanguageManager.shopText;
        GameObject.Find("NameBronze").TextMesh().text = LanguageManager.bronzeText;
        GameObject.Find("NameBronzeShadow").TextMesh().text = LanguageManager.bronzeText;
        GameObject.Find("NameSilver").TextMesh().text = LanguageManager.silverText;
        GameObject.Find("NameSilverShadow").TextMesh().text = LanguageManager.silverText;
        GameObject.Find("NameGolden").TextMesh().text = LanguageManager.goldenText;
        GameObject.Find("NameGoldenShadow").TextMesh().text = LanguageManager.goldenText;
        GameObject.Find("NamePlatinum").TextMesh().text = LanguageManager.platinumText;
        GameObject.Find("NamePlatinumShadow").TextMesh().text = LanguageManager.platinumText;

        // Font sizing runs after the texts are assigned, so it works on the final strings; the
        // tier labels pass true and the title uses the default.
        GameObject.Find("ShopText").TextMesh().AdjustFontSize();
        GameObject.Find("NameBronze").TextMesh().AdjustFontSize(true);
        GameObject.Find("NameBronzeShadow").TextMesh().AdjustFontSize(true);
        GameObject.Find("NameSilver").TextMesh().AdjustFontSize(true);
        GameObject.Find("NameSilverShadow").TextMesh().AdjustFontSize(true);
        GameObject.Find("NameGolden").TextMesh().AdjustFontSize(true);
        GameObject.Find("NameGoldenShadow").TextMesh().AdjustFontSize(true);
        GameObject.Find("NamePlatinum").TextMesh().AdjustFontSize(true);
        GameObject.Find("NamePlatinumShadow").TextMesh().AdjustFontSize(true);
    }


    /// <summary>
    /// Builds the daily-reward panel: header, countdown, daily word with progress colouring, five
    /// day labels and the highlight for the current reward day.
    /// </summary>
    public void PopulateDailyMenu()
    {
        // Started by name so it can be stopped with the same string; each call starts another
        // instance.
        StartCoroutine("RefreshTimer");
        LanguageManager.activeObject.AdjustFont(GameObject.Find("DAILYTXT").TextMesh());
        GameObject.Find("DailyMenu").animation.PlayRegular("DailyMenuSpawn");
        
        GameObject.Find("DAILYTXT").TextMesh().text = LanguageManager.dailyRewardText;
        GameObject.Find("DAILYTXT").TextMesh().AdjustFontSize();

        LanguageManager.activeObject.AdjustFont(GameObject.Find("NextDailyChallange").TextMesh());
        GameObject.Find("NextDailyChallange").TextMesh().text = LanguageManager.nextDailyText;

        // Sets the countdown at once, because RefreshTimer first writes it 0.1 s after starting.
        GameObject.Find("TimerText").TextMesh().text = DailyManagerScript.activeObject.TimeTillNextDaily();


        string dailyWord = DailyManagerScript.activeObject.dailyWord;
        // Keeps each character as its own string so the word can be rebuilt later with spaces and
        // colour tags.
        string[] dailyWordInChars = new string[dailyWord.Length];
        for (int i = 0; i < dailyWord.Length; i++)
        {
            dailyWordInChars[i] = dailyWord[i].ToString();
        }
        
        // Adds Length-1 spaces and then a bar: "CAT" becomes "CAT  |". The font is sized on this
        // plain string before the rich-text version replaces it.
        for (int i = dailyWord.Length - 1; i > 0; i--)
        {
            dailyWord += " ";
        }

        dailyWord+="|";

        GameObject.Find("DailyWordText").TextMesh().text = dailyWord;      
        GameObject.Find("DailyWordText").TextMesh().AdjustFontSize();
        

        dailyWord = string.Empty;

        // Characters before positionInDailyWord are wrapped in green tags, and each character gets
        // a trailing space. For "CAT" at position 1 the result after Trim is
        // "<color=green>C</color> A T". An empty word gives an empty text.
        for (int i = 0; i < dailyWordInChars.Length; i++)
        {
            if (DailyManagerScript.activeObject.positionInDailyWord > i)
                dailyWord += "<color=green>" + dailyWordInChars[i] + "</color> ";
            else
                dailyWord += dailyWordInChars[i] + " ";
        }
        
        dailyWord = dailyWord.Trim();
        GameObject.Find("DailyWordText").TextMesh().text = dailyWord;

        LanguageManager.activeObject.AdjustFont(GameObject.Find("Day1TXT").TextMesh());
        LanguageManager.activeObject.AdjustFont(GameObject.Find("Day2TXT").TextMesh());
        LanguageManager.activeObject.AdjustFont(GameObject.Find("Day3TXT").TextMesh());
        LanguageManager.activeObject.AdjustFont(GameObject.Find("Day4TXT").TextMesh());
        LanguageManager.activeObject.AdjustFont(GameObject.Find("Day5TXT").TextMesh());

        // dayText holds a "$" that is replaced with the day number; all five labels are rewritten
        // on every call before one becomes todayText.
        GameObject.Find("Day1TXT").TextMesh().text = LanguageManager.dayText.Replace("$", "1");
        GameObject.Find("Day2TXT").TextMesh().text = LanguageManager.dayText.Replace("$", "2");
        GameObject.Find("Day3TXT").TextMesh().text = LanguageManager.dayText.Replace("$", "3");
        GameObject.Find("Day4TXT").TextMesh().text = LanguageManager.dayText.Replace("$", "4");
        GameObject.Find("Day5TXT").TextMesh().text = LanguageManager.dayText.Replace("$", "5");
        
        

        // The highlighted day is min(rewardsLevel, 4) + 1. Sprites FudgeYeah!1 up to that count
        // are enabled, and in each branch only the sprite right after that count is disabled.
        // Level 2, for example, shows sprites 1 and 2, highlights day 3 and disables sprite 3.
        if (DailyManagerScript.activeObject.rewardsLevel >= 1)
        {
            GameObject.Find("FudgeYeah!1").SpriteRenderer().enabled = true;
            if (DailyManagerScript.activeObject.rewardsLevel >= 2)
            {
                GameObject.Find("FudgeYeah!2").SpriteRenderer().enabled = true;
                if (DailyManagerScript.activeObject.rewardsLevel >= 3)
                {
                    GameObject.Find("FudgeYeah!3").SpriteRenderer().enabled = true;
                    if (DailyManagerScript.activeObject.rewardsLevel >= 4)
                    {
                        // At level 4 or higher, day 5 is marked today, its frame and text take the
                        // daily colours, and the other four days reset to white frames and the
                        // other text colour.
                        GameObject.Find("Day5TXT").TextMesh().text = LanguageManager.todayText;
                        GameObject.Find("FrameAlt5").SpriteRenderer().color = colorOfDaily;
                        GameObject.Find("FrameAlt2").SpriteRenderer().color = Color.white;
                        GameObject.Find("FrameAlt3").SpriteRenderer().color = Color.white;
                        GameObject.Find("FrameAlt4").SpriteRenderer().color = Color.white;
                        GameObject.Find("FrameAlt1").SpriteRenderer().color = Color.white;

                        GameObject.Find("Day5TXT").TextMesh().color = colorOfDailyText;
                        GameObject.Find("Day2TXT").TextMesh().color = colorOfDailyNijeText;
                        GameObject.Find("Day3TXT").TextMesh().color = colorOfDailyNijeText;
                        GameObject.Find("Day4TXT").TextMesh().color = colorOfDailyNijeText;
                        GameObject.Find("Day1TXT").TextMesh().color = colorOfDailyNijeText;

                        GameObject.Find("FudgeYeah!4").SpriteRenderer().enabled = true;
                    }
                    else
                    {
                        // Level 3: day 4 is today and sprite 4 is disabled.
                        GameObject.Find("Day4TXT").TextMesh().text = LanguageManager.todayText;
                        GameObject.Find("FrameAlt4").SpriteRenderer().color = colorOfDaily;
                        GameObject.Find("FrameAlt2").SpriteRenderer().color = Color.white;
                        GameObject.Find("FrameAlt3").SpriteRenderer().color = Color.white;
                        GameObject.Find("FrameAlt1").SpriteRenderer().color = Color.white;
                        GameObject.Find("FrameAlt5").SpriteRenderer().color = Color.white;

                        GameObject.Find("Day4TXT").TextMesh().color = colorOfDailyText;
                        GameObject.Find("Day2TXT").TextMesh().color = colorOfDailyNijeText;
                        GameObject.Find("Day3TXT").TextMesh().color = colorOfDailyNijeText;
                        GameObject.Find("Day1TXT").TextMesh().color = colorOfDailyNijeText;
                        GameObject.Find("Day5TXT").TextMesh().color = colorOfDailyNijeText;

                        GameObject.Find("FudgeYeah!4").SpriteRenderer().enabled = false;
                    }
                }
                else
                {
                    // Level 2: day 3 is today and sprite 3 is disabled.
                    GameObject.Find("Day3TXT").TextMesh().text = LanguageManager.todayText;
                    GameObject.Find("FrameAlt3").SpriteRenderer().color = colorOfDaily;
                    GameObject.Find("FrameAlt2").SpriteRenderer().color = Color.white;
                    GameObject.Find("FrameAlt1").SpriteRenderer().color = Color.white;
                    GameObject.Find("FrameAlt4").SpriteRenderer().color = Color.white;
                    GameObject.Find("FrameAlt5").SpriteRenderer().color = Color.white;

                    GameObject.Find("Day3TXT").TextMesh().color = colorOfDailyText;
                    GameObject.Find("Day2TXT").TextMesh().color = colorOfDailyNijeText;
                    GameObject.Find("Day1TXT").TextMesh().color = colorOfDailyNijeText;
                    GameObject.Find("Day4TXT").TextMesh().color = colorOfDailyNijeText;
                    GameObject.Find("Day5TXT").TextMesh().color = colorOfDailyNijeText;
                    GameObject.Find("FudgeYeah!3").SpriteRenderer().enabled = false;
                }
            }
            else
            {
                // Level 1: day 2 is today and sprite 2 is disabled.
                GameObject.Find("Day2TXT").TextMesh().text = LanguageManager.todayText;
                GameObject.Find("FrameAlt2").SpriteRenderer().color = colorOfDaily;
                GameObject.Find("FrameAlt1").SpriteRenderer().color = Color.white;
                GameObject.Find("FrameAlt3").SpriteRenderer().color = Color.white;
                GameObject.Find("FrameAlt4").SpriteRenderer().color = Color.white;
                GameObject.Find("FrameAlt5").SpriteRenderer().color = Color.white;

                GameObject.Find("Day2TXT").TextMesh().color = colorOfDailyText;
                GameObject.Find("Day1TXT").TextMesh().color = colorOfDailyNijeText;
                GameObject.Find("Day3TXT").TextMesh().color = colorOfDailyNijeText;
                GameObject.Find("Day4TXT").TextMesh().color = colorOfDailyNijeText;
                GameObject.Find("Day5TXT").TextMesh().color = colorOfDailyNijeText;
                GameObject.Find("FudgeYeah!2").SpriteRenderer().enabled = false;
            }
        }
        else
        {
            // Any level below 1: day 1 is today and sprite 1 is disabled.
            GameObject.Find("Day1TXT").TextMesh().text = LanguageManager.todayText;
            GameObject.Find("FrameAlt1").SpriteRenderer().color = colorOfDaily;
            GameObject.Find("FrameAlt2").SpriteRenderer().color = Color.white;
            GameObject.Find("FrameAlt3").SpriteRenderer().color = Color.white;
            GameObject.Find("FrameAlt4").SpriteRenderer().color = Color.white;
            GameObject.Find("FrameAlt5").SpriteRenderer().color = Color.white;

            GameObject.Find("Day1TXT").TextMesh().color = colorOfDailyText;
            GameObject.Find("Day2TXT").TextMesh().color = colorOfDailyNijeText;
            GameObject.Find("Day3TXT").TextMesh().color = colorOfDailyNijeText;
            GameObject.Find("Day4TXT").TextMesh().color = colorOfDailyNijeText;
            GameObject.Find("Day5TXT").TextMesh().color = colorOfDailyNijeText;
            GameObject.Find("FudgeYeah!1").SpriteRenderer().enabled = false;
        }

    }

    /// <summary>
    /// Starts PopulateMissionsMenuEnum by name, so StopCoroutine with the same string can halt it.
    /// </summary>
    public void PopulateMissionsMenu()
    {
        StartCoroutine("PopulateMissionsMenuEnum");

    }
}
