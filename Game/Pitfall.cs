/*
 * Damages a player that enters this trigger by the damage amount, through an ApplyDamage message.
 * Start finds each player only when the prefs include that player: both when players is 2,
 * otherwise only the one named by firstPlayer.
 */
using UnityEngine;

[System.Serializable]
public class Pitfall : MonoBehaviour
{
    public GameObject player1,player2;
    public float damage;
   float players;
   float firstPlayer;
    // Use this for initialization
    public virtual void Start () {
        players = PlayerPrefs.GetFloat("players");
        firstPlayer = PlayerPrefs.GetFloat("firstPlayer");
        if (players == 2 || firstPlayer == 1)
        player1 = GameObject.FindGameObjectWithTag("Player");
        if (players == 2 || firstPlayer == 2)
        player2 = GameObject.FindGameObjectWithTag("Player2");
    }
    public virtual void OnTriggerEnter (Collider other ){
        Debug.Log ("COLLISION");
        // The message goes to the object found by tag in Start, not to the collider that entered.
        if(other.tag == "Player")
        player1.SendMessage("ApplyDamage", damage, SendMessageOptions.DontRequireReceiver);
        if(other.tag == "Player2")
        player2.SendMessage("ApplyDamage", damage, SendMessageOptions.DontRequireReceiver);

    }
}
