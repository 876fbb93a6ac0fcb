/*
 * Plays the clip already assigned to this object's AudioSource once, at the saved SFX volume, when
 * the object starts.
 */
using System;
using UnityEngine;

[System.Serializable]
public class SingleSFX : MonoBehaviour
{
    public float volume;
    public AudioSource myAudio;
    public AudioClip sound1;

    // Start is called before the first frame update
    public virtual void Start()
    {
        myAudio = (AudioSource)gameObject.GetComponent(typeof(AudioSource));
        sound1 = myAudio.clip;
        volume = PlayerPrefs.GetFloat("SFX");
        GetComponent<AudioSource>().PlayOneShot(sound1, volume);
    }
}
