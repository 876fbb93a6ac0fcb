/*
 * Plays the menu sounds Click, Enter and Error once on this object's AudioSource. The volume comes
 * from the SFX pref, refreshed every frame and every physics step.
 */
using UnityEngine;

[System.Serializable]
public class SFX2 : MonoBehaviour
{
    public AudioClip Click1,Enter1,Error1;
    public float volume;
    // Update is called once per frame
    public virtual void Update (){
        volume = PlayerPrefs.GetFloat("SFX"); 
    }
    public virtual void FixedUpdate (){
        volume = PlayerPrefs.GetFloat("SFX"); 
    }
    public virtual void  Click () {
        GetComponent<AudioSource>().PlayOneShot(Click1,volume);
    }
    public virtual void  Enter () {
        GetComponent<AudioSource>().PlayOneShot(Enter1,volume);
    }
    public virtual void  Error () {
        GetComponent<AudioSource>().PlayOneShot(Error1,volume);
    }
    
}
