using UnityEngine;
using UnityEngine.SceneManagement;

[System.Serializable]

//Derived from MonoBehaviour
public class MusicController: MonoBehaviour
{
    public GameObject music;
    public float musicPlaying;
    
    //Runs once on the first frame of the scene
    public virtual void Start()
    {
        // 0 means music must start here. Storing 1 keeps later scenes from activating a second
        // copy.
        musicPlaying = PlayerPrefs.GetFloat("musicPlaying"); 
        if(musicPlaying == 0)
        {
            this.music.SetActive(true);
            musicPlaying = 1;
            PlayerPrefs.SetFloat("musicPlaying", musicPlaying);
        }
    }
}
