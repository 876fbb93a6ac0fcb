/*
 * Central sound player: other scripts send it messages such as Hit, Swing, Shoot or Reload. Each
 * message plays one clip once on this object's AudioSource at the saved SFX volume. Reload, Swing,
 * Hit and Block choose one of three clips through random3, which FixedUpdate redraws each physics
 * step.
 */
using UnityEngine;

[System.Serializable]
public class SFX : MonoBehaviour
{
    public AudioClip Block1,Block2,Block3,Death1,Hit1,Hit2,Hit3,Hit4,Level,Smash1,Swing1,Swing2,Swing3,Shoot1,Shoot2,Shoot3,Reload1,Reload2,Reload3,Rum1,PistolPower;
    public float random3,volume;

    // Start is called before the first frame update
    public virtual void  Start (){
        volume = PlayerPrefs.GetFloat("SFX"); 
    }
    
    public virtual void FixedUpdate (){
       // Reading the pref each physics step lets a volume change from settings take effect within
       // one step.
       volume = PlayerPrefs.GetFloat("SFX");
	   // The int overload of Random.Range excludes its maximum, so this yields 1, 2 or 3. Messages
	   // within the same physics step get the same variant.
	   random3 = Random.Range(1, 4);
    }

    public virtual void  Death () {
        GetComponent<AudioSource>().PlayOneShot(Death1,volume);
    }

    public virtual void  Reload () {
        if (random3 == 1)
            GetComponent<AudioSource>().PlayOneShot(Reload1,volume);
        if (random3 == 2)
            GetComponent<AudioSource>().PlayOneShot(Reload2,volume);
         if (random3 == 3)
            GetComponent<AudioSource>().PlayOneShot(Reload3,volume);
    }
    public virtual void  LevelUp () {
        GetComponent<AudioSource>().PlayOneShot(Level,volume);
    }
    public virtual void  PistolPowerup () {
        GetComponent<AudioSource>().PlayOneShot(PistolPower,volume);
    }
    public virtual void  Rum () {
        GetComponent<AudioSource>().PlayOneShot(Rum1,volume);
    }
    public virtual void  Smash () {
        GetComponent<AudioSource>().PlayOneShot(Smash1,volume);
    }
    public virtual void  Swing () {
        if (random3 == 1)
            GetComponent<AudioSource>().PlayOneShot(Swing1,volume);
        if (random3 == 2)
            GetComponent<AudioSource>().PlayOneShot(Swing2,volume);
         if (random3 == 3)
            GetComponent<AudioSource>().PlayOneShot(Swing3,volume);
    }
    public virtual void  Shoot () {
        GetComponent<AudioSource>().PlayOneShot(Shoot1,volume);
    }
    
    public virtual void  Hit () {
        // random3 values 1 to 3 map to Hit2, Hit3 and Hit4.
        if (random3 == 1)
            GetComponent<AudioSource>().PlayOneShot(Hit2,volume);
        if (random3 == 2)
            GetComponent<AudioSource>().PlayOneShot(Hit3,volume);
         if (random3 == 3)
            GetComponent<AudioSource>().PlayOneShot(Hit4,volume);
    }
    
    public virtual void  Block () {
        if (random3 == 1)
            GetComponent<AudioSource>().PlayOneShot(Block1,volume);
        if (random3 == 2)
            GetComponent<AudioSource>().PlayOneShot(Block2,volume);
        if (random3 == 3)
            GetComponent<AudioSource>().PlayOneShot(Block3,volume);
    }
    
}
