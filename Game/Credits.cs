/*
 * Shows the credits. After 5 seconds, Roll, Enter or Start loads the Logo scene. If none is
 * pressed, zScene1 loads waitTime seconds later, which is 60 seconds by default.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
[Serializable]
public class Credits : MonoBehaviour
{
    public float waitTime;
    public float prefsCreated;
    public float music;
    public bool canEnter;
    public Credits() => waitTime = 60;

    public virtual void Start() => StartCoroutine(Logo());

    public virtual void Update()
    {
        if (canEnter == true)
            if (Input.GetButtonDown("Roll") || Input.GetButtonDown("Enter") || Input.GetButtonDown("Start")) SceneManager.LoadScene("Logo");
    }

    public virtual System.Collections.IEnumerator Logo()
    {
        yield return new WaitForSeconds(5);
        canEnter = true;
        yield return new WaitForSeconds(waitTime);
        SceneManager.LoadScene("zScene1");
    }
}
