/*
 * Places the object distance units (5 by default) to the right of the Pause-tagged object,
 * changing only x: with that object at x 10, it moves to x 15.
 */
using UnityEngine;

[System.Serializable]

//Derived from MonoBehaviour
public class PupSpawn: MonoBehaviour
{
    public float distance;
    public PupSpawn()
    {
        distance = 5;
    }
    public virtual void Start()
    {
        GameObject pauseObject = GameObject.FindGameObjectWithTag("Pause");
        float valx = pauseObject.transform.position.x + distance;
        Vector3 newPos = transform.position;
        newPos.x = valx;
        transform.position = newPos;
    }
    public virtual void Update()
    { 
    }
}
