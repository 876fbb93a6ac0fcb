/*
 * Lets one player spend a pool of skill points on four stats (shoot, attack, defense, run) and
 * saves the result to PlayerPrefs. Awake reads this screen's slot key to get a saved player number
 * from 1 to 3, then loads that player's stats, point balance and the other player's balance. Each
 * Update frame first handles confirm or error presses, then reads the sticks through a debounce
 * gate that allows one row move or one point change per push. It then redraws four 16-segment bars
 * and the row marker from the working values. A valid confirm writes the stats and starts one of
 * three coroutines, which play a sound, wait, then load the next upgrade screen or level select.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Skill-point screen for one player slot. Up and down move between four rows (0 shoot, 1 attack, 2
/// defense, 3 run). Right spends a point on the selected row and left refunds one. A confirm press
/// with zero points left saves the values and moves on.
/// </summary>
public class Upgrades : MonoBehaviour 
{
    /// <summary>
    /// Added to now in the step gate in Update. It is 0 once every axis is centred and -9 right
    /// after any step, so 2 + (-9) = -7 stays below repeat and holds the gate shut until the sticks
    /// are released.
    /// </summary>
    private float debounce;
    /// <summary>
    /// Set to 2 at the start of input handling in every Update and read only by the step gate, so
    /// it works as a fixed base rather than a clock.
    /// </summary>
    private float now;
    /// <summary>
    /// Found by tag once in Awake and sent "Error", "Click" and "Enter" messages. SendMessage is
    /// called on it without a null check, so an object tagged SFX must exist in the scene.
    /// DontRequireReceiver only stops an error when that object has no matching method.
    /// </summary>
    private GameObject SFX;
    /// <summary>
    /// Sets the auto-repeat threshold. The first step fires when now (2) plus debounce is greater
    /// than repeat. A step sets debounce to -9, so with repeat 1 a held stick moves only once until
    /// it is released. Confirming raises repeat to 10, which blocks further steps while the scene
    /// load is pending.
    /// </summary>
    private float repeat = 1;
    /// <summary>
    /// red1 to red16 are the attack bar segments, drawn from attackUpgrade each frame. Every
    /// segment field must be assigned in the Inspector, since SetActive is called on each one every
    /// frame.
    /// </summary>
    public GameObject red1;
    public GameObject red2;
    public GameObject red3;
    public GameObject red4;
    public GameObject red5;
    public GameObject red6;
    public GameObject red7;
    public GameObject red8;
    public GameObject red9;
    public GameObject red10;
    public GameObject red11;
    public GameObject red12;
    public GameObject red13;
    public GameObject red14;
    public GameObject red15;
    public GameObject red16;
    /// <summary>
    /// blue1 to blue16 form the shoot bar, driven by shootUpgrade and selected as row 0.
    /// </summary>
    public GameObject blue1;
    public GameObject blue2;
    public GameObject blue3;
    public GameObject blue4;
    public GameObject blue5;
    public GameObject blue6;
    public GameObject blue7;
    public GameObject blue8;
    public GameObject blue9;
    public GameObject blue10;
    public GameObject blue11;
    public GameObject blue12;
    public GameObject blue13;
    public GameObject blue14;
    public GameObject blue15;
    public GameObject blue16;
    /// <summary>
    /// green1 to green16 form the defense bar, driven by defenseUpgrade on row 2.
    /// </summary>
    public GameObject green1;
    public GameObject green2;
    public GameObject green3;
    public GameObject green4;
    public GameObject green5;
    public GameObject green6;
    public GameObject green7;
    public GameObject green8;
    public GameObject green9;
    public GameObject green10;
    public GameObject green11;
    public GameObject green12;
    public GameObject green13;
    public GameObject green14;
    public GameObject green15;
    public GameObject green16;
    /// <summary>
    /// yellow1 to yellow16 form the run bar, driven by runUpgrade on row 3.
    /// </summary>
    public GameObject yellow1;
    public GameObject yellow2;
    public GameObject yellow3;
    public GameObject yellow4;
    public GameObject yellow5;
    public GameObject yellow6;
    public GameObject yellow7;
    public GameObject yellow8;
    public GameObject yellow9;
    public GameObject yellow10;
    public GameObject yellow11;
    public GameObject yellow12;
    public GameObject yellow13;
    public GameObject yellow14;
    public GameObject yellow15;
    public GameObject yellow16;
    /// <summary>
    /// indicator1 to indicator4 mark rows 0 to 3. Update switches one on and the other three off to
    /// match rowNumber.
    /// </summary>
    public GameObject indicator1;
    public GameObject indicator2;
    public GameObject indicator3;
    public GameObject indicator4;
    /// <summary>
    /// The unspent balance for this player. It only moves in steps of 1 from a loaded value, so the
    /// exact == 0 test in the confirm check holds once every point is spent. Spending needs it
    /// above 0, which keeps it from going negative.
    /// </summary>
    public float skillPoints;

    /// <summary>
    /// Working stat values, starting from the saved ones in Awake. Right and left change them one
    /// point at a time. The bars read them every frame, and only a confirm writes them back.
    /// </summary>
    public float shootUpgrade;
    public float attackUpgrade;
    public float defenseUpgrade;
    public float runUpgrade;
    /// <summary>
    /// rowPoints plus rowNumber stays 3, so rowPoints counts how many rows are left below the
    /// selection. For example, rowNumber 1 gives rowPoints 2, and down can move twice more.
    /// </summary>
    public float rowPoints = 3;
    /// <summary>
    /// The selected row, 0 at the top. Up lowers it while it is above 0 and down raises it while
    /// rowPoints is above 0, so it stays within 0 to 3.
    /// </summary>
    public float rowNumber;
    /// <summary>
    /// The values loaded in Awake, kept unchanged as refund floors. Example: shootPrevious 3 and
    /// shootUpgrade 5 allow two refunds, to 4 and then 3, and a third left press does nothing.
    /// </summary>
    public float shootPrevious;
    public float attackPrevious;
    public float defensePrevious;
    public float runPrevious;
    /// <summary>
    /// Chooses the input set and which stored slot key ("player1" or "player2") picks the player
    /// number. When true, keyboard axes and Roll/Shoot are read. When false, the Vertical2/3 and
    /// Horizontal2/3 axes and Enter/Back are read.
    /// </summary>
    public bool player1 = true;
    /// <summary>
    /// The saved player number this screen edits. Only 1, 2 or 3 load or save anything. Any other
    /// value leaves the stats and skillPoints at 0, so confirm is accepted at once and only the
    /// scene change happens.
    /// </summary>
    public float player;
    /// <summary>
    /// The player number stored in the other slot key, used only to find that player's point
    /// balance.
    /// </summary>
    public float player2;
    /// <summary>
    /// The other player's balance as read in Awake. It is not re-read later, and it is the only
    /// input that decides which scene follows confirm.
    /// </summary>
    public float player2skills;
    /// <summary>
    /// Primary stick or keyboard axes, refreshed each frame for whichever input set player1
    /// selects.
    /// </summary>
    float vAxis;
    float hAxis;
    /// <summary>
    /// Extra stick axes, read only on the non-keyboard screen. Either stick can drive the same
    /// moves.
    /// </summary>
    float vAxis2;
    float hAxis2;

    /// <summary>
    /// Loads the saved stats for this screen's player number (1 to 3) and the other player's point
    /// balance. Any other number leaves every value at 0. PlayerPrefs returns 0 for keys that were
    /// never set.
    /// </summary>
    void Awake()
    {
        // Looked up before anything else so that every later SendMessage in Update and the
        // coroutines has a target.
        SFX = GameObject.FindGameObjectWithTag("SFX");
        // The two checks are exclusive, so exactly one slot key is read. A key that was never
        // saved gives 0, and with 0 nothing else loads.
        if (player1 == true)
        {
            player = PlayerPrefs.GetFloat("player1");
        }
        if (player1 == false)
        {
            player = PlayerPrefs.GetFloat("player2");
        }
        // The Previous values are floors for refunds. Points spent in an earlier visit can't be
        // taken back here, only points added during this visit.
        if (player == 1)
        {
            // Player 1's stat keys end in 1. Players 2 and 3 follow the same pattern with their
            // own numbers, and confirm writes back to those same keys.
            shootPrevious = PlayerPrefs.GetFloat("shoot1");
            attackPrevious = PlayerPrefs.GetFloat("attack1");
            defensePrevious = PlayerPrefs.GetFloat("defense1");
            runPrevious = PlayerPrefs.GetFloat("run1");
            // The balance comes from the same per-player key that spending and refunding overwrite
            // in Update, so a saved mid-edit balance is what loads next time.
            skillPoints = PlayerPrefs.GetFloat("skillPoints1");
        }
        if (player == 2)
        {
            shootPrevious = PlayerPrefs.GetFloat("shoot2");
            attackPrevious = PlayerPrefs.GetFloat("attack2");
            defensePrevious = PlayerPrefs.GetFloat("defense2");
            runPrevious = PlayerPrefs.GetFloat("run2");
            skillPoints = PlayerPrefs.GetFloat("skillPoints2");
        }
         if (player == 3)
        {
            shootPrevious = PlayerPrefs.GetFloat("shoot3");
            attackPrevious = PlayerPrefs.GetFloat("attack3");
            defensePrevious = PlayerPrefs.GetFloat("defense3");
            runPrevious = PlayerPrefs.GetFloat("run3");
            skillPoints = PlayerPrefs.GetFloat("skillPoints3");
        }
        // The working values start at the saved ones, so the bars show existing upgrades at once.
        attackUpgrade = attackPrevious;
        shootUpgrade = shootPrevious;
        defenseUpgrade = defensePrevious;
        runUpgrade = runPrevious;
        // player2 is the other player's slot. Its point balance decides whether a second upgrade
        // screen follows this one.
        if (player1 == true)
        {
            player2 = PlayerPrefs.GetFloat("player2");
        }
        if (player1 == false)
        {
            player2 = PlayerPrefs.GetFloat("player1");
        }
        // Only player numbers 1 to 3 load a balance. Example: if the other slot key was never set,
        // player2 is 0, player2skills stays 0, and confirm leads to LevelSelect.
        if (player2 == 1)
        {
            player2skills = PlayerPrefs.GetFloat("skillPoints1");
        }
        if (player2 == 2)
        {
            player2skills = PlayerPrefs.GetFloat("skillPoints2");
        }
        if (player2 == 3)
        {
            player2skills = PlayerPrefs.GetFloat("skillPoints3");
        }
    }

    /// <summary>
    /// Input, saving and bar display run every frame. Spending and refunding write the new point
    /// balance to PlayerPrefs straight away, but the four stats are written only on confirm.
    /// </summary>
    void Update()
    {
        // Confirm works only when every point is spent. With points left, the press only plays the
        // error sound below.
        if (((player1 == true) && (Input.GetButtonDown("Roll")) && (skillPoints == 0)) || ((player1 == true) && (Input.GetButtonDown("Shoot")) && (skillPoints == 0)) || ((player1 == false) && (Input.GetButtonDown("Enter")) && (skillPoints == 0)) || ((player1 == false) && (Input.GetButtonDown("Back")) && (skillPoints == 0)))
        {
            // Blocks further stick steps after confirming, since now + debounce never exceeds 10.
            repeat = 10;
            // Writes the working stats under this player's numbered keys. skillPoints is saved as
            // 0, which matches the condition that let confirm through.
            if (player == 1)
            {
                PlayerPrefs.SetFloat("attack1", attackUpgrade);
                PlayerPrefs.SetFloat("shoot1", shootUpgrade);
                PlayerPrefs.SetFloat("defense1", defenseUpgrade);
                PlayerPrefs.SetFloat("run1", runUpgrade);
                PlayerPrefs.SetFloat("skillPoints1", 0);
            }
            if (player == 2)
            {
                PlayerPrefs.SetFloat("attack2", attackUpgrade);
                PlayerPrefs.SetFloat("shoot2", shootUpgrade);
                PlayerPrefs.SetFloat("defense2", defenseUpgrade);
                PlayerPrefs.SetFloat("run2", runUpgrade);
                PlayerPrefs.SetFloat("skillPoints2", 0);
            }
            if (player == 3)
            {
                PlayerPrefs.SetFloat("attack3", attackUpgrade);
                PlayerPrefs.SetFloat("shoot3", shootUpgrade);
                PlayerPrefs.SetFloat("defense3", defenseUpgrade);
                PlayerPrefs.SetFloat("run3", runUpgrade);
                PlayerPrefs.SetFloat("skillPoints3", 0);
            }
            // Moves to the other player's screen while that player still has points. The keyboard
            // screen goes to "Upgrade2" and the other goes to "Upgrade". When neither player has
            // points left, the game moves to level select. The branches check player1 separately,
            // so exactly one coroutine starts.
            if (player2skills > 0 && player1 == true)
            {
                // StartCoroutine with a string finds the IEnumerator by its method name, so these
                // strings must keep matching Upgrade2, Upgrade and LevelSelect below. Renaming a
                // method would not be caught at compile time.
                StartCoroutine("Upgrade2");
            }
            if (player2skills > 0 && player1 == false)
            {
                StartCoroutine("Upgrade");
            }
            if (player2skills <= 0)
            {
                StartCoroutine("LevelSelect");
            }
        }
        // The same buttons as confirm but with points left. Because == 0 and > 0 cannot both hold,
        // a press plays the error sound or confirms, never both, and no state changes here.
        if (((player1 == true) && (Input.GetButtonDown("Roll")) && (skillPoints > 0)) || ((player1 == true) && (Input.GetButtonDown("Shoot")) && (skillPoints > 0)) || ((player1 == false) && (Input.GetButtonDown("Enter")) && (skillPoints > 0)) || ((player1 == false) && (Input.GetButtonDown("Back")) && (skillPoints > 0)))
        {
            SFX.SendMessage("Error", SendMessageOptions.DontRequireReceiver);
        }
        // Only the axes for this screen are refreshed. On the keyboard screen vAxis2 and hAxis2
        // keep their default 0, so they never trigger moves.
        if (player1 == true)
        {
            // GetAxisRaw skips Unity's input smoothing, so a press reads as full strength at once
            // and the 0.1 thresholds below react on the same frame.
            vAxis = Input.GetAxisRaw("Vertical");
            hAxis = Input.GetAxisRaw("Horizontal");
        }
        if (player1 == false)
        {
            // Vertical2 and Vertical3 feed the same branches, as do the matching horizontals, so
            // two sticks can drive this screen together.
            vAxis = Input.GetAxisRaw("Vertical2");
            hAxis = Input.GetAxisRaw("Horizontal2");
            vAxis2 = Input.GetAxisRaw("Vertical3");
            hAxis2 = Input.GetAxisRaw("Horizontal3");
        }
        // Fixed base for the debounce test. With debounce at 0, 2 > 1 lets a move through.
        now = 2;
        // Resets the debounce once every stick is back inside the 0.1 dead zone, which allows the
        // next move.
        if (Mathf.Abs(vAxis) < 0.1f && Mathf.Abs(hAxis) < 0.1f && Mathf.Abs(vAxis2) < 0.1f && Mathf.Abs(hAxis2) < 0.1f)
        {
            // The only place the gate reopens. A held stick keeps debounce at -9 and never
            // repeats, however long it is held.
            debounce = 0.0f;
        }
        if (now + debounce > repeat)
        {
            // Each move's condition reads the row, point and stat values as earlier branches in
            // the same frame left them. A diagonal input can move the row and change a stat in one
            // frame.
            if (((vAxis > 0.1f) && (rowNumber > 0)) || ((vAxis2 > 0.1f) && (rowNumber > 0)))
            {
                // Closes the gate for the rest of this push. Later branches in this frame still
                // run, because they do not re-check the gate.
                debounce = -9;
                // Row and rowPoints always move in opposite directions by 1, which keeps their sum
                // at 3. At row 0 the rowNumber > 0 test blocks up, so the row cannot go below 0.
                rowNumber = rowNumber - 1;
                rowPoints = rowPoints + 1;
                SFX.SendMessage("Click", SendMessageOptions.DontRequireReceiver);
            }
            // If one stick points up and the other down in the same frame, both branches can fire.
            // Example: from row 1, up goes to row 0 and down goes back to row 1, so the row ends
            // unchanged.
            if (((vAxis < -0.1f) && (rowPoints > 0)) || ((vAxis2 < -0.1f) && (rowPoints > 0)))
            {
                debounce = -9;
                rowNumber = rowNumber + 1;
                rowPoints = rowPoints - 1;
                SFX.SendMessage("Click", SendMessageOptions.DontRequireReceiver);
            }
            // Spends a point on row 0. skillPoints > 0 keeps the balance from going negative.
            if (((hAxis > 0.1f) && (skillPoints > 0) && (rowNumber == 0)) || ((hAxis2 > 0.1f) && (skillPoints > 0) && (rowNumber == 0)))
            {
                // The spend and refund branches below follow one pattern per row: shoot is row 0,
                // attack row 1, defense row 2 and run row 3. Only the branch for the current
                // rowNumber can fire.
                debounce = -9;
                // Example: skillPoints 2 and shootUpgrade 5 become 1 and 6, and the first segments
                // of the blue bar light up to 6 in this same frame.
                skillPoints = skillPoints - 1;
                shootUpgrade = shootUpgrade + 1;
                // The new balance is saved under this player's numbered key, the same key Awake
                // loaded it from.
                if (player == 1)
                {
               	    PlayerPrefs.SetFloat("skillPoints1", skillPoints);
                }
                if (player == 2)
                {
                    PlayerPrefs.SetFloat("skillPoints2", skillPoints);
                }
                if (player == 3)
                {
                    PlayerPrefs.SetFloat("skillPoints3", skillPoints);
                }
                SFX.SendMessage("Click", SendMessageOptions.DontRequireReceiver);
            }
            // Refunds are allowed only above the value loaded for this visit, so the stat never
            // drops below its saved level.
            if (((hAxis < -0.1f) && (shootUpgrade > 0) && (rowNumber == 0) && (shootUpgrade > shootPrevious)) || ((hAxis2 < -0.1f) && (shootUpgrade > 0) && (rowNumber == 0) && (shootUpgrade > shootPrevious)))
            {
               // Example: shootPrevious 3 and shootUpgrade 4 become 3, and the balance goes up by
               // one. The next left press fails the shootUpgrade > shootPrevious test.
               debounce = -9;
               skillPoints = skillPoints + 1;
               shootUpgrade = shootUpgrade - 1;
               if (player == 1)
               {
                   PlayerPrefs.SetFloat("skillPoints1", skillPoints);
                }
                if (player == 2)
                {
                    PlayerPrefs.SetFloat("skillPoints2", skillPoints);
                }
                if (player == 3)
                {
                    PlayerPrefs.SetFloat("skillPoints3", skillPoints);
                }
                SFX.SendMessage("Click", SendMessageOptions.DontRequireReceiver);
            } 
            // Spends a point on attack (row 1). It has the same balance guard and immediate
            // balance save as the shoot branch.
            if (((hAxis > 0.1f) && (skillPoints > 0) && (rowNumber == 1)) || ((hAxis2 > 0.1f) && (skillPoints > 0) && (rowNumber == 1)))
            {
                debounce = -9;
                skillPoints = skillPoints - 1;
                attackUpgrade = attackUpgrade + 1;
                if (player == 1)
                {
                    PlayerPrefs.SetFloat("skillPoints1", skillPoints);
                }
                if (player == 2)
                {
                    PlayerPrefs.SetFloat("skillPoints2", skillPoints);
                }
                if (player == 3)
                {
                    PlayerPrefs.SetFloat("skillPoints3", skillPoints);
                }
                SFX.SendMessage("Click", SendMessageOptions.DontRequireReceiver);
            } 
            // Refunds attack down to no less than attackPrevious, returning one point to the
            // balance.
            if (((hAxis < -0.1f) && (attackUpgrade > 0) && (rowNumber == 1) && (attackUpgrade > attackPrevious)) || ((hAxis2 < -0.1f) && (attackUpgrade > 0) && (rowNumber == 1) && (attackUpgrade > attackPrevious)))
            {
                debounce = -9;
                skillPoints = skillPoints + 1;
                attackUpgrade = attackUpgrade - 1;
                if (player == 1)
                {
                    PlayerPrefs.SetFloat("skillPoints1", skillPoints);
                }
                if (player == 2)
                {
                    PlayerPrefs.SetFloat("skillPoints2", skillPoints);
                }
                if (player == 3)
                {
                    PlayerPrefs.SetFloat("skillPoints3", skillPoints);
                }
                SFX.SendMessage("Click", SendMessageOptions.DontRequireReceiver);
            }
            // Spends a point on defense (row 2).
            if (((hAxis > 0.1f) && (skillPoints > 0) && (rowNumber == 2)) || ((hAxis2 > 0.1f) && (skillPoints > 0) && (rowNumber == 2)))
            {
                debounce = -9;
                skillPoints = skillPoints - 1;
                defenseUpgrade = defenseUpgrade + 1;
                if (player == 1)
                {
                    PlayerPrefs.SetFloat("skillPoints1", skillPoints);
                }
                if (player == 2)
                {
                    PlayerPrefs.SetFloat("skillPoints2", skillPoints);
                }
                if (player == 3)
                {
                    PlayerPrefs.SetFloat("skillPoints3", skillPoints);
                }
                SFX.SendMessage("Click", SendMessageOptions.DontRequireReceiver);
            } 
            // Refunds defense down to no less than defensePrevious.
            if (((hAxis < -0.1f) && (defenseUpgrade > 0) && (rowNumber == 2) && (defenseUpgrade > defensePrevious)) || ((hAxis2 < -0.1f) && (defenseUpgrade > 0) && (rowNumber == 2) && (defenseUpgrade > defensePrevious)))
            {
                debounce = -9;
                skillPoints = skillPoints + 1;
                defenseUpgrade = defenseUpgrade - 1;
                if (player == 1)
                {
                    PlayerPrefs.SetFloat("skillPoints1", skillPoints);
                }
                if (player == 2)
                {
                    PlayerPrefs.SetFloat("skillPoints2", skillPoints);
                }
                if (player == 3)
                {
                    PlayerPrefs.SetFloat("skillPoints3", skillPoints);
                }
                SFX.SendMessage("Click", SendMessageOptions.DontRequireReceiver);
            }
            // Spends a point on run (row 3), the last row that down can reach.
            if (((hAxis > 0.1f) && (skillPoints > 0) && (rowNumber == 3)) || ((hAxis2 > 0.1f) && (skillPoints > 0) && (rowNumber == 3)))
            {
                debounce = -9;
                skillPoints = skillPoints - 1;
                runUpgrade = runUpgrade + 1;
                if (player == 1)
                {
                    PlayerPrefs.SetFloat("skillPoints1", skillPoints);
                }
                if (player == 2)
                {
                    PlayerPrefs.SetFloat("skillPoints2", skillPoints);
                }
                if (player == 3)
                {
                    PlayerPrefs.SetFloat("skillPoints3", skillPoints);
                }
                SFX.SendMessage("Click", SendMessageOptions.DontRequireReceiver);
            } 
            // Refunds run down to no less than runPrevious. This is the last input branch, so any
            // earlier change in this frame is already reflected in runUpgrade and skillPoints
            // here.
            if (((hAxis < -0.1f) && (runUpgrade > 0) && (rowNumber == 3) && (runUpgrade > runPrevious)) || ((hAxis2 < -0.1f) && (runUpgrade > 0) && (rowNumber == 3) && (runUpgrade > runPrevious)))
            {
                debounce = -9;
                skillPoints = skillPoints + 1;
                runUpgrade = runUpgrade - 1;
                if (player == 1)
                {
                    PlayerPrefs.SetFloat("skillPoints1", skillPoints);
                }
                if (player == 2)
                {
                    PlayerPrefs.SetFloat("skillPoints2", skillPoints);
                }
                if (player == 3)
                {
                    PlayerPrefs.SetFloat("skillPoints3", skillPoints);
                }
                SFX.SendMessage("Click", SendMessageOptions.DontRequireReceiver);
            }
        }
        // Bars show whole points, 1 to 16. Segment n is on when the value is greater than n - 1
        // and off when it is less than n, so a value of 3 lights segments 1 to 3. Values above 16
        // keep all 16 lit.
        if (shootUpgrade > 0)
        {
            blue1.SetActive(true);
        }
        if (shootUpgrade > 1)
        {
            blue2.SetActive(true);
        }
        if (shootUpgrade > 2)
        {
            blue3.SetActive(true);
        }
        if (shootUpgrade > 3)
        {
            blue4.SetActive(true);
        }
        if (shootUpgrade > 4)
        {
            blue5.SetActive(true);
        }
        if (shootUpgrade > 5)
        {
            blue6.SetActive(true);
        }
        if (shootUpgrade > 6)
        {
            blue7.SetActive(true);
        }
        if (shootUpgrade > 7)
        {
            blue8.SetActive(true);
        }
        if (shootUpgrade > 8)
        {
            blue9.SetActive(true);
        }
        if (shootUpgrade > 9)
        {
            blue10.SetActive(true);
        }
        if (shootUpgrade > 10)
        {
            blue11.SetActive(true);
        }
        if (shootUpgrade > 11)
        {
            blue12.SetActive(true);
        }
        if (shootUpgrade > 12)
        {
            blue13.SetActive(true);
        }
        if (shootUpgrade > 13)
        {
            blue14.SetActive(true);
        }
        if (shootUpgrade > 14)
        {
            blue15.SetActive(true);
        }
        if (shootUpgrade > 15)
        {
            blue16.SetActive(true);
        }
        // The off checks run after the on checks. For whole values no segment meets both tests.
        // For a fractional value such as 2.5, segment 3 is switched on by > 2 and then off by < 3,
        // so it ends off.
        if (shootUpgrade < 16)
        {
            blue16.SetActive(false);
        }
        if (shootUpgrade < 15)
        {
            blue15.SetActive(false);
        }
        if (shootUpgrade < 14)
        {
            blue14.SetActive(false);
        }
        if (shootUpgrade < 13)
        {
            blue13.SetActive(false);
        }
        if (shootUpgrade < 12)
        {
            blue12.SetActive(false);
        }
        if (shootUpgrade < 11)
        {
            blue11.SetActive(false);
        }
        if (shootUpgrade < 10)
        {
            blue10.SetActive(false);
        }
        if (shootUpgrade < 9)
        {
            blue9.SetActive(false);
        }
        if (shootUpgrade < 8)
        {
            blue8.SetActive(false);
        }
        if (shootUpgrade < 7)
        {
            blue7.SetActive(false);
        }
        if (shootUpgrade < 6)
        {
            blue6.SetActive(false);
        }
        if (shootUpgrade < 5)
        {
            blue5.SetActive(false);
        }
        if (shootUpgrade < 4)
        {
            blue4.SetActive(false);
        }
        if (shootUpgrade < 3)
        {
            blue3.SetActive(false);
        }
        if (shootUpgrade < 2)
        {
            blue2.SetActive(false);
        }
        if (shootUpgrade < 1)
        {
            blue1.SetActive(false);
        }
        // The attack bar uses the same on-then-off rules as the shoot bar, with red segments.
        if (attackUpgrade > 0)
        {
            red1.SetActive(true);
        }
        if (attackUpgrade > 1)
        {
            red2.SetActive(true);
        }
        if (attackUpgrade > 2)
        {
            red3.SetActive(true);
        }
        if (attackUpgrade > 3)
        {
            red4.SetActive(true);
        }
        if (attackUpgrade > 4)
        {
            red5.SetActive(true);
        }
        if (attackUpgrade > 5)
        {
            red6.SetActive(true);
        }
        if (attackUpgrade > 6)
        {
            red7.SetActive(true);
        }
        if (attackUpgrade > 7)
        {
            red8.SetActive(true);
        }
        if (attackUpgrade > 8)
        {
            red9.SetActive(true);
        }
        if (attackUpgrade > 9)
        {
            red10.SetActive(true);
        }
        if (attackUpgrade > 10)
        {
            red11.SetActive(true);
        }
        if (attackUpgrade > 11)
        {
            red12.SetActive(true);
        }
        if (attackUpgrade > 12)
        {
            red13.SetActive(true);
        }
        if (attackUpgrade > 13)
        {
            red14.SetActive(true);
        }
        if (attackUpgrade > 14)
        {
            red15.SetActive(true);
        }
        if (attackUpgrade > 15)
        {
            red16.SetActive(true);
        }
        if (attackUpgrade < 16)
        {
            red16.SetActive(false);
        }
        if (attackUpgrade < 15)
        {
            red15.SetActive(false);
        }
        if (attackUpgrade < 14)
        {
            red14.SetActive(false);
        }
        if (attackUpgrade < 13)
        {
            red13.SetActive(false);
        }
        if (attackUpgrade < 12)
        {
            red12.SetActive(false);
        }
        if (attackUpgrade < 11)
        {
            red11.SetActive(false);
        }
        if (attackUpgrade < 10)
        {
            red10.SetActive(false);
        }
        if (attackUpgrade < 9)
        {
            red9.SetActive(false);
        }
        if (attackUpgrade < 8)
        {
            red8.SetActive(false);
        }
        if (attackUpgrade < 7)
        {
            red7.SetActive(false);
        }
        if (attackUpgrade < 6)
        {
            red6.SetActive(false);
        }
        if (attackUpgrade < 5)
        {
            red5.SetActive(false);
        }
        if (attackUpgrade < 4)
        {
            red4.SetActive(false);
        }
        if (attackUpgrade < 3)
        {
            red3.SetActive(false);
        }
        if (attackUpgrade < 2)
        {
            red2.SetActive(false);
        }
        if (attackUpgrade < 1)
        {
            red1.SetActive(false);
        }
        // The defense bar uses the same rules with green segments.
        if (defenseUpgrade > 0)
        {
            green1.SetActive(true);
        }
        if (defenseUpgrade > 1)
        {
            green2.SetActive(true);
        }
        if (defenseUpgrade > 2)
        {
            green3.SetActive(true);
        }
        if (defenseUpgrade > 3)
        {
            green4.SetActive(true);
        }
        if (defenseUpgrade > 4)
        {
            green5.SetActive(true);
        }
        if (defenseUpgrade > 5)
        {
            green6.SetActive(true);
        }
        if (defenseUpgrade > 6)
        {
            green7.SetActive(true);
        }
        if (defenseUpgrade > 7)
        {
            green8.SetActive(true);
        }
        if (defenseUpgrade > 8)
        {
            green9.SetActive(true);
        }
        if (defenseUpgrade > 9)
        {
            green10.SetActive(true);
        }
        if (defenseUpgrade > 10)
        {
            green11.SetActive(true);
        }
        if (defenseUpgrade > 11)
        {
            green12.SetActive(true);
        }
        if (defenseUpgrade > 12)
        {
            green13.SetActive(true);
        }
        if (defenseUpgrade > 13)
        {
            green14.SetActive(true);
        }
        if (defenseUpgrade > 14)
        {
            green15.SetActive(true);
        }
        if (defenseUpgrade > 15)
        {
            green16.SetActive(true);
        }
        if (defenseUpgrade < 16)
        {
            green16.SetActive(false);
        }
        if (defenseUpgrade < 15)
        {
            green15.SetActive(false);
        }
        if (defenseUpgrade < 14)
        {
            green14.SetActive(false);
        }
        if (defenseUpgrade < 13)
        {
            green13.SetActive(false);
        }
        if (defenseUpgrade < 12)
        {
            green12.SetActive(false);
        }
        if (defenseUpgrade < 11)
        {
            green11.SetActive(false);
        }
        if (defenseUpgrade < 10)
        {
            green10.SetActive(false);
        }
        if (defenseUpgrade < 9)
        {
            green9.SetActive(false);
        }
        if (defenseUpgrade < 8)
        {
            green8.SetActive(false);
        }
        if (defenseUpgrade < 7)
        {
            green7.SetActive(false);
        }
        if (defenseUpgrade < 6)
        {
            green6.SetActive(false);
        }
        if (defenseUpgrade < 5)
        {
            green5.SetActive(false);
        }
        if (defenseUpgrade < 4)
        {
            green4.SetActive(false);
        }
        if (defenseUpgrade < 3)
        {
            green3.SetActive(false);
        }
        if (defenseUpgrade < 2)
        {
            green2.SetActive(false);
        }
        if (defenseUpgrade < 1)
        {
            green1.SetActive(false);
        }
        // The run bar uses the same rules with yellow segments.
        if (runUpgrade > 0)
        {
            yellow1.SetActive(true);
        }
        if (runUpgrade > 1)
        {
            yellow2.SetActive(true);
        }
        if (runUpgrade > 2)
        {
            yellow3.SetActive(true);
        }
        if (runUpgrade > 3)
        {
            yellow4.SetActive(true);
        }
        if (runUpgrade > 4)
        {
            yellow5.SetActive(true);
        }
        if (runUpgrade > 5)
        {
            yellow6.SetActive(true);
        }
        if (runUpgrade > 6)
        {
            yellow7.SetActive(true);
        }
        if (runUpgrade > 7)
        {
            yellow8.SetActive(true);
        }
        if (runUpgrade > 8)
        {
            yellow9.SetActive(true);
        }
        if (runUpgrade > 9)
        {
            yellow10.SetActive(true);
        }
        if (runUpgrade > 10)
        {
            yellow11.SetActive(true);
        }
        if (runUpgrade > 11)
        {
            yellow12.SetActive(true);
        }
        if (runUpgrade > 12)
        {
            yellow13.SetActive(true);
        }
        if (runUpgrade > 13)
        {
            yellow14.SetActive(true);
        }
        if (runUpgrade > 14)
        {
            yellow15.SetActive(true);
        }
        if (runUpgrade > 15)
        {
            yellow16.SetActive(true);
        }
        if (runUpgrade < 16)
        {
            yellow16.SetActive(false);
        }
        if (runUpgrade < 15)
        {
            yellow15.SetActive(false);
        }
        if (runUpgrade < 14)
        {
            yellow14.SetActive(false);
        }
        if (runUpgrade < 13)
        {
            yellow13.SetActive(false);
        }
        if (runUpgrade < 12)
        {
            yellow12.SetActive(false);
        }
        if (runUpgrade < 11)
        {
            yellow11.SetActive(false);
        }
        if (runUpgrade < 10)
        {
            yellow10.SetActive(false);
        }
        if (runUpgrade < 9)
        {
            yellow9.SetActive(false);
        }
        if (runUpgrade < 8)
        {
            yellow8.SetActive(false);
        }
        if (runUpgrade < 7)
        {
            yellow7.SetActive(false);
        }
        if (runUpgrade < 6)
        {
            yellow6.SetActive(false);
        }
        if (runUpgrade < 5)
        {
            yellow5.SetActive(false);
        }
        if (runUpgrade < 4)
        {
            yellow4.SetActive(false);
        }
        if (runUpgrade < 3)
        {
            yellow3.SetActive(false);
        }
        if (runUpgrade < 2)
        {
            yellow2.SetActive(false);
        }
        if (runUpgrade < 1)
        {
            yellow1.SetActive(false);
        }
        // Exactly one indicator shows the selected row. Rows run 0 to 3 because of the rowPoints
        // and rowNumber bounds.
        if (rowNumber == 0)
        {
            // rowNumber changes only by whole steps from 0 within the 0 to 3 bounds, so one of
            // these four exact comparisons always matches.
            indicator1.SetActive(true);
            indicator2.SetActive(false);
            indicator3.SetActive(false);
            indicator4.SetActive(false);
        }
        if (rowNumber == 1)
        {
            indicator2.SetActive(true);
            indicator1.SetActive(false);
            indicator3.SetActive(false);
            indicator4.SetActive(false);
        }
        if (rowNumber == 2)
        {
            indicator3.SetActive(true);
            indicator1.SetActive(false);
            indicator2.SetActive(false);
            indicator4.SetActive(false);
        }
        if (rowNumber == 3)
        {
            indicator4.SetActive(true);
            indicator2.SetActive(false);
            indicator3.SetActive(false);
            indicator1.SetActive(false);
        }

    }

    /// <summary>
    /// Waits half a second after the confirm sound so it plays before the scene loads.
    /// </summary>
    IEnumerator Upgrade()
    {
        // The confirm sound is sent before the wait so it starts playing before the scene is
        // replaced.
        SFX.SendMessage("Enter", SendMessageOptions.DontRequireReceiver);
        // WaitForSeconds counts scaled game time, so with Time.timeScale at 0 the scene load would
        // never happen.
        yield return new WaitForSeconds(0.5f);
        // Loading by name needs a scene called "Upgrade" in the build settings. Loading the new
        // scene discards this screen, including its working values and this coroutine.
        SceneManager.LoadScene("Upgrade");
    }

    /// <summary>
    /// Started from the keyboard screen when the other player still has points. It loads "Upgrade2"
    /// after the same sound and half-second wait.
    /// </summary>
    IEnumerator Upgrade2()
    {
        SFX.SendMessage("Enter", SendMessageOptions.DontRequireReceiver);
        yield return new WaitForSeconds(0.5f);
        SceneManager.LoadScene("Upgrade2");
    }

    /// <summary>
    /// Started when the other player's balance, read in Awake, is 0 or less. It ends the upgrade
    /// sequence by loading "LevelSelect".
    /// </summary>
    IEnumerator LevelSelect()
    {
        SFX.SendMessage("Enter", SendMessageOptions.DontRequireReceiver);
        yield return new WaitForSeconds(0.5f);
        SceneManager.LoadScene("LevelSelect");
    }
}
