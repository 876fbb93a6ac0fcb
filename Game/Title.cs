using UnityEngine;
using UnityEngine.SceneManagement;

using System.Collections;

[System.Serializable]
public class Title : MonoBehaviour
{
    private GameObject SFX;
    // Use this for initialization
    public virtual void Start (){
        // Load sends to this object without a null check, so a tagged "SFX" object must exist in
        // the scene.
        SFX = GameObject.FindGameObjectWithTag("SFX");
    }
    // Update is called once per frame
    public virtual void Update ()
    {
        // Keyboard buttons and joystick 1 make player 1 the first player. Pitfall reads
        // "firstPlayer" to decide which players to look up.
        if (Input.GetButtonDown ("Roll") || Input.GetButtonDown("Slash") || Input.GetButtonDown("Stab") || Input.GetButtonDown("Shoot") || (Input.GetKeyDown("joystick 1 button 7")) || (Input.GetKeyDown("joystick 1 button 9")))
        {
            PlayerPrefs.SetFloat("firstPlayer", 1);
            StartCoroutine(Load());
        }
        // If both groups are pressed in the same frame, the first group wins.
        else if (Input.GetButtonDown("Enter") || Input.GetKeyDown("joystick 2 button 0") || Input.GetKeyDown("joystick 2 button 1") || Input.GetKeyDown("joystick 2 button 2") || Input.GetKeyDown("joystick 2 button 3")
            || Input.GetKeyDown("joystick 2 button 16")
            || Input.GetKeyDown("joystick 2 button 17")
            || Input.GetKeyDown("joystick 2 button 18")
            || Input.GetKeyDown("joystick 2 button 19") || (Input.GetKeyDown("joystick 2 button 7")) || (Input.GetKeyDown("joystick 2 button 9")))
        {
            PlayerPrefs.SetFloat("firstPlayer", 2);
            StartCoroutine(Load());
        }
    
    }
    public virtual IEnumerator Load(){
        // Update stops, so a later press neither restarts Load nor changes firstPlayer.
        enabled = false;
        SFX.SendMessage("Enter", null, SendMessageOptions.DontRequireReceiver);
        // The half-second delay lets the Enter sound start before the scene changes.
        yield return new WaitForSeconds (0.5f);
        SceneManager.LoadScene("PlayerSelect");
    }
}
