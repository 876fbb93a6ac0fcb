/*
 * Removes its object timer seconds after it starts, one second unless timer is changed.
 */
using UnityEngine;
using System.Collections;

public class HitNumber : MonoBehaviour
{
    public float timer = 1;

    public void Start()
    {
        StartCoroutine(Destroy());
    }
    public IEnumerator Destroy()
    {
        yield return new WaitForSeconds (timer);

        Destroy(gameObject);
    }
}
