/*
 * Tracks a hero's experience, level and skill points, loaded from and saved to PlayerPrefs keys
 * suffixed with the selected hero number 1 to 3. Update converts a full bar into a level. saveExp
 * writes the values back when another component calls it.
 */
using UnityEngine;

[System.Serializable]
public class Experience : MonoBehaviour
{
    public float experience;
    public float level;
    public float skillPoints;
    public float neededExp;
    public float expAmount;
    public GameObject Aura;
    public bool leveledUp;
    private GameObject SFX;
    private int player;

    public virtual void Start()
    {
        this.SFX = GameObject.FindGameObjectWithTag("SFX");
        // The selected hero is stored as a float. Any value other than 1, 2 or 3 loads nothing
        // here and saves nothing in saveExp.
        this.player = (int)PlayerPrefs.GetFloat("player1");
        // Start is re-run on level up, and this flag keeps the saved values from overwriting the
        // new level.
        if (!this.leveledUp)
        {
            if (this.player == 1)
            {
                this.skillPoints = PlayerPrefs.GetFloat("skillPoints1");
                this.experience = PlayerPrefs.GetFloat("experience1");
                this.level = PlayerPrefs.GetFloat("level1");
            }

            if (this.player == 2)
            {
                this.skillPoints = PlayerPrefs.GetFloat("skillPoints2");
                this.experience = PlayerPrefs.GetFloat("experience2");
                this.level = PlayerPrefs.GetFloat("level2");
            }

            if (this.player == 3)
            {
                this.skillPoints = PlayerPrefs.GetFloat("skillPoints3");
                this.experience = PlayerPrefs.GetFloat("experience3");
                this.level = PlayerPrefs.GetFloat("level3");
            }
        }
    }

    public virtual void Update()
    {
        // Levels up at most once per frame while experience has reached neededExp and level is
        // under 10, so level 9 can become 10 but never 11. Any experience beyond neededExp is
        // dropped by the reset to 0.
        if (!(this.experience < this.neededExp) && !(this.level >= 10))
        {
            this.experience = 0;
            this.skillPoints = this.skillPoints + 4;
            this.level = this.level + 1;
            this.leveledUp = true;
            // Calls Start on every component of this object that has one.
            this.gameObject.SendMessage("Start", null, SendMessageOptions.DontRequireReceiver);
            this.StartCoroutine(this.auraControl());
        }
    }

    public virtual void gainExp(float expAmount)
    {
        // Gains shrink with level: 10 points at level 2 add 5.
        float gained = expAmount / this.level;
        this.experience = this.experience + gained;
    }

    public virtual void saveExp()
    {
        if (this.player == 1)
        {
            PlayerPrefs.SetFloat("experience1", this.experience);
            PlayerPrefs.SetFloat("level1", this.level);
            PlayerPrefs.SetFloat("skillPoints1", this.skillPoints);
        }

        if (this.player == 2)
        {
            PlayerPrefs.SetFloat("experience2", this.experience);
            PlayerPrefs.SetFloat("level2", this.level);
            PlayerPrefs.SetFloat("skillPoints2", this.skillPoints);
        }

        if (this.player == 3)
        {
            PlayerPrefs.SetFloat("experience3", this.experience);
            PlayerPrefs.SetFloat("level3", this.level);
            PlayerPrefs.SetFloat("skillPoints3", this.skillPoints);
        }
    }

    public virtual System.Collections.IEnumerator auraControl()
    {
        this.SFX.SendMessage("LevelUp", null, SendMessageOptions.DontRequireReceiver);
        this.Aura.SetActive(true);
        yield return new WaitForSeconds(2.5f);
        this.Aura.SetActive(false);
    }
}
