/*
 * Drives the pause menu. The highlighted row, shown by which ind object is active, picks resume,
 * controls, level select, erase save or quit. Three flags, controlsup, erase and disclaimer, mark
 * the open overlay. Update checks input against them, then shows each overlay whose flag is set,
 * and shows menuText only when none is set. Resuming restores the heroes and time scale and
 * destroys the pause menu object.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

[System.Serializable]

//Derived from MonoBehaviour
public class Resume: MonoBehaviour
{
    public GameObject pausemenu;
    public float rowNumber;
    public GameObject ind1;
    public GameObject ind2;
    public GameObject ind3;
    public GameObject ind4;
    public GameObject ind5;
    public GameObject ind6;
    public GameObject ind7;
    public GameObject quitting;
    public GameObject menuText;
    public GameObject controls;
    public GameObject eraseDisclaim;
    public bool disclaimer = false;
    public bool controlsup = false;
    public bool erase = false;
    private float players;
    private float firstPlayer;
    private GameObject Hero;
    private GameObject Hero2;
    private GameObject SFX;
    
    public virtual void Start()
    {
        SFX = GameObject.FindGameObjectWithTag("SFX");
        players = PlayerPrefs.GetFloat("players");
        firstPlayer = PlayerPrefs.GetFloat("firstPlayer");
        // Heroes are found under the same players and firstPlayer rules Pause uses, so resume
        // reaches the heroes that were paused.
        if(players == 2 || firstPlayer == 1)
            Hero = GameObject.FindGameObjectWithTag("Player");
        if(players == 2 || firstPlayer == 2)
            Hero2 = GameObject.FindGameObjectWithTag("Player2");
    }
    
    //Updates once per frame
    public virtual void Update()
    {
        // menuText is active only if no overlay was open at the end of the last frame, so Start,
        // Back or Shoot resume only from the plain menu.
        if(menuText.activeInHierarchy == true)
            if(Input.GetButtonDown("Start") == true || Input.GetButtonDown("Back") == true || Input.GetButtonDown("Shoot") == true)
                resume();
        if(controlsup == true)
            if(Input.GetButtonDown("Enter") || Input.GetButtonDown("Roll") || Input.GetButtonDown("Back") || Input.GetButtonDown("Shoot"))
                controlsup = false;
        if((disclaimer == false && controlsup == false) && erase == false)
        {
            if((Input.GetButtonDown("Enter") && ind1.activeInHierarchy == true) || (Input.GetButtonDown("Roll") && ind1.activeInHierarchy == true))
                resume();
            // Requiring controls to be inactive stops the key that just closed the controls screen
            // from reopening it, because controls is still active from last frame at this point.
            if((Input.GetButtonDown("Enter") && ind4.activeInHierarchy == true && controls.activeInHierarchy == false) || (Input.GetButtonDown("Roll") && ind4.activeInHierarchy == true && controls.activeInHierarchy == false))
                controlsup = true;
            if((Input.GetButtonDown("Enter") && ind5.activeInHierarchy == true) || (Input.GetButtonDown("Roll") && ind5.activeInHierarchy == true))
                levelSelect();
        }
        if(disclaimer == true)
            quitting.SetActive(true);
        else
            quitting.SetActive(false);
        if(controlsup == true)
            controls.SetActive(true);
        else
            controls.SetActive(false);	
        if(erase == true)
            eraseDisclaim.SetActive(true);
        else
            eraseDisclaim.SetActive(false);
        if(disclaimer == false && controlsup == false && erase == false)
            menuText.SetActive(true);
        else
            menuText.SetActive(false);
        if((erase == true && Input.GetButtonDown("Shoot")) || (erase == true && Input.GetButtonDown("Back")))
        {
            Debug.Log("back button");
            erase = false;
        }
        // This confirm check runs before the ind6 line opens the prompt, so the Enter or Roll that
        // opens it cannot also confirm it in the same frame.
        if((erase == true && Input.GetButtonDown("Roll")) || (erase == true && Input.GetButtonDown("Enter")))
        	resetSave();
        if((Input.GetButtonDown("Enter") && ind6.activeInHierarchy == true && erase == false) || (Input.GetButtonDown("Roll") && ind6.activeInHierarchy == true && erase == false))
            erase = true;
        if((disclaimer == true && Input.GetButtonDown("Shoot")) || (disclaimer == true && Input.GetButtonDown("Back")))
        {
            Debug.Log("back button");
            disclaimer = false;
        }
        // The quit prompt uses the same order: confirmation is checked before the ind7 press can
        // open it.
        if((disclaimer == true && Input.GetButtonDown("Roll")) || (disclaimer == true && Input.GetButtonDown("Enter")))
        {
            Debug.Log("QUIT");
            Application.Quit();
        }
        if((Input.GetButtonDown("Enter") && ind7.activeInHierarchy == true && disclaimer == false) || (Input.GetButtonDown("Roll") && ind7.activeInHierarchy == true && disclaimer == false))
            disclaimer = true;
    }
    
    //Unpauses the game
    public virtual void resume()
    {
		pause();
        // Zeroing musicPlaying makes the next MusicController to start activate its music object
        // again.
        PlayerPrefs.SetFloat("musicPlaying",0);
    }
    
    //Starts the level over
    public virtual void restartScene()
    {
        // Time scale is global and survives scene loads, so it goes back to 1 before loading or
        // the new scene would start frozen.
        Time.timeScale = 1;
        string scene = SceneManager.GetActiveScene().name;
        SceneManager.LoadScene(scene);
    }
    
    //Goes back to level select
    public virtual void levelSelect()
    {
        Time.timeScale = 1;
        SceneManager.LoadScene("LevelSelect");
    }
    
    public virtual void resetSave()
    {
        // Resets musicPlaying and prefsCreated to 0, then returns to zScene1 at normal time scale.
        PlayerPrefs.SetFloat("musicPlaying", 0);
        PlayerPrefs.SetFloat("prefsCreated", 0);
    	Time.timeScale = 1;
		SceneManager.LoadScene("zScene1");
	}
	
	//Resumes the heroes, restores time and closes the pause menu
	public virtual void pause()
	{
        if(players == 2 || firstPlayer == 1)
            Hero.SendMessage("resume", null, SendMessageOptions.DontRequireReceiver);
        if(players == 2 || firstPlayer == 2)
            Hero2.SendMessage("resume", null, SendMessageOptions.DontRequireReceiver);
        Time.timeScale = 1;
        Object.Destroy(pausemenu);
	}
}
