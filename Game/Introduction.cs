/*
 * Each frame keeps this object's x a fixed distance left of the main camera, one unit normally and
 * two while powerup is set, leaving y and z unchanged.
 */
using UnityEngine;

public class Introduction : MonoBehaviour 
{
    public GameObject player;
    public bool powerup;
    public void Start ()
    {
        // Replaces any Inspector-assigned object with the camera.
        player = GameObject.FindWithTag("MainCamera");

    }
	
	public void Update () 
    {
        if (powerup == false)
        {
            float horizontalOffset = player.transform.position.x + -1;
            Vector3 pos = transform.position;
            pos.x = horizontalOffset;

            transform.position = pos;
        }
        if (powerup == true)
        {
            float horizontalOffset = player.transform.position.x + -2;
            Vector3 pos = transform.position;
            pos.x = horizontalOffset;

            transform.position = pos;
        }
    }
}
