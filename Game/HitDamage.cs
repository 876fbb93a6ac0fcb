/*
 * Shows hit feedback on an enemy. Every frame, Update copies each active player's light, strong
 * and pistol damage from that hero's Attack or Attack2 component. The HitDamage methods store one
 * of those values, map it to a damage-number prefab and spawn that prefab shortly after. Flash
 * tints the sprite for a moment. Which heroes are read depends on the PlayerPrefs values players
 * and firstPlayer.
 */
using System;
using UnityEngine;
[Serializable]
public class HitDamage : MonoBehaviour
{
    /// <summary>
    /// While hit is true, Update blends the sprite colour between A and B. Flash then sets it back
    /// to Clear.
    /// </summary>
    public Color A = Color.magenta;
    public Color B = Color.blue;
    public Color Clear = Color.white;
    /// <summary>
    /// Multiplies Time.time inside PingPong. At 1, the colour goes from A to B and back in 2
    /// seconds.
    /// </summary>
    public float speed = 1f;
    public bool hit;
    public float flashTimer = 0.2f;
    public SpriteRenderer spriteRenderer;
    /// <summary>
    /// The number prefab chosen by numberDetector and spawned by indicator.
    /// </summary>
    public GameObject hitDamage;
    public float distance = 1.5f;
    public float damage;
    /// <summary>
    /// The fields one through thritynine hold the number prefabs for damage values 1 to 39.
    /// </summary>
    public GameObject one;
    public GameObject two;
    public GameObject three;
    public GameObject four;
    public GameObject five;
    public GameObject six;
    public GameObject seven;
    public GameObject eight;
    public GameObject nine;
    public GameObject ten;
    public GameObject eleven;
    public GameObject twelve;
    public GameObject thirteen;
    public GameObject fourteen;
    public GameObject fifteen;
    public GameObject sixteen;
    public GameObject seventeen;
    public GameObject eighteen;
    public GameObject nineteen;
    public GameObject twenty;
    public GameObject twentyone;
    public GameObject twentytwo;
    public GameObject twentythree;
    public GameObject twentyfour;
    public GameObject twentyfive;
    public GameObject twentysix;
    public GameObject twentyseven;
    public GameObject twentyeight;
    public GameObject twentynine;
    public GameObject thrity;
    public GameObject thrityone;
    public GameObject thritytwo;
    public GameObject thritythree;
    public GameObject thrityfour;
    public GameObject thrityfive;
    public GameObject thritysix;
    public GameObject thrityseven;
    public GameObject thrityeight;
    public GameObject thritynine;
    private GameObject Hero;
    private GameObject Hero2;
    private float players;
    private float firstPlayer;
    public float LightHit;
    public float StrongHit;
    public float PistolHit;
    public float LightHit2;
    public float StrongHit2;
    public float PistolHit2;


    public virtual void Start()
    {
        spriteRenderer = (SpriteRenderer) GetComponent(typeof(SpriteRenderer));
        players = PlayerPrefs.GetFloat("players");
        firstPlayer = PlayerPrefs.GetFloat("firstPlayer");
        // For example, with players 1 and firstPlayer 2, only Hero2 is looked up and Hero stays
        // unset.
        if (players == 2 || firstPlayer == 1) Hero = GameObject.FindGameObjectWithTag("Player");
        if (players == 2 || firstPlayer == 2) Hero2 = GameObject.FindGameObjectWithTag("Player2");
    }

    public virtual void Update()
    {
        // The stats are read again every frame, so a hit uses the values the heroes hold at that
        // moment.
        players = PlayerPrefs.GetFloat("players");
        firstPlayer = PlayerPrefs.GetFloat("firstPlayer");
        if (players == 2 || firstPlayer == 1)
        {
            Attack stats = (Attack) Hero.GetComponent(typeof(Attack));
            LightHit = stats.LightHit;
            StrongHit = stats.StrongHit;
            PistolHit = stats.PistolHit;
        }

        if (players == 2 || firstPlayer == 2)
        {
            Attack2 stats2 = (Attack2) Hero2.GetComponent(typeof(Attack2));
            LightHit2 = stats2.LightHit;
            StrongHit2 = stats2.StrongHit;
            PistolHit2 = stats2.PistolHit;
        }

        // PingPong keeps the blend factor between 0 and 1, so the colour sweeps back and forth for
        // as long as Flash keeps hit true.
        if (hit == true) spriteRenderer.color = Color.Lerp(A, B, Mathf.PingPong(Time.time * speed, 1));
    }

