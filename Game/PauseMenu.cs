/*
 * Drives a settings menu while menuText is active. Three sets of raw axes, each with its own
 * debounce, move a row cursor and, on two rows, step the music and SFX volumes between 0 and 10.
 * Volumes are loaded from PlayerPrefs in Start and written back as fractions after each change.
 * Every frame the row is mirrored onto seven indicator objects, and each volume onto one of eleven
 * m or s objects even while the menu is hidden.
 */
using UnityEngine;

public class PauseMenu: MonoBehaviour {
	GameObject SFX;
	public GameObject menuText;
	//gameobjects on settings
	public GameObject indicator1;
	public GameObject indicator2;
	public GameObject indicator3;
	public GameObject indicator4;
	public GameObject indicator5;
	public GameObject indicator6;
	public GameObject indicator7;
	/// <summary>
	/// now is set to 2 each frame, and a step sets debounce to -9, so 2 - 9 fails the &gt; repeat
	/// test until the axes are centred again.
	/// </summary>
	public float debounce;
	public float now;
	public float debounce2;
	public float now2;
	public float debounce3;
	public float now3;
	public float repeat=1;
	public float repeat2=1;
	public float repeat3=1;
	/// <summary>
	/// rowNumber is the cursor row, starting at 0; rowPoints counts the steps left downward. Each
	/// move adds 1 to one and takes 1 from the other, so their sum stays fixed, and with the
	/// default 3 rowNumber ranges 0 to 3.
	/// </summary>
	public float rowPoints=3;
	public float rowNumber;
	//music indicators
	public float sfxVolume;
	public float music;
	public GameObject m0;
	public GameObject m1;
	public GameObject m2;
	public GameObject m3;
	public GameObject m4;
	public GameObject m5;
	public GameObject m6;
	public GameObject m7;
	public GameObject m8;
	public GameObject m9;
	public GameObject m10;
	public GameObject s0;
	public GameObject s1;
	public GameObject s2;
	public GameObject s3;
	public GameObject s4;
	public GameObject s5;
	public GameObject s6;
	public GameObject s7;
	public GameObject s8;
	public GameObject s9;
	public GameObject s10;
	// Use this for initialization
	void Start () {
		SFX=GameObject.FindGameObjectWithTag("SFX");
		// A missing key reads as 0, so both volumes start at step 0 on a fresh save.
		music=PlayerPrefs.GetFloat("music")*10;
		sfxVolume=PlayerPrefs.GetFloat("SFX")*10;
	}
	
	
	void Update () {
		if(menuText.activeInHierarchy){
			float leftrightP1 = Input.GetAxisRaw ("Horizontal");
			float upDownP1 = Input.GetAxisRaw ("Vertical");
			now = 2.0f;
			// The lockout clears only when both axes are inside 0.1, so sliding from vertical to
			// horizontal without centring does nothing.
			if(Mathf.Abs(leftrightP1) <0.1f && Mathf.Abs(upDownP1) <0.1f) {debounce = 0.0f;}

			// The guard is tested once for the whole block, so a diagonal push can move the row
			// and change a volume in the same frame.
			if (now + debounce> repeat){
				if (upDownP1>0.1 && rowNumber>0){
					debounce = -9.0f;
					rowNumber--;
					rowPoints++;
					SFX.SendMessage("Click" ,SendMessageOptions.DontRequireReceiver);
				}
				if (upDownP1<-0.1 && rowPoints>0){
					debounce = -9.0f;
					rowNumber++;
					rowPoints--;
					SFX.SendMessage("Click" ,SendMessageOptions.DontRequireReceiver);
				}
				// indicator2 marks row 1 (music) and indicator3 row 2 (SFX). They are read before
				// being updated below, so the previous frame's row decides which volume changes.
				if (leftrightP1>0.1 && indicator2.activeInHierarchy && music<10){
					debounce = -9.0f;
					music++;
					// Stored as a fraction: music 7 saves 0.7, matching the ten-times scaling in
					// Start.
					PlayerPrefs.SetFloat("music", music*.1f);
					SFX.SendMessage("Click" ,SendMessageOptions.DontRequireReceiver);
				}
				// The > 0 and < 10 checks keep each volume within its eleven steps.
				if (leftrightP1<-0.1 && indicator2.activeInHierarchy && music>0){
					debounce = -9.0f;
					music--;
					PlayerPrefs.SetFloat("music", music*.1f);
					SFX.SendMessage("Click" ,SendMessageOptions.DontRequireReceiver);
				}
				if (leftrightP1>0.1 && indicator3.activeInHierarchy && sfxVolume<10){
					debounce = -9.0f;
					sfxVolume++;
					PlayerPrefs.SetFloat("SFX", sfxVolume*.1f);
					SFX.SendMessage("Click" ,SendMessageOptions.DontRequireReceiver);
				}
				if (leftrightP1<-0.1 && indicator3.activeInHierarchy && sfxVolume>0){
					debounce = -9.0f;
					sfxVolume--;
					PlayerPrefs.SetFloat("SFX", sfxVolume*.1f);
					SFX.SendMessage("Click" ,SendMessageOptions.DontRequireReceiver);
				}
			}
			
			// Player two repeats the player-one logic with debounce2, still compared against
			// repeat, sharing the same row and volumes.
			float leftrightP2 = Input.GetAxisRaw ("Horizontal2");
			float upDownP2 = Input.GetAxisRaw ("Vertical2");
			now2 = 2.0f;
			if(Mathf.Abs(leftrightP2) <0.1f && Mathf.Abs(upDownP2) <0.1f) {debounce2 = 0.0f;}
			if (now2 + debounce2> repeat){
				if (upDownP2>0.1 && rowNumber>0){
					debounce2 = -9.0f;
					rowNumber--;
					rowPoints++;
					SFX.SendMessage("Click" ,SendMessageOptions.DontRequireReceiver);
				}
				if (upDownP2<-0.1 && rowPoints>0){
					debounce2 = -9.0f;
					rowNumber++;
					rowPoints--;
					SFX.SendMessage("Click" ,SendMessageOptions.DontRequireReceiver);
				}
				if (leftrightP2>0.1 && indicator2.activeInHierarchy && music<10){
					debounce2 = -9.0f;
					music++;
					PlayerPrefs.SetFloat("music", music*.1f);
					SFX.SendMessage("Click" ,SendMessageOptions.DontRequireReceiver);
				}
				if (leftrightP2<-0.1 && indicator2.activeInHierarchy && music>0){
					debounce2 = -9.0f;
					music--;
					PlayerPrefs.SetFloat("music", music*.1f);
					SFX.SendMessage("Click" ,SendMessageOptions.DontRequireReceiver);
				}
				if (leftrightP2>0.1 && indicator3.activeInHierarchy && sfxVolume<10){
					debounce2 = -9.0f;
					sfxVolume++;
					PlayerPrefs.SetFloat("SFX", sfxVolume*.1f);
					SFX.SendMessage("Click" ,SendMessageOptions.DontRequireReceiver);
				}
				if (leftrightP2<-0.1 && indicator3.activeInHierarchy && sfxVolume>0){
					debounce2 = -9.0f;
					sfxVolume--;
					PlayerPrefs.SetFloat("SFX", sfxVolume*.1f);
					SFX.SendMessage("Click" ,SendMessageOptions.DontRequireReceiver);
				}
			}
			
			// Player three, likewise, with debounce3.
			float leftrightP3 = Input.GetAxisRaw ("Horizontal3");
			float upDownP3 = Input.GetAxisRaw ("Vertical3");
			now3 = 2.0f;
			if(Mathf.Abs(leftrightP3) <0.1f && Mathf.Abs(upDownP3) <0.1f) {debounce3 = 0.0f;}
			if (now3 + debounce3> repeat){
				if (upDownP3>0.1 && rowNumber>0){
					debounce3 = -9.0f;
					rowNumber--;
					rowPoints++;
					SFX.SendMessage("Click" ,SendMessageOptions.DontRequireReceiver);
				}
				if (upDownP3<-0.1 && rowPoints>0){
					debounce3 = -9.0f;
					rowNumber++;
					rowPoints--;
					SFX.SendMessage("Click" ,SendMessageOptions.DontRequireReceiver);
				}
				if (leftrightP3>0.1 && indicator2.activeInHierarchy && music<10){
					debounce3 = -9.0f;
					music++;
					PlayerPrefs.SetFloat("music", music*.1f);
					SFX.SendMessage("Click" ,SendMessageOptions.DontRequireReceiver);
				}
				if (leftrightP3<-0.1 && indicator2.activeInHierarchy && music>0){
					debounce3 = -9.0f;
					music--;
					PlayerPrefs.SetFloat("music", music*.1f);
					SFX.SendMessage("Click" ,SendMessageOptions.DontRequireReceiver);
				}
				if (leftrightP3>0.1 && indicator3.activeInHierarchy && sfxVolume<10){
					debounce3 = -9.0f;
					sfxVolume++;
					PlayerPrefs.SetFloat("SFX", sfxVolume*.1f);
					SFX.SendMessage("Click" ,SendMessageOptions.DontRequireReceiver);
				}
				if (leftrightP3<-0.1 && indicator3.activeInHierarchy && sfxVolume>0){
					debounce3 = -9.0f;
					sfxVolume--;
					PlayerPrefs.SetFloat("SFX", sfxVolume*.1f);
					SFX.SendMessage("Click" ,SendMessageOptions.DontRequireReceiver);
				}
			}
			
			
			
			// Only the indicator matching rowNumber is active; rows 4 to 6 need a larger starting
			// rowPoints to be reached.
			if (rowNumber==0){indicator1.SetActive(true);}
			else{indicator1.SetActive(false);}
			if (rowNumber==1){indicator2.SetActive(true);}
			else{indicator2.SetActive(false);}
			if (rowNumber==2){indicator3.SetActive(true);}
			else{indicator3.SetActive(false);}
			if (rowNumber==3){indicator4.SetActive(true);}
			else{indicator4.SetActive(false);}
			if (rowNumber==4){indicator5.SetActive(true);}
			else{indicator5.SetActive(false);}
			if (rowNumber==5){indicator6.SetActive(true);}
			else{indicator6.SetActive(false);}
			if (rowNumber==6){indicator7.SetActive(true);}
			else{indicator7.SetActive(false);}
		}
		// Runs even while menuText is hidden, so exactly the m object matching the current music
		// step stays shown.
		if (music==0){m0.SetActive(true);}
		else{m0.SetActive(false);}
		if (music==1){m1.SetActive(true);}
		else{m1.SetActive(false);}
		if (music==2){m2.SetActive(true);}
		else{m2.SetActive(false);}
		if (music==3){m3.SetActive(true);}
		else{m3.SetActive(false);}
		if (music==4){m4.SetActive(true);}
		else{m4.SetActive(false);}
		if (music==5){m5.SetActive(true);}
		else{m5.SetActive(false);}
		if (music==6){m6.SetActive(true);}
		else{m6.SetActive(false);}
		if (music==7){m7.SetActive(true);}
		else{m7.SetActive(false);}
		if (music==8){m8.SetActive(true);}
		else{m8.SetActive(false);}
		if (music==9){m9.SetActive(true);}
		else{m9.SetActive(false);}
		if (music==10){m10.SetActive(true);}
		else{m10.SetActive(false);}
		
		// Same for sfxVolume with s0 to s10.
		if (sfxVolume==0){s0.SetActive(true);}
		else{s0.SetActive(false);}
		if (sfxVolume==1){s1.SetActive(true);}
		else{s1.SetActive(false);}
		if (sfxVolume==2){s2.SetActive(true);}
		else{s2.SetActive(false);}
		if (sfxVolume==3){s3.SetActive(true);}
		else{s3.SetActive(false);}
		if (sfxVolume==4){s4.SetActive(true);}
		else{s4.SetActive(false);}
		if (sfxVolume==5){s5.SetActive(true);}
		else{s5.SetActive(false);}
		if (sfxVolume==6){s6.SetActive(true);}
		else{s6.SetActive(false);}
		if (sfxVolume==7){s7.SetActive(true);}
		else{s7.SetActive(false);}
		if (sfxVolume==8){s8.SetActive(true);}
		else{s8.SetActive(false);}
		if (sfxVolume==9){s9.SetActive(true);}
		else{s9.SetActive(false);}
		if (sfxVolume==10){s10.SetActive(true);}
		else{s10.SetActive(false);}
	}
}
