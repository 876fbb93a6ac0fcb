/*
 * Once the animator's Death flag turns on, runs a single end-of-level sequence that raises saved
 * level progress, waits, asks each hero in play to save experience, and then loads the next scene.
 * Start reads the player setup and finds the heroes by tag. Update re-reads each player's skill
 * points every frame, so the sequence uses current values. Scene order is Credits on the last
 * level, then Upgrade, then Upgrade2, or LevelSelect when both point totals are zero.
 */
using UnityEngine;
using System.Collections;

public class EndLevel : MonoBehaviour
{
    public float nextLevel;
    public float levelsUnlocked;
    public float skillPoints;
    public float skillPoints2;
    public Animator animator;
    public float deathTime;
    public GameObject bossBar;
    public GameObject levelClear;
    public bool lastLevel;
    private GameObject Hero;
    private GameObject Hero2;
    private float players;
    private float firstPlayer;
    private float player1;
    private float player2;
    private bool ended;

    public void Start()
    {
        player1 = PlayerPrefs.GetFloat("player1");
        player2 = PlayerPrefs.GetFloat("player2");
        levelsUnlocked = PlayerPrefs.GetFloat("levelsUnlocked");
        animator = GetComponent(typeof(Animator)) as Animator;
        players = PlayerPrefs.GetFloat("players");
        firstPlayer = PlayerPrefs.GetFloat("firstPlayer");
        animator = GetComponent(typeof(Animator)) as Animator;
        // Heroes are looked up under the same conditions that later guard the saveExp calls, so a
        // hero that was not found is never messaged.
        if (players == 2 || firstPlayer == 1)
            Hero = GameObject.FindGameObjectWithTag("Player");
        if (players == 2 || firstPlayer == 2)
            Hero2 = GameObject.FindGameObjectWithTag("Player2");
    }

    public void Update()
    {
        // The stored slot number 1 to 3 picks which skill point key to read; any other value
        // leaves the total at its last value.
        if (player1 == 1)
            skillPoints = PlayerPrefs.GetFloat("skillPoints1");
        if (player1 == 2)
            skillPoints = PlayerPrefs.GetFloat("skillPoints2");
        if (player1 == 3)
            skillPoints = PlayerPrefs.GetFloat("skillPoints3");

        if (player2 == 1)
            skillPoints2 = PlayerPrefs.GetFloat("skillPoints1");
        if (player2 == 2)
            skillPoints2 = PlayerPrefs.GetFloat("skillPoints2");
        if (player2 == 3)
            skillPoints2 = PlayerPrefs.GetFloat("skillPoints3");
        // The Death flag stays set, so endgame is started only once.
        if (animator.GetBool("Death") == true && !ended)
        {
            ended = true;
            StartCoroutine(endgame());
        }

    }

    public IEnumerator endgame()
    {
        bossBar.SetActive(false);
        // Only raises progress: with 5 levels unlocked and nextLevel 3, the saved value stays 5.
        if (levelsUnlocked < nextLevel)
            PlayerPrefs.SetFloat("levelsUnlocked", nextLevel);

        yield return new WaitForSeconds(deathTime);

        // Saved after the death wait, once the boss's experience has reached the heroes.
        if (players == 2 || firstPlayer == 1)
            Hero.SendMessage("saveExp", SendMessageOptions.DontRequireReceiver);
        if (players == 2 || firstPlayer == 2)
            Hero2.SendMessage("saveExp", SendMessageOptions.DontRequireReceiver);
        levelClear.SetActive(true);
        if (lastLevel)
            UnityEngine.SceneManagement.SceneManager.LoadScene("Credits");

        yield return new WaitForSeconds(3);

        if (skillPoints > 0)
            UnityEngine.SceneManagement.SceneManager.LoadScene("Upgrade");

        yield return new WaitForSeconds(1);

        if (skillPoints2 > 0)
            UnityEngine.SceneManagement.SceneManager.LoadScene("Upgrade2");
        // LevelSelect loads only when both totals are exactly zero.
        if (skillPoints == 0 && skillPoints2 == 0)
            UnityEngine.SceneManagement.SceneManager.LoadScene("LevelSelect");

    }
}
