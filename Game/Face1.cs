/*
 * At start, moves this object to x 4.01 when two players are set and firstPlayer is 2, or to x 0
 * with one player; any other setup leaves it where it is.
 */
using UnityEngine;

public class Face1 : MonoBehaviour {

    private float players;
    private float firstPlayer;

    public void Start ()
    {
        players = PlayerPrefs.GetFloat("players");
        firstPlayer = PlayerPrefs.GetFloat("firstPlayer");

        if (players == 2 && firstPlayer == 2)
        {
            float horizontalOffset = 4.01f;
            Vector3 pos = transform.position;
            pos.x = horizontalOffset;

            transform.position = pos;
        }
        if (players == 1)
        {
            int horizontalOffset = 0;
            Vector3 pos = transform.position;
            pos.x = horizontalOffset;

            transform.position = pos;
        }
    }
}
