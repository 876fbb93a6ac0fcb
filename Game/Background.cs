/*
 * Keeps this object's x equal to the main camera's each frame while leaving y and z unchanged.
 */
using UnityEngine;

public class Background : MonoBehaviour
{
    public GameObject camera1;
    // Use this for initialization
    void Start()
    {
        camera1 = GameObject.FindGameObjectWithTag("MainCamera");
    }
    void Update()
    {
        
        float x = camera1.transform.position.x;
        Vector3 temp = transform.position;
        temp.x = x;
        transform.position = temp;
    }
}
