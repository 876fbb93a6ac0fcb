/*
 * Shows the logo for time seconds, 3 by default, then loads Title. Pressing Roll, Enter or Start
 * skips straight to Title.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

[System.Serializable]

//Derived from MonoBehaviour
public class Logo: MonoBehaviour
{
    public float time;
    
    public Logo()
    {
        this.time = 3;
    }

    public virtual void Start()
    {
        StartCoroutine(Load());
    }
    
	//Updates once per frame
    public virtual void Update()
    {
        if(Input.GetButtonDown("Roll") || Input.GetButtonDown("Enter") || Input.GetButtonDown("Start"))
            SceneManager.LoadScene("Title");
    }
    public virtual IEnumerator Load()
    {
		// WaitForSeconds counts scaled time, so a time scale of 0 would stall this wait.
		yield return new  WaitForSeconds(time);
		SceneManager.LoadScene("Title");
    }
}
