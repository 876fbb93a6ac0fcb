/*
 * A missile hazard picks top or bottom at random and plays that animation after 1 second. After
 * 0.8 seconds more it turns on its first child and its collider, and 1 second after that it
 * destroys itself. While the collider is on, a collider tagged Player or Player2 that enters it
 * makes this object send ApplyDamage with damage to the matching player object found in Start.
 */
using System;
using UnityEngine;
[Serializable]
public class MechMissile : MonoBehaviour
{
    public GameObject player1;
    public GameObject player2;
    public float damage;
    private float players;
    private float firstPlayer;
    public Collider collide;
    public bool top;
    public Animator anim;

    public virtual void Start()
    {
        collide = (Collider) GetComponent(typeof(Collider));
        anim = (Animator) GetComponent(typeof(Animator));
        StartCoroutine(Missle());
        players = PlayerPrefs.GetFloat("players");
        firstPlayer = PlayerPrefs.GetFloat("firstPlayer");
        if (players == 2 || firstPlayer == 1) player1 = GameObject.FindGameObjectWithTag("Player");
        if (players == 2 || firstPlayer == 2) player2 = GameObject.FindGameObjectWithTag("Player2");
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player") player1.SendMessage("ApplyDamage", damage, SendMessageOptions.DontRequireReceiver);
        if (other.tag == "Player2") player2.SendMessage("ApplyDamage", damage, SendMessageOptions.DontRequireReceiver);
    }

    public virtual System.Collections.IEnumerator Missle()
    {
        // Random.value below 0.5 chooses top, so each side has an even chance.
        if (!(UnityEngine.Random.value >= 0.5f)) top = true;
        else top = false;
        yield return new WaitForSeconds(1);
        if (top) anim.Play("top");
        else anim.Play("bottom");
        yield return new WaitForSeconds(0.8f);
        transform.GetChild(0).transform.gameObject.SetActive(true);
        collide.enabled = true;
        yield return new WaitForSeconds(1);
        UnityEngine.Object.Destroy(gameObject);
    }
}