    /// <summary>
    /// Holds hit for flashTimer seconds (0.2 by default). Once hit is false, Update stops blending,
    /// so the colour must be reset to Clear here.
    /// </summary>
    public virtual System.Collections.IEnumerator Flash()
    {
        hit = true;
        yield return new WaitForSeconds(flashTimer);
        hit = false;
        spriteRenderer.color = Clear;
    }

    /// <summary>
    /// HitDamage1, 2 and 3 use player one's light, strong and pistol values, and HitDamage12, 22
    /// and 32 use player two's. Each one sets damage, picks the prefab, then starts indicator.
    /// </summary>
    public virtual void HitDamage1()
    {
        damage = LightHit;
        numberDetector();
        StartCoroutine(indicator());
    }

    public virtual void HitDamage2()
    {
        damage = StrongHit;
        numberDetector();
        StartCoroutine(indicator());
    }

    public virtual void HitDamage3()
    {
        damage = PistolHit;
        numberDetector();
        StartCoroutine(indicator());
    }

    public virtual void HitDamage12()
    {
        damage = LightHit2;
        numberDetector();
        StartCoroutine(indicator());
    }

    public virtual void HitDamage22()
    {
        damage = StrongHit2;
        numberDetector();
        StartCoroutine(indicator());
    }

    public virtual void HitDamage32()
    {
        damage = PistolHit2;
        numberDetector();
        StartCoroutine(indicator());
    }

    /// <summary>
    /// The comparisons are exact. A damage of 12 selects twelve, but 2.5, 0 or 40 matches nothing,
    /// so hitDamage keeps the prefab from the previous hit.
    /// </summary>
    public virtual void numberDetector()
    {
        if (damage == 1) hitDamage = one;
        if (damage == 2) hitDamage = two;
        if (damage == 3) hitDamage = three;
        if (damage == 4) hitDamage = four;
        if (damage == 5) hitDamage = five;
        if (damage == 6) hitDamage = six;
        if (damage == 7) hitDamage = seven;
        if (damage == 8) hitDamage = eight;
        if (damage == 9) hitDamage = nine;
        if (damage == 10) hitDamage = ten;
        if (damage == 11) hitDamage = eleven;
        if (damage == 12) hitDamage = twelve;
        if (damage == 13) hitDamage = thirteen;
        if (damage == 14) hitDamage = fourteen;
        if (damage == 15) hitDamage = fifteen;
        if (damage == 16) hitDamage = sixteen;
        if (damage == 17) hitDamage = seventeen;
        if (damage == 18) hitDamage = eighteen;
        if (damage == 19) hitDamage = nineteen;
        if (damage == 20) hitDamage = twenty;
        if (damage == 21) hitDamage = twentyone;
        if (damage == 22) hitDamage = twentytwo;
        if (damage == 23) hitDamage = twentythree;
        if (damage == 24) hitDamage = twentyfour;
        if (damage == 25) hitDamage = twentyfive;
        if (damage == 26) hitDamage = twentysix;
        if (damage == 27) hitDamage = twentyseven;
        if (damage == 28) hitDamage = twentyeight;
        if (damage == 29) hitDamage = twentynine;
        if (damage == 30) hitDamage = thrity;
        if (damage == 31) hitDamage = thrityone;
        if (damage == 32) hitDamage = thritytwo;
        if (damage == 33) hitDamage = thritythree;
        if (damage == 34) hitDamage = thrityfour;
        if (damage == 35) hitDamage = thrityfive;
        if (damage == 36) hitDamage = thritysix;
        if (damage == 37) hitDamage = thrityseven;
        if (damage == 38) hitDamage = thrityeight;
        if (damage == 39) hitDamage = thritynine;
    }

    public virtual System.Collections.IEnumerator indicator()
    {
        // The position and the number are taken before the delay, so the number is this hit's and
        // appears where the enemy was when struck, moved distance units along z.
        Vector3 v3 = transform.position;
        // For example, a position of (3, 0, -1) with distance 1.5 spawns the number at (3, 0,
        // 0.5).
        v3.z = v3.z + distance;
        GameObject number = hitDamage;
        yield return new WaitForSeconds(0.1f);
        // The rotation is read after the 0.1-second delay, unlike the position.
        UnityEngine.Object.Instantiate(number, v3, transform.rotation);
    }
}
