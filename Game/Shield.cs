/*
 * Spawns a shield on this hero while the L2 trigger is held, choosing the left or right prefab
 * from Flip's facing. After shieldBreak, shielding is locked out for brokenTime seconds.
 */
using UnityEngine;

[System.Serializable]
public class Shield : MonoBehaviour
{
    public Transform rightShield;
    public Transform leftShield;
    public bool shieldOn;
    public bool facingRight;
    public bool broken;
    public float brokenTime;
    public GameObject shieldIndicator;
    public Flip targetScript;

    public Shield()
    {
        this.brokenTime = 4;
    }

    public virtual void Update()
    {
        this.facingRight = this.targetScript.facingRight;
        float trigger = Input.GetAxisRaw("L2");
        // shieldOn stays true while the trigger is held, so one press spawns only one shield.
        if (!(trigger <= 0) && !this.shieldOn && this.facingRight == true && !this.broken)
        {
            this.shieldOn = true;
            Transform rightInstance = UnityEngine.Object.Instantiate(this.rightShield, this.transform.position, this.transform.rotation);
            // Parenting makes the shield follow the hero, and destroyShield later finds it by this
            // parent.
            rightInstance.transform.parent = this.gameObject.transform;
        }

        if (!(trigger <= 0) && !this.shieldOn && !this.facingRight && !this.broken)
        {
            this.shieldOn = true;
            Transform leftInstance = UnityEngine.Object.Instantiate(this.leftShield, this.transform.position, this.transform.rotation);
            leftInstance.transform.parent = this.gameObject.transform;
        }

        if (!(trigger > 0))
        {
            // Releasing the trigger re-arms spawning but does not remove the existing shield.
            this.shieldOn = false;
        }
    }

    public virtual System.Collections.IEnumerator shieldBreak()
    {
        this.broken = true;
        this.shieldIndicator.SetActive(true);
        this.shieldOn = false;
        // Because shieldOn is cleared here, a trigger still held when the lockout ends spawns a
        // new shield at once.
        this.destroyShield();
        yield return new WaitForSeconds(this.brokenTime);
        this.broken = false;
        this.shieldIndicator.SetActive(false);
    }

    public virtual void destroyShield()
    {
        // Removes this hero's own shields, the Shield-tagged objects parented to it.
        GameObject[] shields = GameObject.FindGameObjectsWithTag("Shield");
        for (int i = 0; i < shields.Length; ++i)
        {
            if (shields[i].transform.parent == this.transform)
            {
                UnityEngine.Object.Destroy(shields[i]);
            }
        }
    }
}
