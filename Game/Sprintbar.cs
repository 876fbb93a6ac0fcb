/*
 * Shows movement's sprint value, on a 0 to 100 scale, as the scrollbar size, so 50 gives 0.5.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class Sprintbar : MonoBehaviour
{
    public float sprint;
    public Scrollbar se;
    public movement targetScript;

    public virtual void Update()
    {
        this.sprint = this.targetScript.sprint;
        this.se.size = this.sprint / 100;
    }
}
