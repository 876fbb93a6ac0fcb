/*
 * At start, moves this object to x 0 when two players are set and firstPlayer is 2, or when only
 * one player is set; otherwise its position stays as placed.
 */
using UnityEngine;

public class Face2 : MonoBehaviour {

    private float players;
    private float firstPlayer;

    public void Start ()
    {
        players = PlayerPrefs.GetFloat("players");
        firstPlayer = PlayerPrefs.GetFloat("firstPlayer");

        if (players == 2 && firstPlayer == 2)
        {
            int horizontalOffset = 0;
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
