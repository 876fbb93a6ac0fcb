using UnityEngine;
using System.Collections;

[System.Serializable]
public class HealthDrop : MonoBehaviour
{
	//Volume//
	private float volume;//SFX//

    //Variables that hold the audio//
    private AudioSource myAudio;//attach//
    private AudioClip sound1;//clip//
	
	public void Start ()
	{
		//fetch PP//
		volume = PlayerPrefs.GetFloat ("SFX");

		//fetch audio and clip//
		myAudio = (AudioSource)gameObject.GetComponent (typeof(AudioSource));
		// The clip comes from the attached AudioSource, so a source without a clip plays nothing.
		sound1 = myAudio.clip;
		
		//PlayerPrefs//
		volume = PlayerPrefs.GetFloat ("SFX");
	}
	
	//if the player collides with the item//
	public IEnumerator OnTriggerEnter (Collider other)
	{
		// Colliders are disabled before the wait so the item cannot heal twice during its 1.5 s
		// lifetime.
		if (other.gameObject.tag == "Player" || other.gameObject.tag == "Player2") {

			//heal the player script//
			other.SendMessage ("healthPowerup", null, SendMessageOptions.DontRequireReceiver);
            
            //disable colliders and sprite of the meat, play sound//
            BoxCollider[] myColliders = gameObject.GetComponents<BoxCollider> ();
				foreach (BoxCollider colliders in myColliders) {
					colliders.enabled = false;
				}
				GetComponent<SpriteRenderer> ().enabled = false;
				// Volume is the saved "SFX" value, which reads as 0 if it was never saved.
				GetComponent<AudioSource> ().PlayOneShot (sound1, volume);
				
				//Delay destruction of object//
				yield return new WaitForSeconds (1.5f);
				
				Destroy (gameObject);
		}
    }
}
