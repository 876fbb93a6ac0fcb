/*
 * Mirrors the Experience component's progress onto a scrollbar each frame.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class ExpBar : MonoBehaviour
{
    public float experience;
    public float neededExp;
    public Scrollbar ro;
    public Experience targetScript;

    public virtual void Update()
    {
        this.experience = this.targetScript.experience;
        this.neededExp = this.targetScript.neededExp;
        if (!(this.experience >= this.neededExp))
        {
            // Below the goal the bar is drawn 0.1 short, so 30 of 60 gives 0.4. At or past the
            // goal it shows the full ratio.
            this.ro.size = this.experience / this.neededExp - 0.1f;
        }

        if (!(this.experience < this.neededExp))
        {
            this.ro.size = this.experience / this.neededExp;
        }
    }
}
