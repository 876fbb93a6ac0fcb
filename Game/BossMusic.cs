/*
 * Switches between the level music and the boss music every frame, copying bossEnabled from the
 * EndWall component on the object tagged Respawn, which Start finds once. When nonlooping is set,
 * the first frame with the boss enabled starts nextTrack, which later hands over from bossMusic to
 * bossMusic2.
 */
using System;
using UnityEngine;
[Serializable]
public class BossMusic : MonoBehaviour
{
    public GameObject levelMusic;
    public GameObject bossMusic;
    public GameObject bossMusic2;
    public bool bossEnabled;
    public bool nonlooping;
    private GameObject bossWall;
    private bool nextTrackStarted;

    public virtual void Start() => bossWall = GameObject.FindGameObjectWithTag("Respawn");

    public virtual void Update()
    {
        // Start must already have found the Respawn-tagged object, because this lookup runs every
        // frame.
        EndWall endWall = (EndWall) bossWall.GetComponent(typeof(EndWall));
        bossEnabled = endWall.bossEnabled;
        if (!bossEnabled) levelMusic.SetActive(true);
        else
            levelMusic.SetActive(false);

        if (bossEnabled)
        {
            // Once nextTrack has brought in bossMusic2, bossMusic stays off.
            bossMusic.SetActive(!(nonlooping && bossMusic2.activeSelf));
            if (nonlooping && !nextTrackStarted)
            {
                // The flag is set before the coroutine starts and is never cleared, so the
                // 58-second timer runs only once per object, even if the boss is disabled and
                // enabled again.
                nextTrackStarted = true;
                StartCoroutine(nextTrack());
            }
        }
        else
            bossMusic.SetActive(false);
    }

    /// <summary>
    /// After 58 seconds, bossMusic is replaced by bossMusic2. This starts once, when nonlooping is
    /// set.
    /// </summary>
    public virtual System.Collections.IEnumerator nextTrack()
    {
        yield return new WaitForSeconds(58);
        bossMusic.SetActive(false);
        bossMusic2.SetActive(true);
    }
}
