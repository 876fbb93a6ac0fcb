/*
 * Survives scene loads, then destroys itself on the first frame the saved musicPlaying value is
 * zero or missing.
 */
using UnityEngine;

public class DestroyOnLand : MonoBehaviour
{
    public float musicPlaying;

    public void Awake () 
    {
        DontDestroyOnLoad(transform.gameObject);
    }

    public void Update ()
    {
        musicPlaying = PlayerPrefs.GetFloat("musicPlaying");
        if (musicPlaying == 0)
            Destroy(gameObject);
    }
}
