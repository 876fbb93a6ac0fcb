/*
 * Counts seconds without input and logs a message once the count passes resetTime, 15 by default.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

[System.Serializable]

//Derived from MonoBehaviour
public class Restart: MonoBehaviour
{
    public float timer;
    public float resetTime;
    
    public Restart()
    {
        resetTime = 15;
    }
    
    //Updates once per frame
    public virtual void Update()
    {
        // Moving the axis alone resets the timer, but tick still runs afterwards, so timer ends at
        // this frame's deltaTime rather than 0.
        if(Input.GetAxis("Vertical") > 0.01f || Input.GetAxis("Vertical") < -0.01f)
            resetTimer();
        if(Input.anyKeyDown)
            resetTimer();
        else
            tick();
        if(timer > resetTime)
            Debug.Log("No input detected");
    }
    public virtual void resetTimer()
    {
        timer = 0;
    }
    public virtual void tick()
    {
        timer += Time.deltaTime;
    }
}
