/*
 * Turns a bullet collision into damage messages on this object. A "Bullet" hit sends the
 * player-one messages and a "Bullet2" hit the player-two ones, and the bullet is destroyed in both
 * cases.
 */
using UnityEngine;


[System.Serializable]
public class BulletAlter : MonoBehaviour
{
    public float damage;
    void OnCollisionEnter(Collision other)
    {
        

        if (other.gameObject.tag == "Bullet")
        {
            
            // DontRequireReceiver lets any component here take these; GolemHealth's PistolDamage
            // uses its own copied stat.
            gameObject.SendMessage("HitDamage3", damage, SendMessageOptions.DontRequireReceiver);
            gameObject.SendMessage("Flash", SendMessageOptions.DontRequireReceiver);
            gameObject.SendMessage("PistolDamage", damage, SendMessageOptions.DontRequireReceiver);
            Destroy(other.gameObject);
        }

        if (other.gameObject.tag == "Bullet2")
        {
            gameObject.SendMessage("HitDamage32", damage, SendMessageOptions.DontRequireReceiver);
            gameObject.SendMessage("Flash", SendMessageOptions.DontRequireReceiver);
            gameObject.SendMessage("PistolDamage2", damage, SendMessageOptions.DontRequireReceiver);
            Destroy(other.gameObject);
        }
    }
}
