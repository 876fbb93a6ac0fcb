using UnityEngine;
using UnityEngine.SceneManagement;

[System.Serializable]

//Derived from MonoBehaviour
public class Music: MonoBehaviour
{
    public AudioSource music;
    public float volume;
    
    //Runs once on the first frame of the scene
    public virtual void Start()
    {
        // Read again every frame so a changed volume setting takes effect at once. A missing key
        // gives 0, which is silent.
        volume = PlayerPrefs.GetFloat("music");
        music = this.GetComponent<AudioSource>();
        music.volume = volume;
    }
    
    //Updates once per frame
    public virtual void Update()
    {
        volume = PlayerPrefs.GetFloat("music");
        music.volume = volume;
    }
}
