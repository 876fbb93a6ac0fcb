using UnityEngine;

[System.Serializable]
public class TimeScale : MonoBehaviour
{
    // Use this for initialization
    public virtual void Start () {
        // Time.timeScale is static and survives scene loads, so a slowdown left by hitLag would
        // otherwise carry into this scene.
        Time.timeScale = 1;
    }
}
