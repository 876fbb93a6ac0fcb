/*
 * Opens the pause menu: Start, Return or Escape freezes time, tells the heroes to pause, loads the
 * Pause scene on top and hides scene. Once time scale is back at 1, which the pause menu's resume
 * sets, scene is shown again.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

[System.Serializable]

//Derived from MonoBehaviour
public class Pause: MonoBehaviour
{
    public bool paused;
    public GameObject scene;

    private float players;
    private float firstPlayer;
    private GameObject Hero;
    private GameObject Hero2;
    
    public virtual void Start()
    {
        players = PlayerPrefs.GetFloat("players");
        firstPlayer = PlayerPrefs.GetFloat("firstPlayer");
        // Hero is looked up only when two players play or the single player is the first. Hero2 is
        // looked up likewise for the second.
        if(players == 2 || firstPlayer == 1)
            Hero = GameObject.FindGameObjectWithTag("Player");
        if(players == 2 || firstPlayer == 2)
            Hero2 = GameObject.FindGameObjectWithTag("Player2");
    }

    //Updates once per frame
    public virtual void Update()
    {
        if((Input.GetButtonDown("Start") == true && paused == false && Time.timeScale == 1) || (Input.GetKeyDown(KeyCode.Return) == true && paused == false && Time.timeScale == 1) || (Input.GetKeyDown(KeyCode.Escape) == true && paused == false && Time.timeScale == 1))
        {
            paused = true;
            pause();
        }
        if(Time.timeScale == 1)
        {
            paused = false;
            scene.SetActive(true);
        }
    }
    public virtual void pause()
    {
        GameObject MainCamera = GameObject.FindGameObjectWithTag("MainCamera");
        float valx = MainCamera.transform.position.x;
        // Moves this object to the camera's x, keeping its own y and z.
        Vector3 newPos = transform.position;
        newPos.x = valx;
        transform.position = newPos;
        if(players == 2 || firstPlayer == 1)
            Hero.SendMessage("pause", null, SendMessageOptions.DontRequireReceiver);
        if(players == 2 || firstPlayer == 2)
            Hero2.SendMessage("pause", null, SendMessageOptions.DontRequireReceiver);
        // Setting the scale to 0 before the check in Update stops that check from reactivating
        // scene in this same frame.
        Time.timeScale = 0f;
        SceneManager.LoadSceneAsync("Pause", LoadSceneMode.Additive);
        scene.SetActive(false);
    }
}
