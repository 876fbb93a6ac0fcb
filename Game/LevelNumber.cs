/*
 * Shows the one level marker that matches a player's saved level. Start chooses player one or
 * player two by the player1 flag, reads that player's slot number 1 to 3, and loads the level
 * stored for that slot. Update then activates the matching marker of the ten and deactivates the
 * rest every frame.
 */
using UnityEngine;

public class LevelNumber : MonoBehaviour {

    public float currentLevel;
	public GameObject level1;
	public GameObject level2;
	public GameObject level3;
	public GameObject level4;
	public GameObject level5;
    public GameObject level6;
    public GameObject level7;
    public GameObject level8;
    public GameObject level9;
    public GameObject level10;
    public bool player1;
    private int player;

    public LevelNumber()
    {
        player1 = true;
    }

    public void Start ()
    {
        // The cast truncates, so a stored 2.0 becomes 2; a slot outside 1 to 3 leaves currentLevel
        // unchanged.
        if (player1)
            player = (int)PlayerPrefs.GetFloat("player1");
        if (!player1)
            player = (int)PlayerPrefs.GetFloat("player2");

        if (player == 1)
            currentLevel = PlayerPrefs.GetFloat("level1");
        if (player == 2)
            currentLevel = PlayerPrefs.GetFloat("level2");
        if (player == 3)
            currentLevel = PlayerPrefs.GetFloat("level3");
    }

    public void Update ()
    {
        // A currentLevel outside 1 to 10, or a fraction such as 2.5, hides every marker.
        if (currentLevel == 1)
            level1.SetActive(true);
        else level1.SetActive(false);

        if (currentLevel == 2)
            level2.SetActive(true);
        else level2.SetActive(false);

        if (currentLevel == 3)
            level3.SetActive(true);
        else level3.SetActive(false);

        if (currentLevel == 4)
            level4.SetActive(true);
        else level4.SetActive(false);

        if (currentLevel == 5)
            level5.SetActive(true);
        else level5.SetActive(false);

        if (currentLevel == 6)
            level6.SetActive(true);
        else level6.SetActive(false);

        if (currentLevel == 7)
            level7.SetActive(true);
        else level7.SetActive(false);

        if (currentLevel == 8)
            level8.SetActive(true);
        else level8.SetActive(false);

        if (currentLevel == 9)
            level9.SetActive(true);
        else level9.SetActive(false);

        if (currentLevel == 10)
            level10.SetActive(true);
        else level10.SetActive(false);

    }
}
