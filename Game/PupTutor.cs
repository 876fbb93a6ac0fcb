/*
 * Shows a tutorial panel while the game is nearly frozen, then lets play resume. Tutorial pauses
 * the heroes, lowers the time scale, shows the panel and starts wait. After about time real
 * seconds, wait sets waited and shows the continue text. Update then takes any key or Roll2,
 * resumes the heroes, restores time scale and destroys this object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]

//Derived from MonoBehaviour
public class PupTutor: MonoBehaviour
{
    private GameObject Hero;
    private GameObject Hero2;
    private float players;
    private float firstPlayer;
    public GameObject tutorial;
    public GameObject continueText;
	public bool waited = false;
	public float time;
	
	public PupTutor()
	{
		this.time = 2;
	}
	
	public virtual void Start()
	{
        players = PlayerPrefs.GetFloat("players");
        firstPlayer = PlayerPrefs.GetFloat("firstPlayer");
        if(players == 2 || firstPlayer == 1)
            Hero = GameObject.FindGameObjectWithTag("Player");
        if(players == 2 || firstPlayer == 2)
            Hero2 = GameObject.FindGameObjectWithTag("Player2");
	}
	
	public virtual void Update()
	{
        if((Input.anyKey == true && waited == true) || (Input.GetButton("Roll2") == true && waited == true))
        {
            if(players == 2 || firstPlayer == 1)
                Hero.SendMessage("resume", null, SendMessageOptions.DontRequireReceiver);
            if(players == 2 || firstPlayer == 2)
                Hero2.SendMessage("resume", null, SendMessageOptions.DontRequireReceiver);
            Time.timeScale = 1;
            Object.Destroy(gameObject);
        }
    }
    
    public virtual void Tutorial()
    {
        if(players == 2 || firstPlayer == 1)
            Hero.SendMessage("pause", null, SendMessageOptions.DontRequireReceiver);
        if(players == 2 || firstPlayer == 2)
            Hero2.SendMessage("pause", null, SendMessageOptions.DontRequireReceiver);
        // A tiny nonzero scale, rather than 0, keeps scaled time moving, so the WaitForSeconds in
        // wait can still finish.
        Time.timeScale = 0.0000001f;
        tutorial.SetActive(true);
        StartCoroutine(wait());
    }
    
    public virtual IEnumerator wait()
    {
            // Multiplying by the time scale converts real seconds to scaled ones: 2 × 0.0000001 =
            // 0.0000002 scaled seconds, which pass in about 2 real seconds.
            yield return new  WaitForSeconds(time * Time.timeScale);
            waited = true;
            continueText.SetActive(true);
    }
}
