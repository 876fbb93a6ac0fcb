/*
 * Shows the unspent skill points for one player by activating exactly one of eleven objects,
 * skill0 to skill10. Start picks the character slot from the player1 or player2 pref, depending on
 * firstPlayer. Update then reads that slot's skillPoints pref every frame, so the display follows
 * spending.
 */
using UnityEngine;

[System.Serializable]
public class SkillPoints : MonoBehaviour
{
    public bool firstPlayer = true;
    public float player,skillPoints;
    public GameObject 
    skill0,
    skill1,
    skill2,
    skill3,
    skill4,
    skill5,
    skill6,
    skill7,
    skill8,
    skill9,
    skill10;

    // Use this for initialization
    public virtual void Start () {
        // The pref holds a character number from 1 to 3. It is read once, so a later change to the
        // selection is not seen.
        if (firstPlayer)
        player = PlayerPrefs.GetFloat("player1");
        if (!firstPlayer)
        player = PlayerPrefs.GetFloat("player2");
    }
    // Update is called once per frame
    public virtual void Update () {
        // For any other player value, skillPoints keeps its last value, starting from the
        // serialized field.
        if (player == 1)
        skillPoints = PlayerPrefs.GetFloat("skillPoints1");
        if (player == 2)
        skillPoints = PlayerPrefs.GetFloat("skillPoints2");
		  if (player == 3)
        skillPoints = PlayerPrefs.GetFloat("skillPoints3");
        // Each object is active only on an exact match, so a count above 10 or one with a fraction
        // hides all eleven. Example: 3 points shows skill3 and hides the rest.
        if (skillPoints == 0)
            skill0.SetActive(true);
        else
            skill0.SetActive(false);
        if (skillPoints == 1)
            skill1.SetActive(true);
        else
            skill1.SetActive(false);
        if (skillPoints == 2)
            skill2.SetActive(true);
        else
            skill2.SetActive(false);
        if (skillPoints == 3)
            skill3.SetActive(true);
        else
            skill3.SetActive(false);
        if (skillPoints == 4)
            skill4.SetActive(true);
        else
            skill4.SetActive(false);
        if (skillPoints == 5)
            skill5.SetActive(true);
        else
            skill5.SetActive(false);
        if (skillPoints == 6)
            skill6.SetActive(true);
        else
            skill6.SetActive(false);
        if (skillPoints == 7)
            skill7.SetActive(true);
        else
            skill7.SetActive(false);
        if (skillPoints == 8)
            skill8.SetActive(true);
        else
            skill8.SetActive(false);
        if (skillPoints == 9)
            skill9.SetActive(true);
        else
            skill9.SetActive(false);
        if (skillPoints == 10)
            skill10.SetActive(true);
        else
            skill10.SetActive(false);
    }
}
