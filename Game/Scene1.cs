/*
 * Start-up scene: resets time speed, writes default save values the first time the game runs,
 * clears both player selections, then moves to the Logo scene. The scene loads after waitTime plus
 * 0.2 s, or earlier on Roll, Enter or Start once the first 0.2 s have passed.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

[System.Serializable]
public class Scene1 : MonoBehaviour
{
    public float waitTime;
    public float prefsCreated;
    public float music;
    public bool canEnter;
    // Use this for initialization
    public virtual void Start ()
    {


        PlayerPrefs.SetFloat("musicPlaying",1);
        Time.timeScale = 1;
        music = PlayerPrefs.GetFloat("music");
        prefsCreated = PlayerPrefs.GetFloat("prefsCreated");
        // prefsCreated is set to 1 inside this block, so the defaults are written only once and
        // later runs keep saved progress.
        if (prefsCreated != 1)
        {
			Debug.Log ("Set Original Prefernces");
            //ORIGINAL PREFERENCES
            PlayerPrefs.SetFloat("attack1", 2);
            PlayerPrefs.SetFloat("shoot1", 2);
            PlayerPrefs.SetFloat("defense1", 2);
            PlayerPrefs.SetFloat("run1", 2);
            PlayerPrefs.SetFloat("level1", 1);
            PlayerPrefs.SetFloat("skillPoints1", 0);
            PlayerPrefs.SetFloat("experience1", 0);
            PlayerPrefs.SetFloat("attack2", 3);
            PlayerPrefs.SetFloat("shoot2", 2);
            PlayerPrefs.SetFloat("defense2", 2);
            PlayerPrefs.SetFloat("run2", 1);
            PlayerPrefs.SetFloat("level2", 1);
            PlayerPrefs.SetFloat("skillPoints2", 0);
            PlayerPrefs.SetFloat("experience2", 0);
            PlayerPrefs.SetFloat("attack3", 2);
            PlayerPrefs.SetFloat("shoot3", 2);
            PlayerPrefs.SetFloat("defense3", 1);
            PlayerPrefs.SetFloat("run3", 3);
            PlayerPrefs.SetFloat("level3", 1);
            PlayerPrefs.SetFloat("skillPoints3", 0);
            PlayerPrefs.SetFloat("experience3", 0);
            PlayerPrefs.SetFloat("levelsUnlocked", 1);
            PlayerPrefs.SetFloat("musicPlaying", 0);
            PlayerPrefs.SetFloat("prefsCreated",1);
            PlayerPrefs.SetFloat("music", 0.8f);
            PlayerPrefs.SetFloat("SFX", 0.5f);
            PlayerPrefs.SetFloat("EI", 0);
            PlayerPrefs.SetFloat("rum", 0);
            PlayerPrefs.SetFloat("ammo", 0);
        }


        // Cleared on every start, so a character must be chosen again. With 0, Attack reads no
        // skills and SkillPoints reads no points.
        PlayerPrefs.SetFloat("player1", 0);
        PlayerPrefs.SetFloat("player2", 0);
        PlayerPrefs.SetFloat("musicPlaying",0);
        StartCoroutine (Logo());
    }
        public virtual void  Update () {
        if (canEnter == true)
            if (Input.GetButtonDown("Roll") || Input.GetButtonDown("Enter") || Input.GetButtonDown ("Start"))
                SceneManager.LoadScene("Logo");
    }
    
        public virtual IEnumerator Logo() {
        // Input can skip the wait only after these 0.2 s, through canEnter.
        yield return new WaitForSeconds (0.2f);
        canEnter = true;
        yield return new WaitForSeconds (waitTime);
        SceneManager.LoadScene("Logo");

    }
}
