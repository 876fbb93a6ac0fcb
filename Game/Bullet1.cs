/*
 * Short-lived projectile that stays on the hero's depth plane and removes itself after bulletTimer
 * seconds or on touching anything not tagged Enemy.
 */
using UnityEngine;

[System.Serializable]
public class Bullet1 : MonoBehaviour
{
    public float bulletTimer;
    public Vector3 heroposition;

    public Bullet1()
    {
        this.bulletTimer = 0.25f;
    }

    public virtual void Start()
    {
        // Captured once, so later changes to the hero's depth do not affect bullets already in
        // flight.
        this.heroposition = GameObject.Find("Hero").transform.position;
        this.StartCoroutine(this.Wait());
    }

    public virtual void Update()
    {
        Vector3 position = this.transform.position;
        position.z = this.heroposition.z;
        transform.position = position;
    }

    public virtual void OnCollisionEnter(Collision Hit3)
    {
        // Enemy contacts leave the bullet alive, and only the timer then ends it.
        if (Hit3.gameObject.tag != "Enemy")
        {
            MonoBehaviour.print("Bullet collided with " + Hit3.gameObject.name);
            UnityEngine.Object.Destroy(this.gameObject);
        }
    }

    public virtual System.Collections.IEnumerator Wait()
    {
        yield return new WaitForSeconds(this.bulletTimer);
        UnityEngine.Object.Destroy(this.gameObject);
    }
}
