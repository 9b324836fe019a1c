/*
 * Builds an endless run of floor pieces ahead of the player. Each spawn picks a FloorScript
 * template by mode (head start, starter pieces, one-time lessons, warp run, tunnel, rail or open
 * ground) and by a difficulty tier drawn from the static level. It keeps the running height inside
 * MinAndMaxHeight, places the piece so its start meets lastEnd, and makes the piece's end the new
 * lastEnd. Spawns run as coroutines through ResetedFloor, which counts pieces ahead and can chain
 * itself, or ResetedFloorNow, which always spawns one piece; the flags startTunnel, inTunnel,
 * startRail, warping and warpStart carry the mode from one spawn to the next. Warp and revive both
 * find the floor under a downward raycast, reset the pieces beyond it, place a special piece and
 * move the player there after a short Invoke delay, while each placed piece is decorated with
 * letters, boxes, crates or rings from DailyManagerScript and RewardsScript state.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SpawnerScript : MonoBehaviour {

    /// <summary>
    /// Difficulty counter held in static storage, so it outlives a scene load; Start sets it back
    /// to 1, and each spawn coroutine raises it by one on every subLevelLimit-th spawn, so the
    /// fifth spawn moves it from 1 to 2.
    /// </summary>
    public static int level = 1;

    /// <summary>
    /// Lower bound (x) and upper bound (y) for currentHeight after a candidate's heightChange is
    /// added; the picking loops redraw any candidate whose result falls outside this band.
    /// </summary>
    public Vector2 MinAndMaxHeight;
    /// <summary>
    /// Chain anchor: each new piece is positioned so its start marker meets this transform, and
    /// then this field is replaced by the new piece's end. Warp and revive move it back to the end
    /// of the floor found under their raycast.
    /// </summary>
    public Transform lastEnd;
    /// <summary>
    /// Number of extra starter spawns: the counter test uses &lt;=, so a value of 3 yields four
    /// pieces from prvihNekolikoTerena (counter 0 through 3) before ordinary picking starts.
    /// </summary>
    public int prvihNekolikoBroj;

    public FloorScript[] prvihNekolikoTerena;

    /// <summary>
    /// Easy tier of open-ground templates; index 0 is also the fallback in every picking branch
    /// once the drawn tier and all harder tiers are marked skipped.
    /// </summary>
    public FloorScript[] tereni;

    /// <summary>
    /// Set when a spawned piece has type TunnelStart or when WarpFloor or ReviveFloor starts on a
    /// tunnel floor, cleared by a TunnelEnd piece; while set, picking uses the tunnel arrays, and a
    /// warp run ends with warpZoneEndTutorial.
    /// </summary>
    bool startTunnel;
    /// <summary>
    /// Tunnel picks since the tunnel began or since the last end-branch pick; while it is 0, the
    /// continue branch is taken whatever the random draw gives.
    /// </summary>
    int inTunnel = 0;
    /// <summary>
    /// Set by a spawned RailStart piece, cleared by a RaildEnd piece and by WarpFloor and
    /// ReviveFloor; while set, and with no warp or tunnel active, picking uses the rail arrays.
    /// </summary>
    bool startRail;

    /// <summary>
    /// Medium and hard open-ground tiers; the tier comes from a difficulty value drawn from level,
    /// where 7 or less is easy, 8 to 17 is medium and anything higher is hard.
    /// </summary>
    public FloorScript[] tereniMedium;
    public FloorScript[] tereniHard;

    /// <summary>
    /// Tunnel pieces picked by the continue branch, split into the same three tiers by the same
    /// difficulty draw.
    /// </summary>
    public FloorScript[] continueTunnel;
    public FloorScript[] continueTunnelMedium;
    public FloorScript[] continueTunnelHard;

    /// <summary>
    /// Tunnel pieces picked by the close branch, in three tiers; startTunnel is cleared only when a
    /// spawned piece actually has type TunnelEnd.
    /// </summary>
    public FloorScript[] endTunnel;
    public FloorScript[] endTunnelMedium;
    public FloorScript[] endTunnelHard;

    /// <summary>
    /// Rail pieces picked when the draw Random.Range(0, 100) &gt; 40 succeeds, which happens for 59
    /// of the 100 values, in three tiers.
    /// </summary>
    public FloorScript[] continueRail;
    public FloorScript[] continueRailMedium;
    public FloorScript[] continueRailHard;

    /// <summary>
    /// Rail pieces picked for the other 41 values of that draw, in three tiers; startRail is
    /// cleared only when a spawned piece has type RaildEnd.
    /// </summary>
    public FloorScript[] endRail;
    public FloorScript[] endRailMedium;
    public FloorScript[] endRailHard;

    /// <summary>
    /// Middle pieces of a warp run, drawn at random; warpZoneStart opens the run, and warpZoneEnd
    /// or warpZoneEndTutorial closes it depending on startTunnel.
    /// </summary>
    public FloorScript[] warpZone;
    public FloorScript warpZoneEnd;
    public FloorScript warpZoneEndTutorial;
    public FloorScript warpZoneStart;

    /// <summary>
    /// Open-ground alternatives picked with a chance of 3 × RewardsScript.trambolineLevel percent
    /// on each pick; a null or empty array turns them off.
    /// </summary>
    public FloorScript[] jumpLevels;

	/// <summary>
	/// Running sum of heightChange over every piece the coroutines spawn, pre-loop picks included;
	/// it is written to each template's currentHeight and checked against MinAndMaxHeight inside
	/// the picking loops.
	/// </summary>
	private float currentHeight = 0;

    /// <summary>
    /// Pairs a position object with a type string; the obstacle code tests the string for "jump"
    /// and "break" and treats any other value as a slide obstacle.
    /// </summary>
    struct ObsPosition
    {
        public GameObject obsticlePosition;
        public string tip;
    }

    public GameObject[] breakObsticle;
    public GameObject[] slideObsticle;
    public GameObject[] jumpObsticle;

    /// <summary>
    /// Spawns per level step. With 5, level rises on every fifth spawn that gets past the inFront
    /// check, whether that spawn uses a starter, lesson or looped pick.
    /// </summary>
    int subLevelLimit = 5;
    private int subLevelCounter = 0;

    /// <summary>
    /// Revive pieces chosen by ReviveFloor from the player's current floor type (rail types, tunnel
    /// types, or anything else); each is looked up in the pool by prefab name before a new copy is
    /// made.
    /// </summary>
    public GameObject forReviveRail;
    public GameObject forReviveFloor;
    public GameObject forReviveTunelFloor;

    /// <summary>
    /// Pieces laid in array order by TutorailStart, each chained to the end of the previous one.
    /// </summary>
    public FloorScript[] tutorialFloor;

    /// <summary>
    /// Spawned during the head start, and substituted for any RailStart pick while
    /// RewardsScript.railUnlocked is 0 or less.
    /// </summary>
    public FloorScript emptyFloor;
    /// <summary>
    /// One-time lesson pieces. learnWarp is picked on each qualifying spawn while a warp level is
    /// owned and the "Warped" key is absent; WarpZoneActive writes that key. learnPreasurePad saves
    /// its "PreasurePad" key at the moment it is picked, so it is chosen once.
    /// </summary>
    public FloorScript learnWarp;
    public FloorScript learnPreasurePad;

    /// <summary>
    /// Prefabs placed by the decoration methods: warp rings at a piece's warpPosition, crates at
    /// its cratePosition, mystery boxes at a dailyBonusPosition.
    /// </summary>
    public GameObject warpRings;
    public GameObject bonusCrate;
    public GameObject dailyMisteryBox;

    /// <summary>
    /// Middle pieces placed in the current warp run; it is reset to 0 when a run starts, when it
    /// ends and in WarpFloor.
    /// </summary>
    int warpNumber = 0;
    /// <summary>
    /// Starter pieces spawned so far; it is compared with prvihNekolikoBroj and is only ever
    /// incremented here.
    /// </summary>
    private int prvihNekolikoCounter;

    /// <summary>
    /// Pieces spawned by the coroutines and by ReviveFloor, used by ResetedFloorCoroutine to count
    /// pieces ahead of the player; an entry leaves the list only when its FloorScript is passed in
    /// as caller, and null entries are skipped by the count.
    /// </summary>
    List<FloorScript> floorOnScene;

    /// <summary>
    /// Pool found in Start; every use checks it for null and falls back to Instantiate.
    /// </summary>
    FloorManager floorManager;

    #region WarpZone
    /// <summary>
    /// Renderers switched to the warp materials by WarpZoneActive and back to the defaults by
    /// EnableGround; a renderer with more than one shared material gets the whole array, otherwise
    /// it gets the single material.
    /// </summary>
    public Renderer[] changeMaterials;

    public Material warpMaterial;
    public Material[] warpMaterials;

    public Material defaultMaterial;
    public Material[] defaultMaterials;

    /// <summary>
    /// Warp background: WarpZoneActive shows it, WarpZoneDeactive sets its Animator "Trigger", and
    /// TurnOffWarp hides it 0.4 s later; its first child's particle system is started and stopped
    /// alongside it.
    /// </summary>
    public GameObject WarpBGD;
    public ParticleSystem warpStartParticle;

    /// <summary>
    /// warping means spawns are building a warp run; warpStart means the run's start piece has been
    /// picked, so further picks are middle or end pieces.
    /// </summary>
    bool warpStart;
    bool warping;

    /// <summary>
    /// Targets stored for the delayed MalaPauzaWarp and MalaPauzaRevive calls: one unit to the
    /// right of the placed piece's start marker.
    /// </summary>
    private Vector3 toPassWarp;
    private Vector3 toPass;
    #endregion

    public bool StartTunel
    {
        get
        {
            return startTunnel;
        }
    }

    #region Setup
    /// <summary>
    /// The list is created in Awake, which Unity runs before any Start, so spawn calls made from
    /// other objects' Start find it ready.
    /// </summary>
    void Awake()
    {
        floorOnScene = new List<FloorScript>();
    }

    // Use this for initialization
    void Start () {

        // GameObject.Find returns null when no object is named "FloorPool", and GetComponent then
        // throws, so the scene needs that object.
        floorManager = GameObject.Find("FloorPool").GetComponent<FloorManager>();
        // Resets the static difficulty for a new run.
        level = 1;
    }
    #endregion

    #region SpawnerSetter

    /// <summary>
    /// Moves the chain anchor to newEnd and starts one counted spawn from there.
    /// </summary>
    private void NewEnd(Transform newEnd)
    {
        lastEnd = newEnd;

        ResetedFloor();
    }

    /// <summary>
    /// Lays every tutorial piece at once, each placed from lastEnd like a coroutine spawn but
    /// keeping lastEnd's z, and then requests two counted spawns. These pieces are not added to
    /// floorOnScene and do not change currentHeight, so the count of pieces ahead ignores them.
    /// </summary>
    public void TutorailStart()
    {
        foreach (FloorScript toSpawn in tutorialFloor)
        {
            toSpawn.currentHeight = currentHeight;

            GameObject g = Instantiate(toSpawn.gameObject) as GameObject;

            // Reduces to 1.32 − 0.32 × lvlSpeed: lvlSpeed 1 gives 1 and lvlSpeed 2 gives 0.68, so
            // a start offset of 3.4 becomes 5 units of spacing.
            float MatematikaSpeed = PlatformerCharacter2D.activeObject.lvlSpeed - (1.32f * (PlatformerCharacter2D.activeObject.lvlSpeed - 1));

            // Subtracting the start marker's local offset puts that marker onto lastEnd, with x
            // scaled by MatematikaSpeed; the offset's z is 0, so the piece keeps lastEnd's z.
            g.transform.position = lastEnd.transform.position - new Vector3(g.FloorScript().start.localPosition.x / MatematikaSpeed, g.FloorScript().start.localPosition.y, 0);

            lastEnd = g.FloorScript().end;
        }

        // Each call starts its own coroutine; both resume on the next frame, and each counts the
        // pieces ahead and may chain further spawns.
        ResetedFloor();
        ResetedFloor();
        
    }

    /// <summary>
    /// Parameterless entry; Invoke("ResetedFloor") uses this name to schedule a chained spawn.
    /// </summary>
    public void ResetedFloor()
    {
        ResetedFloor(null);
    }

    /// <summary>
    /// Starts one counted spawn; a non-null caller is removed from floorOnScene before the count.
    /// </summary>
    public void ResetedFloor(FloorScript caller = null)
    {
        StartCoroutine(ResetedFloorCoroutine(caller));
    }

    /// <summary>
    /// Spawns at most one piece per run. After a one-frame wait it counts the pieces ahead and
    /// returns early when more than 5 are ahead, without advancing the level step. Otherwise it
    /// advances the step, picks a template, commits the height and mode flags, places and decorates
    /// the piece, records it, and schedules another run 0.15 s later while fewer than 3 are ahead
    /// counting the new one.
    /// </summary>
    IEnumerator ResetedFloorCoroutine(FloorScript caller)
    {
        // Defers all work by one frame.
        yield return null;
        if (caller != null)
        {
            floorOnScene.Remove(caller);
        }
        // Counts pieces whose start lies right of the start of the player's current floor. With no
        // current floor, every non-null entry sets the count to 3, so a non-empty list gives 3 and
        // an empty list gives 0.
        int inFront = 0;
        for (int i = 0; i < floorOnScene.Count; i++)
        {
            if (floorOnScene[i] != null)
            {
                if (PlatformerCharacter2D.activeObject.currentFloor == null)
                    inFront = 3;
                else if (PlatformerCharacter2D.activeObject.currentFloor.start.transform.position.x < floorOnScene[i].start.transform.position.x)
                {
                    inFront++;
                }
            }
        }

        // Example: with 6 pieces ahead nothing spawns; with 5 ahead one piece spawns, and since 5
        // + 1 is not below 3, no follow-up is scheduled.
        if (inFront > 5)
        {
            yield break;
        }

        // ceva counts every tier pick in this spawn's loop, across all tiers. When a tier is
        // picked and ceva exceeds that tier's array length, the tier is skipped from then on; when
        // ceva exceeds the three lengths combined, the loop stops with the last pick.
        int ceva = 0;
        subLevelCounter++;
        if (subLevelLimit <= subLevelCounter)
        {
            subLevelCounter = 0;
            level++;
        }

        // Stays null only if no branch assigns it; the loop treats null as a reason to pick again.
        FloorScript toSpawn = null;

        // Once a tier is skipped, a draw that lands in it goes to the next harder tier that is not
        // skipped, and to tereni[0] when none is left.
        bool skipMedium = false;
        bool skipHard = false;
        bool skipEasy = false;

        // Priority order is head start, starter pieces, the warp lesson, the pressure-pad lesson,
        // and then the picking loop. Picks made before the loop bypass the height band and the
        // tier draw, and in this variant the starter phase takes precedence even during a warp.
        if (PlatformerCharacter2D.inHeadStart)
        {
            toSpawn = emptyFloor;
        }
        else if (prvihNekolikoCounter <= prvihNekolikoBroj)
        {
            prvihNekolikoCounter++;
            toSpawn = prvihNekolikoTerena[Random.Range(0, prvihNekolikoTerena.Length)];
        }
        else
        if (RewardsScript.warpLevel > 0 && !PlayerPrefs.HasKey("Warped"))
        {
            toSpawn = learnWarp;
        }
        else if (RewardsScript.trambolineLevel > 0 && !PlayerPrefs.HasKey("PreasurePad"))
        {
            // Saving the key as the lesson is chosen keeps the next spawn from reaching this
            // branch.
            PlayerPrefs.SetInt("PreasurePad",1);
            PlayerPrefs.Save();

            toSpawn = learnPreasurePad;
        }
        else
        { 
            // Redraws until the candidate is non-null, is not a RailStart while rails are locked,
            // and keeps currentHeight + heightChange inside MinAndMaxHeight, or until a ceva break
            // ends the loop. Example: currentHeight 2, band 0 to 3 and heightChange 2 give 4, so
            // it draws again.
            bool again = false;
            do
            {
                again = false;


                // The height band still applies inside a warp run: a rejected middle piece is
                // redrawn and each redraw still raises warpNumber. If the end piece is rejected,
                // warping is already false and the loop continues with ordinary picks.
                if (warping)
                {
                    if (!warpStart)
                    {
                        warpStart = true;
                        warpNumber = 0;
                        toSpawn = warpZoneStart;
                    }
                    else if ((Random.Range(0, 100) > 30 || warpNumber <= RewardsScript.warpLevel) && warpNumber < 5 + RewardsScript.warpLevel)
                    {
                        Debug.Log(warpNumber + "##" + again);
                        warpNumber++;
                        toSpawn = warpZone[Random.Range(0, warpZone.Length)];
                    }
                    else
                    {
                        Debug.Log(warpNumber+"##"+again);
                        warpNumber = 0;
                        // A warp that WarpFloor began on a tunnel floor sets startTunnel, so it
                        // ends with warpZoneEndTutorial.
                        if (startTunnel)
                        {
                            toSpawn = warpZoneEndTutorial;
                        }
                        else
                        {
                            toSpawn = warpZoneEnd;
                        }
                        warping = false;
                    }
                }
                else if (startTunnel)
                {
                    // A new tunnel always gets at least one continue pick; after that, 59 of 100
                    // draws continue and the rest take the end branch, which resets inTunnel.
                    if (Random.Range(0, 100) > 40 || inTunnel == 0)
                    {
                        inTunnel++;

                        // The draw is Random.Range(lowerLimit, level) with the upper bound
                        // excluded. Level 1 gives 0; level 10 gives 7 to 9 (easy for 7, medium for
                        // 8 and 9); level 20 gives 10 to 19 (medium up to 17, hard for 18 and 19).
                        int endVal = level;
                        int lowerLimit = 0;

                        if (level > 7 && level <= 17)
                        {
                            lowerLimit = level - 3;
                        }
                        else if (level > 17)
                        {
                            lowerLimit = level - 10;
                        }

                        int difToSpawn = Random.Range(lowerLimit, endVal);

                        // Example with continueTunnel of length 2: the third pick in this loop,
                        // counted across all tiers, sets skipEasy, and later easy draws go to the
                        // medium array.
                        if (difToSpawn <= 7 && !skipEasy)
                        {
                            toSpawn = continueTunnel[Random.Range(0, continueTunnel.Length)];
                            ceva++;

                            if (ceva > continueTunnel.Length)
                            {
                                skipEasy = true;
                            }
                        }
                        else if (difToSpawn <= 17 && !skipMedium)
                        {
                            toSpawn = continueTunnelMedium[Random.Range(0, continueTunnelMedium.Length)];
                            ceva++;

                            if (ceva > continueTunnelMedium.Length)
                            {
                                skipMedium = true;
                            }

                        }
                        else if (!skipHard)
                        {
                            toSpawn = continueTunnelHard[Random.Range(0, continueTunnelHard.Length)];
                            ceva++;
                            if (ceva > continueTunnelHard.Length)
                            {
                                skipHard = true;
                            }
                        }
                        else
                        {
                            // Reached when the draw's tier and every harder tier are skipped; this
                            // path does not raise ceva.
                            toSpawn = tereni[0];
                        }

                        // Once past the combined length, the loop exits with the current pick even
                        // if that pick breaks the height band; a locked RailStart is still
                        // replaced after the loop.
                        if (ceva > continueTunnelHard.Length + continueTunnel.Length + continueTunnelMedium.Length)
                        {
                            break;
                        }
                    }
                    else
                    {
                        // Choosing the end branch resets inTunnel, but startTunnel stays set until
                        // a TunnelEnd piece is actually spawned.
                        inTunnel = 0;

                        int endVal = level;
                        int lowerLimit = 0;

                        if (level > 7 && level <= 17)
                        {
                            lowerLimit = level - 3;
                        }
                        else if (level > 17)
                        {
                            lowerLimit = level - 10;
                        }

                        int difToSpawn = Random.Range(lowerLimit, endVal);

                        if (difToSpawn <= 7 && !skipEasy)
                        {
                            toSpawn = endTunnel[Random.Range(0, endTunnel.Length)];
                            ceva++;

                            if (ceva > endTunnel.Length)
                            {
                                skipEasy = true;
                            }
                        }
                        else if (difToSpawn <= 17 && !skipMedium)
                        {
                            toSpawn = endTunnelMedium[Random.Range(0, endTunnelMedium.Length)];
                            ceva++;
                            if (ceva > endTunnelMedium.Length)
                            {
                                skipMedium = true;
                            }

                        }
                        else if (!skipHard)
                        {
                            toSpawn = endTunnelHard[Random.Range(0, endTunnelHard.Length)];
                            ceva++;
                            if (ceva > endTunnelHard.Length)
                            {
                                skipHard = true;
                            }
                        }
                        else
                        {
                            toSpawn = tereni[0];
                        }

                        if (ceva > endTunnelHard.Length + endTunnel.Length + endTunnelMedium.Length)
                        {
                            break;
                        }
                    }
                }
                else if(startRail)
                {
                    // Unlike tunnels, rails have no forced first continue, so the first pick after
                    // a rail start can already be an end piece.
                    if (Random.Range(0, 100) > 40)
                    {
                        int endVal = level;
                        int lowerLimit = 0;

                        if (level > 7 && level <= 17)
                        {
                            lowerLimit = level - 3;
                        }
                        else if (level > 17)
                        {
                            lowerLimit = level - 10;
                        }

                        int difToSpawn = Random.Range(lowerLimit, endVal);

                        if (difToSpawn <= 7 && !skipEasy)
                        {
                            toSpawn = continueRail[Random.Range(0, continueRail.Length)];
                            ceva++;

                            if (ceva > continueRail.Length)
                            {
                                skipEasy = true;
                            }
                        }
                        else if (difToSpawn <= 17 && !skipMedium)
                        {
                            toSpawn = continueRailMedium[Random.Range(0, continueRailMedium.Length)];
                            ceva++;
                            if (ceva > continueRailMedium.Length)
                            {
                                skipMedium = true;
                            }

                        }
                        else if (!skipHard)
                        {
                            toSpawn = continueRailHard[Random.Range(0, continueRailHard.Length)];
                            ceva++;
                            if (ceva > continueRailHard.Length)
                            {
                                skipHard = true;
                            }
                        }
                        else
                        {
                            toSpawn = tereni[0];
                        }

                        if (ceva > continueRailHard.Length + continueRailMedium.Length + continueRail.Length)
                        {
                            break;
                        }
                    }
                    else
                    {
                        // Same tier draw and ceva limits as the continue branch, applied to the
                        // rail end arrays.
                        int endVal = level;
                        int lowerLimit = 0;

                        if (level > 7 && level <= 17)
                        {
                            lowerLimit = level - 3;
                        }
                        else if (level > 17)
                        {
                            lowerLimit = level - 10;
                        }

                        int difToSpawn = Random.Range(lowerLimit, endVal);

                        if (difToSpawn <= 7 && !skipEasy)
                        {
                            toSpawn = endRail[Random.Range(0, endRail.Length)];
                            ceva++;

                            if (ceva > endRail.Length)
                            {
                                skipEasy = true;
                            }
                        }
                        else if (difToSpawn <= 17 && !skipMedium)
                        {
                            toSpawn = endRailMedium[Random.Range(0, endRailMedium.Length)];
                            ceva++;
                            if (ceva > endRailMedium.Length)
                            {
                                skipMedium = true;
                            }

                        }
                        else if (!skipHard)
                        {
                            toSpawn = endRailHard[Random.Range(0, endRailHard.Length)];
                            ceva++;
                            if (ceva > endRailHard.Length)
                            {
                                skipHard = true;
                            }
                        }
                        else
                        {
                            toSpawn = tereni[0];
                        }

                        if (ceva > endRailHard.Length + endRailMedium.Length + endRail.Length)
                        {
                            break;
                        }
                    }
                }
                else
                {
                    // With trambolineLevel 2, Random.Range(0, 100) < 6 gives a 6 in 100 chance of
                    // a jumpLevels piece; that pick bypasses the tier draw but not the height
                    // band.
                    int endVal = level;
                    int lowerLimit = 0;

                    bool skip = false;
                    if (RewardsScript.trambolineLevel > 0)
                    {
                        if (Random.Range(0, 100) < 3 * RewardsScript.trambolineLevel && jumpLevels != null && jumpLevels.Length > 0)
                        {
                            toSpawn = jumpLevels[Random.Range(0, jumpLevels.Length)];
                            skip = true;
                        }
                    }
                    else
                    {
                        // Without trampolines the previous candidate is cleared; the tier draw
                        // below assigns a new one on every path.
                        skip = false;
                        toSpawn = null;
                    }

                    if (!skip)
                    {
                        if (level > 7 && level <= 17)
                        {
                            lowerLimit = level - 3;
                        }
                        else if (level > 17)
                        {
                            lowerLimit = level - 10;
                        }

                        int difToSpawn = Random.Range(lowerLimit, endVal);

                        if (difToSpawn <= 7 && !skipEasy)
                        {
                            toSpawn = tereni[Random.Range(0, tereni.Length)];
                            ceva++;

                            if (ceva > tereni.Length)
                            {
                                skipEasy = true;
                            }
                        }
                        else if (difToSpawn <= 17 && !skipMedium)
                        {
                            toSpawn = tereniMedium[Random.Range(0, tereniMedium.Length)];
                            ceva++;
                            if (ceva > tereniMedium.Length)
                            {
                                skipMedium = true;
                            }

                        }
                        else if (!skipHard)
                        {
                            toSpawn = tereniHard[Random.Range(0, tereniHard.Length)];
                            ceva++;
                            if (ceva > tereniHard.Length)
                            {
                                skipHard = true;
                            }
                        }
                        else
                        {
                            toSpawn = tereni[0];
                        }

                        if (ceva > tereniHard.Length + tereni.Length + tereniMedium.Length)
                        {
                            break;
                        }
                    }
                }

                
                // A null candidate or a locked RailStart forces another pass; the Debug.Log calls
                // only trace the rejection.
                if (toSpawn == null)
                {
                    again = true;
                }
                else if (toSpawn.typeOfSet == FloorScript.TypeOfSet.RailStart && RewardsScript.railUnlocked <= 0)
                {
                    Debug.Log("doso");
                    again = true;
                    Debug.Log("proso");
                }
            } while (again || currentHeight + ((toSpawn != null) ? toSpawn.heightChange : 0) < MinAndMaxHeight.x || MinAndMaxHeight.y < currentHeight + ((toSpawn != null) ? toSpawn.heightChange : 0));

        }

        // A loop that ended on a break, or a pick made before the loop, can still hold a locked
        // RailStart, and emptyFloor replaces it.
        if (toSpawn.typeOfSet == FloorScript.TypeOfSet.RailStart && RewardsScript.railUnlocked <= 0)
        {
            toSpawn = emptyFloor;
        }

        // Height is committed only after the final choice, so the next spawn's band check starts
        // from this piece's result.
        currentHeight += toSpawn.heightChange;


        // Mode flags follow the spawned piece's type, so the next pick continues or leaves the
        // tunnel or rail; TunnelEnd also resets inTunnel.
        if (toSpawn.typeOfSet == FloorScript.TypeOfSet.TunnelStart)
        {
            startTunnel = true;
        }
        if (toSpawn.typeOfSet == FloorScript.TypeOfSet.TunnelEnd)
        {
            inTunnel = 0;
            startTunnel = false;
        }
        if (toSpawn.typeOfSet == FloorScript.TypeOfSet.RailStart)
        {
            startRail = true;
        }
        if (toSpawn.typeOfSet == FloorScript.TypeOfSet.RaildEnd)
        {
            startRail = false;
        }

        // Written onto the chosen template before a copy is made or a pooled object is fetched.
        toSpawn.currentHeight = currentHeight;
        GameObject g;
        // Pooled templates are reused by name from the FloorManager when it has one, detached from
        // their parent and activated; otherwise, or when the pool has none, a new copy is made.
        // Non-pooled templates are cloned and then activated explicitly.
        if (toSpawn.usePooling)
        {
            if (floorManager != null)
            {
                g = floorManager.FindFloor(toSpawn.name);
                if (g != null)
                {
                    g.transform.parent = null;
                    g.SetActive(true);
                }
                else
                {
                    g = Instantiate(toSpawn.gameObject) as GameObject;
                }
            }
            else
            {
                g = Instantiate(toSpawn.gameObject) as GameObject;
            }
        }
        else
        {
            g = Instantiate(toSpawn.gameObject) as GameObject;
            g.SetActive(true);
        }

        // Same spacing divisor as in TutorailStart, 1.32 − 0.32 × lvlSpeed.
        float MatematikaSpeed = PlatformerCharacter2D.activeObject.lvlSpeed - (1.32f * (PlatformerCharacter2D.activeObject.lvlSpeed - 1));

        // The start marker meets lastEnd in x (scaled) and in y, while z is the same fixed value
        // for every coroutine-spawned piece instead of lastEnd's z.
        g.transform.position = new Vector3(lastEnd.transform.position.x - g.FloorScript().start.localPosition.x / MatematikaSpeed, lastEnd.transform.position.y - g.FloorScript().start.localPosition.y, -6.281683f);

        // The new end becomes the anchor, so the next spawn from any path chains from here.
        lastEnd = g.FloorScript().end;

        // Bonus items are created at the placed piece's child positions, so the piece must be
        // positioned before it is decorated.
        PopulateWithObsticles(g);
        // Only pooled objects are reactivated, and only after decoration.
        if (toSpawn.usePooling)
        {
            g.GetComponent<FloorScript>().Reactivate();
        }

        // The piece joins floorOnScene and raises inFront; below 3, another run is scheduled, so a
        // sparse scene fills toward 3 pieces ahead at one piece every 0.15 s.
        floorOnScene.Add(g.FloorScript());
        inFront++;
        if (inFront < 3)
            Invoke("ResetedFloor", 0.15f);
    }

    /// <summary>
    /// Entry points for the spawn that skips the inFront check; DisableGround and ReviveFloor use
    /// them.
    /// </summary>
    public void ResetedFloorNow()
    {
        ResetedFloorNow(null);
    }

    public void ResetedFloorNow(FloorScript caller = null)
    {
        StartCoroutine(ResetedFloorCoroutineNow(caller));
    }

    /// <summary>
    /// Same picking, placement and decoration as ResetedFloorCoroutine, except that it always
    /// spawns exactly one piece, never schedules a follow-up, and lets an active warp override the
    /// starter and lesson picks.
    /// </summary>
    IEnumerator ResetedFloorCoroutineNow(FloorScript caller)
    {
        yield return null;
        if (caller != null)
        {
            floorOnScene.Remove(caller);
        }


        int ceva = 0;
        subLevelCounter++;
        if (subLevelLimit <= subLevelCounter)
        {
            subLevelCounter = 0;
            level++;
        }

        FloorScript toSpawn = null;

        bool skipMedium = false;
        bool skipHard = false;
        bool skipEasy = false;

        if (PlatformerCharacter2D.inHeadStart)
        {
            toSpawn = emptyFloor;
        }
        else if (prvihNekolikoCounter <= prvihNekolikoBroj && !warping)
        {
            prvihNekolikoCounter++;
            toSpawn = prvihNekolikoTerena[Random.Range(0, prvihNekolikoTerena.Length)];
        }
        else
        if (RewardsScript.warpLevel > 0 && !PlayerPrefs.HasKey("Warped") && !warping)
        {
            toSpawn = learnWarp;
        }
        else if (RewardsScript.trambolineLevel > 0 && !PlayerPrefs.HasKey("PreasurePad") && !warping)
        {
            PlayerPrefs.SetInt("PreasurePad", 1);
            PlayerPrefs.Save();

            toSpawn = learnPreasurePad;
        }
        else
        {
            bool again = false;
            do
            {
                again = false;

                // Same warp sequence as the counted variant: the start piece, then middle pieces
                // within the warpLevel limits, then an end piece chosen by startTunnel.
                if (warping)
                {
                    if (!warpStart)
                    {
                        Debug.Log(warpNumber + "##" + again);
                        warpStart = true;
                        warpNumber = 0;
                        toSpawn = warpZoneStart;
                    }
                    else if ((Random.Range(0, 100) > 30 || warpNumber <= RewardsScript.warpLevel) && warpNumber < 5 + RewardsScript.warpLevel)
                    {
                        warpNumber++;
                        toSpawn = warpZone[Random.Range(0, warpZone.Length)];
                    }
                    else
                    {
                        Debug.Log(warpNumber + "##" + again);
                        warpNumber = 0;
                        if (startTunnel)
                        {
                            toSpawn = warpZoneEndTutorial;
                        }
                        else
                        {
                            toSpawn = warpZoneEnd;
                        }
                        warping = false;
                    }
                }
                else if (startTunnel)
                {
                    // Tunnel, rail and open-ground picks from here on match the counted variant,
                    // including the forced first tunnel continue, the tier draw and the ceva
                    // limits.
                    if (Random.Range(0, 100) > 40 || inTunnel == 0)
                    {
                        inTunnel++;

                        int endVal = level;
                        int lowerLimit = 0;

                        if (level > 7 && level <= 17)
                        {
                            lowerLimit = level - 3;
                        }
                        else if (level > 17)
                        {
                            lowerLimit = level - 10;
                        }

                        int difToSpawn = Random.Range(lowerLimit, endVal);

                        if (difToSpawn <= 7 && !skipEasy)
                        {
                            toSpawn = continueTunnel[Random.Range(0, continueTunnel.Length)];
                            ceva++;

                            if (ceva > continueTunnel.Length)
                            {
                                skipEasy = true;
                            }
                        }
                        else if (difToSpawn <= 17 && !skipMedium)
                        {
                            toSpawn = continueTunnelMedium[Random.Range(0, continueTunnelMedium.Length)];
                            ceva++;

                            if (ceva > continueTunnelMedium.Length)
                            {
                                skipMedium = true;
                            }

                        }
                        else if (!skipHard)
                        {
                            toSpawn = continueTunnelHard[Random.Range(0, continueTunnelHard.Length)];
                            ceva++;
                            if (ceva > continueTunnelHard.Length)
                            {
                                skipHard = true;
                            }
                        }
                        else
                        {
                            toSpawn = tereni[0];
                        }

                        if (ceva > continueTunnelHard.Length + continueTunnel.Length + continueTunnelMedium.Length)
                        {
                            break;
                        }
                    }
                    else
                    {
                        inTunnel = 0;

                        int endVal = level;
                        int lowerLimit = 0;

                        if (level > 7 && level <= 17)
                        {
                            lowerLimit = level - 3;
                        }
                        else if (level > 17)
                        {
                            lowerLimit = level - 10;
                        }

                        int difToSpawn = Random.Range(lowerLimit, endVal);

                        if (difToSpawn <= 7 && !skipEasy)
                        {
                            toSpawn = endTunnel[Random.Range(0, endTunnel.Length)];
                            ceva++;

                            if (ceva > endTunnel.Length)
                            {
                                skipEasy = true;
                            }
                        }
                        else if (difToSpawn <= 17 && !skipMedium)
                        {
                            toSpawn = endTunnelMedium[Random.Range(0, endTunnelMedium.Length)];
                            ceva++;
                            if (ceva > endTunnelMedium.Length)
                            {
                                skipMedium = true;
                            }

                        }
                        else if (!skipHard)
                        {
                            toSpawn = endTunnelHard[Random.Range(0, endTunnelHard.Length)];
                            ceva++;
                            if (ceva > endTunnelHard.Length)
                            {
                                skipHard = true;
                            }
                        }
                        else
                        {
                            toSpawn = tereni[0];
                        }

                        if (ceva > endTunnelHard.Length + endTunnel.Length + endTunnelMedium.Length)
                        {
                            break;
                        }
                    }
                }
                else if (startRail)
                {
                    if (Random.Range(0, 100) > 40)
                    {
                        int endVal = level;
                        int lowerLimit = 0;

                        if (level > 7 && level <= 17)
                        {
                            lowerLimit = level - 3;
                        }
                        else if (level > 17)
                        {
                            lowerLimit = level - 10;
                        }

                        int difToSpawn = Random.Range(lowerLimit, endVal);

                        if (difToSpawn <= 7 && !skipEasy)
                        {
                            toSpawn = continueRail[Random.Range(0, continueRail.Length)];
                            ceva++;

                            if (ceva > continueRail.Length)
                            {
                                skipEasy = true;
                            }
                        }
                        else if (difToSpawn <= 17 && !skipMedium)
                        {
                            toSpawn = continueRailMedium[Random.Range(0, continueRailMedium.Length)];
                            ceva++;
                            if (ceva > continueRailMedium.Length)
                            {
                                skipMedium = true;
                            }

                        }
                        else if (!skipHard)
                        {
                            toSpawn = continueRailHard[Random.Range(0, continueRailHard.Length)];
                            ceva++;
                            if (ceva > continueRailHard.Length)
                            {
                                skipHard = true;
                            }
                        }
                        else
                        {
                            toSpawn = tereni[0];
                        }

                        if (ceva > continueRailHard.Length + continueRailMedium.Length + continueRail.Length)
                        {
                            break;
                        }
                    }
                    else
                    {
                        int endVal = level;
                        int lowerLimit = 0;

                        if (level > 7 && level <= 17)
                        {
                            lowerLimit = level - 3;
                        }
                        else if (level > 17)
                        {
                            lowerLimit = level - 10;
                        }

                        int difToSpawn = Random.Range(lowerLimit, endVal);

                        if (difToSpawn <= 7 && !skipEasy)
                        {
                            toSpawn = endRail[Random.Range(0, endRail.Length)];
                            ceva++;

                            if (ceva > endRail.Length)
                            {
                                skipEasy = true;
                            }
                        }
                        else if (difToSpawn <= 17 && !skipMedium)
                        {
                            toSpawn = endRailMedium[Random.Range(0, endRailMedium.Length)];
                            ceva++;
                            if (ceva > endRailMedium.Length)
                            {
                                skipMedium = true;
                            }

                        }
                        else if (!skipHard)
                        {
                            toSpawn = endRailHard[Random.Range(0, endRailHard.Length)];
                            ceva++;
                            if (ceva > endRailHard.Length)
                            {
                                skipHard = true;
                            }
                        }
                        else
                        {
                            toSpawn = tereni[0];
                        }

                        if (ceva > endRailHard.Length + endRailMedium.Length + endRail.Length)
                        {
                            break;
                        }
                    }
                }
                else
                {
                    int endVal = level;
                    int lowerLimit = 0;

                    bool skip = false;
                    if (RewardsScript.trambolineLevel > 0)
                    {
                        if (Random.Range(0, 100) < 3 * RewardsScript.trambolineLevel && jumpLevels != null && jumpLevels.Length > 0)
                        {
                            toSpawn = jumpLevels[Random.Range(0, jumpLevels.Length)];
                            skip = true;
                        }
                    }
                    else
                    {
                        skip = false;
                        toSpawn = null;
                    }

                    if (!skip)
                    {
                        if (level > 7 && level <= 17)
                        {
                            lowerLimit = level - 3;
                        }
                        else if (level > 17)
                        {
                            lowerLimit = level - 10;
                        }

                        int difToSpawn = Random.Range(lowerLimit, endVal);

                        if (difToSpawn <= 7 && !skipEasy)
                        {
                            toSpawn = tereni[Random.Range(0, tereni.Length)];
                            ceva++;

                            if (ceva > tereni.Length)
                            {
                                skipEasy = true;
                            }
                        }
                        else if (difToSpawn <= 17 && !skipMedium)
                        {
                            toSpawn = tereniMedium[Random.Range(0, tereniMedium.Length)];
                            ceva++;
                            if (ceva > tereniMedium.Length)
                            {
                                skipMedium = true;
                            }

                        }
                        else if (!skipHard)
                        {
                            toSpawn = tereniHard[Random.Range(0, tereniHard.Length)];
                            ceva++;
                            if (ceva > tereniHard.Length)
                            {
                                skipHard = true;
                            }
                        }
                        else
                        {
                            toSpawn = tereni[0];
                        }

                        if (ceva > tereniHard.Length + tereni.Length + tereniMedium.Length)
                        {
                            break;
                        }
                    }
                }
                if (toSpawn == null)
                {
                    again = true;
                }
                else if (toSpawn.typeOfSet == FloorScript.TypeOfSet.RailStart && RewardsScript.railUnlocked <= 0)
                {
                    again = true;
                }
            } while (again || currentHeight + ((toSpawn != null) ? toSpawn.heightChange : 0) < MinAndMaxHeight.x || MinAndMaxHeight.y < currentHeight + ((toSpawn != null) ? toSpawn.heightChange : 0));

        }

        // Same RailStart substitution, height commit and flag updates as the counted variant.
        if (toSpawn.typeOfSet == FloorScript.TypeOfSet.RailStart && RewardsScript.railUnlocked <= 0)
        {
            toSpawn = emptyFloor;
        }

        currentHeight += toSpawn.heightChange;


        if (toSpawn.typeOfSet == FloorScript.TypeOfSet.TunnelStart)
        {
            startTunnel = true;
        }
        if (toSpawn.typeOfSet == FloorScript.TypeOfSet.TunnelEnd)
        {
            inTunnel = 0;
            startTunnel = false;
        }
        if (toSpawn.typeOfSet == FloorScript.TypeOfSet.RailStart)
        {
            startRail = true;
        }
        if (toSpawn.typeOfSet == FloorScript.TypeOfSet.RaildEnd)
        {
            startRail = false;
        }

        toSpawn.currentHeight = currentHeight;

        GameObject g;
        if (toSpawn.usePooling)
        {
            if (floorManager != null)
            {
                g = floorManager.FindFloor(toSpawn.name);
                if (g != null)
                {
                    g.transform.parent = null;
                    g.SetActive(true);
                }
                else
                {
                    g = Instantiate(toSpawn.gameObject) as GameObject;
                }
            }
            else
            {
                g = Instantiate(toSpawn.gameObject) as GameObject;
            }
        }
        else
        {
            g = Instantiate(toSpawn.gameObject) as GameObject;
            g.SetActive(true);
        }

        float MatematikaSpeed = PlatformerCharacter2D.activeObject.lvlSpeed - (1.32f * (PlatformerCharacter2D.activeObject.lvlSpeed - 1));

        g.transform.position = new Vector3(lastEnd.transform.position.x - g.FloorScript().start.localPosition.x / MatematikaSpeed, lastEnd.transform.position.y - g.FloorScript().start.localPosition.y, -6.281683f);

        lastEnd = g.FloorScript().end;

        PopulateWithObsticles(g);
        if (toSpawn.usePooling)
        {
            g.GetComponent<FloorScript>().Reactivate();
        }
        // No inFront bookkeeping here; callers that need more pieces call again, as ReviveFloor
        // does four times.
        floorOnScene.Add(g.FloorScript());
    }


    /// <summary>
    /// Runs 0.33 s after WarpZoneActive. It probes downward at the player's x and up to 49 units to
    /// the right, finds the floor piece that was hit, and makes that piece's end the anchor. Then
    /// it resets every piece whose start lies right of the player, except pieces with "Warp" in the
    /// name, and spawns one piece through ResetedFloorNow.
    /// </summary>
    void DisableGround()
    {
        RaycastHit2D hit;
        int br = 0;
        do
        {
            // Each probe starts at y 60 and runs 120 units downward, covering y 60 to −60, on
            // layers 11 and 12 (mask 6144).
            hit = Physics2D.Raycast(new Vector2(PlatformerCharacter2D.activeObject.transform.position.x + br, 60), -Vector2.up, 120, (1 << 11) + (1 << 12));
            br++;
        } while (hit.collider == null && br < 50);

        if (br >= 50)
        {
            Debug.Log(br + "###### " + new Vector2(transform.position.x + br, 30));
            Debug.Log(hit.transform.name + "@@@@@@ ");
            Debug.Break();
        }

        // The hit collider may belong to the piece's root or to a child up to two levels below it.
        FloorScript toReset = hit.transform.GetComponent<FloorScript>();
        if (toReset == null)
        {
            toReset = hit.transform.parent.GetComponent<FloorScript>();
        }

        if (toReset == null)
        {
            toReset = hit.transform.parent.parent.GetComponent<FloorScript>();
        }

        FloorScript[] floorToDelete = FindObjectsOfType(typeof(FloorScript)) as FloorScript[];

        // lastEnd is set before the resets, so the spawn that follows chains from the piece that
        // was found.
        lastEnd = toReset.end;

        for (int i = 0; i < floorToDelete.Length; i++)
        {
            if (floorToDelete[i].start.transform.position.x > PlatformerCharacter2D.activeObject.transform.position.x && !floorToDelete[i].name.Contains("Warp"))
            {
                floorToDelete[i].Reset("disableground");
            }
        }
        ResetedFloorNow();
    }

    /// <summary>
    /// Runs 0.2 s after WarpZoneDeactive: it puts layer 11 back into the camera's culling mask and
    /// restores the default materials on changeMaterials. The mask is changed by adding and
    /// subtracting the bit, so each removal in WarpZoneActive must be matched by exactly one
    /// restore here.
    /// </summary>
    void EnableGround()
    {
        GetComponent<Camera>().cullingMask += (1 << 11);
        for (int i = 0; i < changeMaterials.Length; i++)
        {
            if (changeMaterials[i].sharedMaterials.Length != 1)
            {
                changeMaterials[i].materials = defaultMaterials;
            }
            else
            {
                changeMaterials[i].material = defaultMaterial;
            }
        }
    }

    #endregion 

    #region WarpZone

    /// <summary>
    /// Starts a warp: it switches to warp music and effects according to the SoundManager settings,
    /// marks the run and saves the "Warped" key, which ends the warp-lesson pick. It then rebuilds
    /// the floor ahead through WarpFloor, hides layer 11, swaps the materials and starts the warp
    /// background. warpStart is cleared first, so the next coroutine pick opens with warpZoneStart.
    /// </summary>
    public void WarpZoneActive()
    {
        warpStart = false;
        if (SoundManager.musicOn)
        {
            SoundManager.activeObject.music.mute = true;
            SoundManager.activeObject.musicWarp.Play();
        }
        if (SoundManager.soundOn)
        {
            SoundManager.activeObject.warpEffects.Play();
        }

        warping = true;
        PlayerPrefs.SetInt("Warped", 1);
        PlayerPrefs.Save();

        WarpFloor();

        // Stays at 1.7 during the warp; WarpZoneDeactive sets it back to 1.
        PlatformerCharacter2D.activeObject.movementEffect = 1.7f;
        GetComponent<Camera>().cullingMask -= (1 << 11); // warp zone
        // Scheduled for 0.33 s, after WarpFloor's delayed player move at 0.3 s.
        Invoke("DisableGround", 0.33f);
        warpStartParticle.Play();

        WarpBGD.SetActive(true);


        for (int i = 0; i < changeMaterials.Length; i++)
        {
            if (changeMaterials[i].sharedMaterials.Length != 1)
            {
                changeMaterials[i].materials = warpMaterials;
            }
            else
            {
                changeMaterials[i].material = warpMaterial;
            }
        }

        WarpBGD.transform.GetChild(0).particleSystem.Play();
    }

    /// <summary>
    /// Ends the warp presentation and clears warping and warpStart, restores normal music, and sets
    /// the background's "Trigger"; the ground and materials return after 0.2 s and the background
    /// is hidden after 0.4 s.
    /// </summary>
    public void WarpZoneDeactive()
    {
        if (SoundManager.musicOn)
        {
            SoundManager.activeObject.music.mute = false;
            SoundManager.activeObject.musicWarp.Stop();
        }
        if (SoundManager.soundOn)
        {
            SoundManager.activeObject.warpEffects.Stop();
        }

        PlatformerCharacter2D.activeObject.movementEffect = 1;
        warpStart = false;
        Invoke("EnableGround", 0.2f);
        warpStartParticle.Play();
        warping = false;
        Invoke("TurnOffWarp", 0.4f);
        WarpBGD.GetComponent<Animator>().SetTrigger("Trigger");

        WarpBGD.transform.GetChild(0).particleSystem.Stop();

    }

    void TurnOffWarp()
    {
        WarpBGD.SetActive(false);
    }

    /// <summary>
    /// Clears the floor ahead and places warpZoneStart. It probes downward from this object's own x
    /// rather than the player's, climbs the hit's parents until a FloorScript is found, anchors
    /// lastEnd to that floor's end and resets every other piece whose root lies to its right.
    /// startTunnel is taken from the player's current floor, so the run later ends with the
    /// matching end piece. The player's colliders stay off until MalaPauzaWarp moves the player
    /// just past the new start 0.3 s later.
    /// </summary>
    public void WarpFloor()
    {
        warpNumber = 0;
        startRail = false;
        RaycastHit2D hit;
        int br = 0;
        do
        {
            // Same probe as DisableGround, but starting at this object's x.
            hit = Physics2D.Raycast(new Vector2(transform.position.x + br, 60), -Vector2.up, 120, (1 << 11) + (1 << 12));
            br++;
        } while (hit.collider == null && br < 50);

        if (br >= 50)
        {
            Debug.Log(br + "##### " + new Vector2(transform.position.x + br, 30));
            Debug.Break();
        }

        FloorScript toReset = hit.transform.GetComponent<FloorScript>();
        Transform trans = hit.transform;
        while (toReset == null)
        {
            if (trans.parent != null)
            {
                toReset = trans.parent.GetComponent<FloorScript>();
                trans = trans.parent;
            }
        }

        FloorScript[] floorToDelete = FindObjectsOfType(typeof(FloorScript)) as FloorScript[];

        lastEnd = toReset.end;

        for (int i = 0; i < floorToDelete.Length; i++)
        {
            // Compares root positions instead of start markers, unlike DisableGround, and spares
            // the anchor piece itself.
            if (floorToDelete[i].gameObject.transform.position.x > toReset.transform.position.x && toReset != floorToDelete[i])
            {
                floorToDelete[i].Reset("wrapflooor");
            }
        }

        GameObject g;
        // Both branches place warpZoneStart; they differ only in the tunnel flags they leave for
        // the coming picks.
        if (PlatformerCharacter2D.activeObject.currentFloor.typeOfSet == FloorScript.TypeOfSet.TunnelEnd || PlatformerCharacter2D.activeObject.currentFloor.typeOfSet == FloorScript.TypeOfSet.TunnelStart || PlatformerCharacter2D.activeObject.currentFloor.typeOfSet == FloorScript.TypeOfSet.TunnelContinue)
        {
            startTunnel = true;
            g = Instantiate(warpZoneStart.gameObject) as GameObject;
        }
        else
        {
            startTunnel = false;
            inTunnel = 0;
            g = Instantiate(warpZoneStart.gameObject) as GameObject;

        }

        float MatematikaSpeed = PlatformerCharacter2D.activeObject.lvlSpeed - (1.32f * (PlatformerCharacter2D.activeObject.lvlSpeed - 1));

        // Unlike the coroutine spawns, z here is lastEnd's z minus the start marker's local z;
        // this piece is not added to floorOnScene.
        g.transform.position = lastEnd.transform.position - new Vector3(g.FloorScript().start.localPosition.x / MatematikaSpeed, g.FloorScript().start.localPosition.y, g.FloorScript().start.localPosition.z);

        lastEnd = g.FloorScript().end;
        PopulateWithObsticles(g);

        toPassWarp = g.FloorScript().start.position + Vector3.right;
        PlatformerCharacter2D.activeObject.boxColider2d.enabled = false;
        PlatformerCharacter2D.activeObject.circleColider2d.enabled = false;
        Invoke("MalaPauzaWarp", 0.3f);
    }

    void MalaPauzaWarp()
    {
        PlatformerCharacter2D.activeObject.WarpPlayer(toPassWarp);
        PlatformerCharacter2D.activeObject.boxColider2d.enabled = true;
        PlatformerCharacter2D.activeObject.circleColider2d.enabled = true;
    }

    /// <summary>
    /// Rebuilds the floor after a revive. It probes, anchors and resets exactly as WarpFloor does,
    /// then places a revive piece that matches the player's current floor type, taken from the pool
    /// or cloned. After that it spawns four pieces through ResetedFloorNow, and 0.2 s later calls
    /// RevivePlayer at the revive piece's start.
    /// </summary>
    public void ReviveFloor()
    {
        startRail = false;
        RaycastHit2D hit;
        int br = 0;
        do
        {
            hit = Physics2D.Raycast(new Vector2(transform.position.x + br, 60), -Vector2.up, 120, (1 << 11) + (1 << 12));
            br++;
        } while (hit.collider == null && br < 50);

        if (br >= 50)
        {
            Debug.Log(br + "##### " + new Vector2(transform.position.x + br, 30));
            Debug.Break();
        }

        FloorScript toReset = hit.transform.GetComponent<FloorScript>();
        Transform trans = hit.transform;
        while (toReset == null)
        {
            if (trans.parent != null)
            {
                toReset = trans.parent.GetComponent<FloorScript>();
                trans = trans.parent;
            }
        }

        FloorScript[] floorToDelete = FindObjectsOfType(typeof(FloorScript)) as FloorScript[];

        lastEnd = toReset.end;

        for (int i = 0; i < floorToDelete.Length; i++)
        {
            if (floorToDelete[i].gameObject.transform.position.x > toReset.transform.position.x && toReset != floorToDelete[i])
            {
                floorToDelete[i].Reset("revivefloor");
            }
        }

        // Non-tunnel revive pieces sit 10 units further right, because subtracting (offset − 10)
        // adds 10 to x. Example: lastEnd x 100, offset 2, divisor 1 gives 108 instead of 98;
        // tunnel pieces use 0.
        float panalize = 10;

        GameObject g;
        if (PlatformerCharacter2D.activeObject.currentFloor.typeOfSet == FloorScript.TypeOfSet.TunnelStart || PlatformerCharacter2D.activeObject.currentFloor.typeOfSet == FloorScript.TypeOfSet.TunnelEnd || PlatformerCharacter2D.activeObject.currentFloor.typeOfSet == FloorScript.TypeOfSet.TunnelStart || PlatformerCharacter2D.activeObject.currentFloor.typeOfSet == FloorScript.TypeOfSet.TunnelContinue)
        {
            panalize = 0;
            startTunnel = true;
            if (floorManager != null)
            {
                g = floorManager.FindFloor(forReviveTunelFloor.name);
                if (g != null)
                {
                    g.transform.parent = null;
                    g.SetActive(true);
                }
                else
                {
                    g = Instantiate(forReviveTunelFloor) as GameObject;
                }
            }
            else
            {
                g = Instantiate(forReviveTunelFloor) as GameObject;
            }

            floorOnScene.Add(g.FloorScript());
        }
        else if(PlatformerCharacter2D.activeObject.currentFloor.typeOfSet == FloorScript.TypeOfSet.RailContinue || PlatformerCharacter2D.activeObject.currentFloor.typeOfSet == FloorScript.TypeOfSet.RailStart || PlatformerCharacter2D.activeObject.currentFloor.typeOfSet == FloorScript.TypeOfSet.RaildEnd)
        {
            inTunnel = 0;
            startTunnel = false;
            if (floorManager != null)
            {
                g = floorManager.FindFloor(forReviveRail.name);
                if (g != null)
                {
                    g.transform.parent = null;
                    g.SetActive(true);
                }
                else
                {
                    g = Instantiate(forReviveRail) as GameObject;
                }
            }
            else
            {
                g = Instantiate(forReviveRail) as GameObject;
            }
            floorOnScene.Add(g.FloorScript());
        }
        else
        {
            startTunnel = false;
            inTunnel = 0;
            if (floorManager != null)
            {
                g = floorManager.FindFloor(forReviveFloor.name);
                if (g != null)
                {
                    g.transform.parent = null;
                    g.SetActive(true);
                }
                else
                {
                    g = Instantiate(forReviveFloor) as GameObject;
                }
            }
            else
            {
                g = Instantiate(forReviveFloor) as GameObject;
            }
            floorOnScene.Add(g.FloorScript());
        }

        float MatematikaSpeed = PlatformerCharacter2D.activeObject.lvlSpeed - (1.32f * (PlatformerCharacter2D.activeObject.lvlSpeed - 1));
        g.transform.position = lastEnd.transform.position - new Vector3(g.FloorScript().start.localPosition.x / MatematikaSpeed - panalize, g.FloorScript().start.localPosition.y, g.FloorScript().start.localPosition.z);

        lastEnd = g.FloorScript().end;
        // Pooled revive pieces are reactivated before decoration, the reverse of the order used in
        // the coroutines.
        if (g.FloorScript().usePooling)
        {
            g.GetComponent<FloorScript>().Reactivate();
        }
        PopulateWithObsticles(g);

        // One spawn now and three more after 1, 2 and 3 times the last frame's deltaTime; each
        // call also waits one frame in its coroutine, adding one piece per call.
        ResetedFloorNow();
        Invoke("ResetedFloorNow", Time.deltaTime);
        Invoke("ResetedFloorNow", Time.deltaTime*2);
        Invoke("ResetedFloorNow", Time.deltaTime * 3);

        toPass = g.FloorScript().start.position + Vector3.right;
        Invoke("MalaPauzaRevive", 0.2f);
    }

    void MalaPauzaRevive()
    {
        PlatformerCharacter2D.activeObject.RevivePlayer(toPass);
    }
    #endregion

    #region OtherMisc

    /// <summary>
    /// Advances the daily word by one collected letter and saves the new position. On the last
    /// letter it ends the daily state, shows the rewards and a message with rewardsLevel × 200 in
    /// place of "$" (rewardsLevel 3 gives 600), and resets the position to 0. Either way, every
    /// DailyLetterScript object in the scene is destroyed 0.2 s later.
    /// </summary>
    public void CollectedLetter()
    {
        if (DailyManagerScript.activeObject.positionInDailyWord+1 == DailyManagerScript.activeObject.dailyWord.Length)
        {
            DailyManagerScript.dailyReady = false;
            DailyManagerScript.activeObject.ShowDailyRewards();
            SystemMessaging.Show.RegularMessage("+ " + LanguageManager.reviveCoinsText.Replace("$", (DailyManagerScript.activeObject.rewardsLevel*200).ToString()));
            DailyManagerScript.activeObject.positionInDailyWord = 0;
            PlayerPrefs.SetInt("positionInDailyWord", DailyManagerScript.activeObject.positionInDailyWord);
            PlayerPrefs.Save();
        }
        else
        {
            // Shows the word up to and including the collected letter: for a 5-letter word at
            // position 1, Remove(2, 3) leaves the first two letters.
            SystemMessaging.Show.RegularMessage(DailyManagerScript.activeObject.dailyWord.Remove(DailyManagerScript.activeObject.positionInDailyWord+1, DailyManagerScript.activeObject.dailyWord.Length-1 - DailyManagerScript.activeObject.positionInDailyWord));
            DailyManagerScript.activeObject.positionInDailyWord++;
            PlayerPrefs.SetInt("positionInDailyWord", DailyManagerScript.activeObject.positionInDailyWord);
            PlayerPrefs.Save();
        }

        DailyLetterScript[] letters = FindObjectsOfType<DailyLetterScript>();

        foreach (DailyLetterScript dl in letters)
        {
            Destroy(dl.gameObject,0.2f);
        }
    }

    /// <summary>
    /// Pending mystery boxes added by AddMystery; one is placed per decorated piece that has a
    /// daily bonus position.
    /// </summary>
    int misteryToSpawn = 0;
    /// <summary>
    /// Pending letter requested by SpawnDailyLetter; it is placed on the first decorated piece
    /// whose start is at or beyond letterFromX.
    /// </summary>
    bool letterToSpawn;
    float letterFromX;

    public void AddMystery()
    {
        misteryToSpawn++;
    }

    /// <summary>
    /// distance is measured from the player's x at the time of the call.
    /// </summary>
    public void SpawnDailyLetter(int distance)
    {
        letterToSpawn = true;
        letterFromX = PlatformerCharacter2D.activeObject.transform.position.x + distance;
    }

    /// <summary>
    /// Places at most one item at a random dailyBonusPosition: a pending mystery box first,
    /// otherwise a pending letter once the piece has reached letterFromX. The letter prefab path is
    /// "Letters/Letter" followed by the word's character at positionInDailyWord, so 'A' loads
    /// "Letters/LetterA".
    /// </summary>
    void PopulateWithDaily(GameObject world)
    {
        if (world.FloorScript().dailyBonusPosition == null || world.FloorScript().dailyBonusPosition.Length == 0)
        {
            return;
        }
        GameObject g = world.FloorScript().dailyBonusPosition[Random.Range(0, world.FloorScript().dailyBonusPosition.Length)];
        GameObject d = null;
        if (misteryToSpawn > 0)
        {
            misteryToSpawn--;
            d = Instantiate(dailyMisteryBox, g.transform.position, g.transform.rotation) as GameObject;
        }
        else if (letterToSpawn && world.FloorScript().start.position.x >= letterFromX && DailyManagerScript.activeObject.dailyWord != string.Empty)
        {
            letterToSpawn = false;
            d = Instantiate(Resources.Load("Letters/Letter" + DailyManagerScript.activeObject.dailyWord[DailyManagerScript.activeObject.positionInDailyWord]), g.transform.position, g.transform.rotation) as GameObject;
        }
        if (d != null)
        {
            // The item is parented to the position object and keeps the world placement it was
            // created with.
            d.transform.parent = g.transform;
        }
    }

    /// <summary>
    /// Set to 1 after PopulateWithObsticles places its own letter, so the next decorated piece gets
    /// no letter from it.
    /// </summary>
    int dailySkipWorld = 0;

    /// <summary>
    /// Decorates a newly placed piece. While a daily word is active it puts the current letter on a
    /// piece that has bonus positions, then skips the next piece. PopulateWithDaily runs in either
    /// case and can add a pending box or letter. When no daily word is active it rolls for a bonus
    /// crate and, only if no crate was placed, for warp rings.
    /// </summary>
    void PopulateWithObsticles(GameObject world)
    {
        if (DailyManagerScript.dailyReady)
        {
            if (dailySkipWorld == 0)
            {
                if (world.FloorScript().dailyBonusPosition != null && world.FloorScript().dailyBonusPosition.Length > 0 && DailyManagerScript.activeObject.dailyWord != null && DailyManagerScript.activeObject.dailyWord != string.Empty)
                {
                    dailySkipWorld = 1;
                    GameObject g = world.FloorScript().dailyBonusPosition[Random.Range(0, world.FloorScript().dailyBonusPosition.Length)];

                    Debug.Log("letter: " + DailyManagerScript.activeObject.dailyWord);
                    GameObject d = Instantiate(Resources.Load("Letters/Letter" + DailyManagerScript.activeObject.dailyWord[DailyManagerScript.activeObject.positionInDailyWord]), g.transform.position, g.transform.rotation) as GameObject;
                    d.transform.parent = g.transform;
                }
            }
            else
            {
                dailySkipWorld--;
            }
        }
        PopulateWithDaily(world);
        if (!DailyManagerScript.dailyReady)
        {
            bool toSpawn = false;
            // The crate chance is 20 + 5 × crateLevel percent, so crateLevel 2 gives 30 in 100;
            // the piece also needs at least one crate position.
            if (RewardsScript.crateLevel > 0 && Random.Range(0, 100) < 20+5*RewardsScript.crateLevel && world.FloorScript().cratePosition != null && world.FloorScript().cratePosition.Length > 0)
            {
                toSpawn = true;
                GameObject g;
                int whichOne = Random.Range(0, world.FloorScript().cratePosition.Length);
                g = world.FloorScript().cratePosition[whichOne];
                GameObject d = Instantiate(bonusCrate, g.transform.position, g.transform.rotation) as GameObject;
                d.transform.parent = g.transform;
                // Zeroing the local position pins the crate onto the chosen position after
                // parenting.
                d.transform.localPosition = Vector3.zero;
            }
            // The warp ring chance is 10 + 5 × warpLevel percent (warpLevel 1 gives 15) and is
            // tried only when no crate was placed on this piece.
            if (!toSpawn && RewardsScript.warpLevel > 0 && Random.Range(0, 100) < 10 + 5 * RewardsScript.warpLevel && world.FloorScript().warpPosition != null && world.FloorScript().warpPosition.Length > 0)
            {
                toSpawn = true;
                Vector3 position;
                Quaternion rotation;
                int whichOne = Random.Range(0, world.FloorScript().warpPosition.Length);
                position = world.FloorScript().warpPosition[whichOne].transform.position;
                rotation = world.FloorScript().warpPosition[whichOne].transform.rotation;
                if (warpRings == null)
                {
                    Debug.Log("AAAAAAAAAAAAAAAAAA");
                }
                GameObject d = Instantiate(warpRings,position,rotation) as GameObject;
                d.transform.parent = world.FloorScript().warpPosition[whichOne].transform;
            }
        }
        List<ObsPosition> obsPositions = new List<ObsPosition>();

        int posebnaSanse = 25;
        for (int j = 0; j < obsPositions.Count; j++)
        {
            if (Random.Range(0, 100) > (45 + level + posebnaSanse))
            {
                posebnaSanse = 0;
                int toRemove = Random.Range(0, obsPositions.Count);
                ObsPosition d = obsPositions[toRemove];
                obsPositions.RemoveAt(toRemove);

                if (d.tip == "jump")
                {
                    GameObject g;
                    g = Instantiate(jumpObsticle[Random.Range(0, jumpObsticle.Length)]) as GameObject;
                    g.transform.parent = d.obsticlePosition.transform;
                    g.transform.localPosition = Vector3.zero;
                }
                else if (d.tip == "break")
                {
                    GameObject g;
                    g = Instantiate(breakObsticle[Random.Range(0, breakObsticle.Length)]) as GameObject;
                    g.transform.parent = d.obsticlePosition.transform;
                    g.transform.localPosition = Vector3.zero;
                }
                else
                {
                    GameObject g;
                    g = Instantiate(slideObsticle[Random.Range(0, slideObsticle.Length)]) as GameObject;
                    g.transform.parent = d.obsticlePosition.transform;
                    g.transform.localPosition = Vector3.zero;
                }

                if (obsPositions.Count <= 0)
                {
                    break;
                }
                if (Random.Range(0, 100) > (45 - level))
                {
                    break;
                }
            }
        }
    }
    #endregion
}
