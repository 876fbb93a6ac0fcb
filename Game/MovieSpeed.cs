/*
 * Plays a MovieTexture with its audio routed through an AudioSource whose pitch is set to Speed.
 */
using UnityEngine;

public class MovieSpeed : MonoBehaviour {

	public MovieTexture myMovieTex;
	public AudioSource myAudioSource;

	public float Speed = 5f;
	// Use this for initialization
	void Start () {
		myAudioSource.clip = myMovieTex.audioClip;
		myAudioSource.pitch = Speed;

		myMovieTex.Play ();
		myAudioSource.Play ();
	}
}
