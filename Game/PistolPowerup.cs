/*
 * A pistol pickup: when a collider tagged Player or Player2 enters its trigger, it grants the
 * powerup to that object, plays the pickup sound and removes itself. The saved ammo pref records
 * whether any pickup has been collected before. Only a pickup made while it is 0 shows the
 * tutorial.
 */
using UnityEngine;

[System.Serializable]
public class PistolPowerup : MonoBehaviour
{
    private GameObject SFX;
    private float ammo;
    private GameObject powerupTutorial;
    // Use this for initialization
    public virtual void Start () {
        powerupTutorial = GameObject.FindGameObjectWithTag ("PistolTutorial");
        SFX = GameObject.FindGameObjectWithTag("SFX");

    }

    public virtual void OnTriggerEnter (Collider other) {
        if (other.gameObject.tag == "Player" || other.gameObject.tag == "Player2")
        {
            ammo = PlayerPrefs.GetFloat("ammo");
            // Scene1 writes ammo as 0 when it creates the default prefs, and this block sets it to
            // 1, so the tutorial appears once per save.
            if (ammo == 0)
            {
                powerupTutorial.SendMessage("Tutorial", null, SendMessageOptions.DontRequireReceiver);
                PlayerPrefs.SetFloat("ammo",1);
            }
            PlayerPrefs.SetFloat("ammo", 1);
            // Both spellings are sent: Attack defines pistolPowerup, and DontRequireReceiver lets
            // a message with no receiver pass silently.
            other.SendMessage("pistolPowerup", null, SendMessageOptions.DontRequireReceiver);
            other.SendMessage("PistolPowerup", null, SendMessageOptions.DontRequireReceiver);
            SFX.SendMessage("PistolPowerup",null, SendMessageOptions.DontRequireReceiver);
            Destroy(gameObject);
        }
    }
}
