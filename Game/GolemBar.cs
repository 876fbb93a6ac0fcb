/*
 * Shows a golem's health on a scrollbar: Update sets the bar size to current health over
 * maxhealth, which is read from the golem 0.1 s after Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class GolemBar : MonoBehaviour
{

    public float health;
    public float maxhealth;

    public Scrollbar Healthbar;

    public GolemHealth targetScript;


    void Start()
    {
        StartCoroutine(maxiumhealth());
    }
    void Update()
    {
        health = targetScript.health;

        // Example: 75 health of 150 gives a half-full bar.
        Healthbar.size = health / maxhealth;
    }

    //allows for the maximum health to change for different modes
    public virtual IEnumerator maxiumhealth()
    {
        yield return new WaitForSeconds(0.1f);

        maxhealth = targetScript.health;
    }
}
