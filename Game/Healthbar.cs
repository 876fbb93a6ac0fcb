/*
 * Each frame copies health from PlayerHeath and the shot meter from Attack onto two scrollbars.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class Healthbar : MonoBehaviour
{
    public float health;
    public float maxhealth;
    public Scrollbar rr;
    public float reload;
    public GameObject fill;
    public Scrollbar Reloadbar;
    public PlayerHeath targetScript;
    public Attack targetScript2;

    public virtual void Update()
    {
        this.health = this.targetScript.health;
        this.maxhealth = this.targetScript.maxhealth;
        if (this.health == this.maxhealth)
        {
            this.rr.size = 1;
        }

        if (!(this.health >= this.maxhealth))
        {
            // A partial value is drawn 0.1 short, so 10 of 20 health gives 0.4.
            this.rr.size = this.health / this.maxhealth - 0.1f;
        }

        if (!(this.health > 0))
        {
            // Hides the fill at zero health, and nothing here shows it again.
            this.fill.SetActive(false);
        }

        this.reload = this.targetScript2.shootbar;
        if (!(this.reload >= 100))
        {
            // shootbar is read on a 0 to 100 scale, so 50 gives 0.4 and 100 gives 1.
            this.Reloadbar.size = this.reload / 100 - 0.1f;
        }

        if (!(this.reload < 100))
        {
            this.Reloadbar.size = this.reload / 100;
        }
    }
}
