/*
 * Runs a level-select screen. Three horizontal axes step a shared levelSelected between 1 and
 * levels, and each frame the selection is mirrored onto scene objects by switching them on or off.
 * Start restores players, firstPlayer and levelsUnlocked from PlayerPrefs and puts the cursor on
 * the highest unlocked level. Roll or Enter starts the loadlevel coroutine, which either plays an
 * error sound or saves the level and moves to the Loading scene. Other buttons jump straight to
 * the Upgrade, Upgrade2 or PlayerSelect scenes.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class LevelSelection : MonoBehaviour {
	/// <summary>
	/// Found by tag in Start; DontRequireReceiver lets the Click, Error and Enter messages go
	/// unhandled without an error.
	/// </summary>
	GameObject SFX;
	public GameObject leftArrow;
	public GameObject rightArrow;
	public GameObject viking;
	public GameObject undead;
	public GameObject plant;
	public GameObject stone;
	public GameObject ninja;
	public GameObject metal;
	public GameObject ice;
	public GameObject fire;

	public GameObject inviking;
	public GameObject inundead;
	public GameObject inplant;
	public GameObject instone;
	public GameObject inninja;
	public GameObject inmetal;
	public GameObject inice;
	public GameObject infire;

	public GameObject vikingtext;
	public GameObject undeadtext;
	public GameObject planttext;
	public GameObject stonetext;
	public GameObject ninjatext;
	public GameObject metaltext;
	public GameObject frozentext;
	public GameObject burningtext;

	/// <summary>
	/// Each axis has its own debounce, and now is reset to 2 every frame, so an axis may step only
	/// while now + debounce exceeds repeat.
	/// </summary>
	public float debounce;//debounce for keyboard action
	public float now;
	public float debounce2;
	public float now2;
	public float debounce3;
	public float now3;


	/// <summary>
	/// Update compares all three axes against repeat alone. loadlevel raises it to 10, so 2 + 0 no
	/// longer passes and navigation freezes.
	/// </summary>
	public float repeat=1;
	public float repeat2=1;
	public float repeat3=1;
	public float levels=8;
	public float levelSelected=1;
	public float levelsUnlocked=1;

	void Start () {
		SFX=GameObject.FindGameObjectWithTag("SFX");
		players=PlayerPrefs.GetFloat("players");
		firstPlayer=PlayerPrefs.GetFloat("firstPlayer");
		// PlayerPrefs.GetFloat returns 0 for a missing key, so on a fresh save levelSelected
		// starts at 0. No level object or text shows until a right push moves it to 1, and left is
		// blocked by the > 1 check.
		levelsUnlocked=PlayerPrefs.GetFloat("levelsUnlocked");
		levelSelected=levelsUnlocked;
	}



	float players;
	float firstPlayer;
	// Update is called once per frame
	void Update () {
		//############-**LEVEL SELECT**-#####################################
		float LevelLeftRight = Input.GetAxis ("Horizontal");
		now = 2.0f;
		// Centring the stick clears the lockout. Example: at rest 2 + 0 > 1 passes; after a step
		// debounce is -9, so 2 - 9 = -7 fails, and a held stick moves exactly one level.
		if(Mathf.Abs(LevelLeftRight) <0.1f) {debounce = 0.0f;}
		if (now + debounce> repeat){
			if (LevelLeftRight>0.1 && levelSelected<levels){
				debounce = -9.0f;
				levelSelected++;
				SFX.SendMessage("Click" ,SendMessageOptions.DontRequireReceiver);
			}
			if (LevelLeftRight<-0.1 && levelSelected>1){
				debounce = -9.0f;
				levelSelected--;
				SFX.SendMessage("Click" ,SendMessageOptions.DontRequireReceiver);
			}
		}
		
		// Same logic with its own debounce but a shared levelSelected, so two controllers pushing
		// in one frame move two steps.
		float LevelLeftRight2 = Input.GetAxis ("Horizontal2");
		now2 = 2.0f;
		if(Mathf.Abs(LevelLeftRight2) <0.1f) {debounce2 = 0.0f;}
		if (now2 + debounce2> repeat){
			if (LevelLeftRight2>0.1 && levelSelected<levels){
				debounce2 = -9.0f;
				levelSelected++;
				SFX.SendMessage("Click" ,SendMessageOptions.DontRequireReceiver);
			}
			if (LevelLeftRight2<-0.1 && levelSelected>1){
				debounce2 = -9.0f;
				levelSelected--;
				SFX.SendMessage("Click" ,SendMessageOptions.DontRequireReceiver);
			}
		}
		float LevelLeftRight3 = Input.GetAxis ("Horizontal3");
		now3 = 2.0f;
		if(Mathf.Abs(LevelLeftRight3) <0.1f) {debounce3 = 0.0f;}
		if (now3 + debounce3> repeat){
			if (LevelLeftRight3>0.1 && levelSelected<levels){
				debounce3 = -9.0f;
				levelSelected++;
				SFX.SendMessage("Click" ,SendMessageOptions.DontRequireReceiver);
			}
			if (LevelLeftRight3<-0.1 && levelSelected>1){
				debounce3 = -9.0f;
				levelSelected--;
				SFX.SendMessage("Click" ,SendMessageOptions.DontRequireReceiver);
			}
		}
		
		// These read the text objects before they are toggled below, so the arrows follow the
		// previous frame's selection: left hides on level 1, right on level 8.
		if (vikingtext.activeInHierarchy){leftArrow.SetActive(false);}
		else{leftArrow.SetActive(true);}
		
		if (undeadtext.activeInHierarchy){rightArrow.SetActive(false);}
		else{rightArrow.SetActive(true);}
		
		
		
		// A level's object appears only when it is selected and levelsUnlocked has reached its
		// index. The order for 1 to 8 is viking, plant, ninja, ice, stone, fire, metal, undead.
		if (levelsUnlocked >0 && levelSelected==1){viking.SetActive(true);}
		else{viking.SetActive(false);}
		if (levelsUnlocked >1 && levelSelected==2){plant.SetActive(true);}
		else{plant.SetActive(false);}
		if (levelsUnlocked >2 && levelSelected==3){ninja.SetActive(true);}
		else{ninja.SetActive(false);}
		if (levelsUnlocked >3 && levelSelected==4){ice.SetActive(true);}
		else{ice.SetActive(false);}
		if (levelsUnlocked >4 && levelSelected==5){stone.SetActive(true);}
		else{stone.SetActive(false);}
		if (levelsUnlocked >5 && levelSelected==6){fire.SetActive(true);}
		else{fire.SetActive(false);}
		if (levelsUnlocked >6 && levelSelected==7){metal.SetActive(true);}
		else{metal.SetActive(false);}
		if (levelsUnlocked >7 && levelSelected==8){undead.SetActive(true);}
		else{undead.SetActive(false);}
		
		// The in-prefixed objects cover a selected level beyond levelsUnlocked, and level 1 has
		// none. Example: with levelsUnlocked 3, levelSelected 4 hides ice and shows inice.
		if (levelSelected==2 && levelsUnlocked<2){inplant.SetActive(true);}
		else{inplant.SetActive(false);}
		if (levelSelected==3 && levelsUnlocked<3){inninja.SetActive(true);}
		else{inninja.SetActive(false);}
		if (levelSelected==4 && levelsUnlocked<4){inice.SetActive(true);}
		else{inice.SetActive(false);}
		if (levelSelected==5 && levelsUnlocked<5){instone.SetActive(true);}
		else{instone.SetActive(false);}
		if (levelSelected==6 && levelsUnlocked<6){infire.SetActive(true);}
		else{infire.SetActive(false);}
		if (levelSelected==7 && levelsUnlocked<7){inmetal.SetActive(true);}
		else{inmetal.SetActive(false);}
		if (levelSelected==8 && levelsUnlocked<8){inundead.SetActive(true);}
		else{inundead.SetActive(false);}
		
		
		
		// A level's text shows whenever it is selected, unlocked or not.
		if (levelSelected==1){vikingtext.SetActive(true);}
		else{vikingtext.SetActive(false);}
		if (levelSelected==2){planttext.SetActive(true);}
		else{planttext.SetActive(false);}
		if (levelSelected==3){ninjatext.SetActive(true);}
		else{ninjatext.SetActive(false);}
		if (levelSelected==4){frozentext.SetActive(true);}
		else{frozentext.SetActive(false);}
		if (levelSelected==5){stonetext.SetActive(true);}
		else{stonetext.SetActive(false);}
		if (levelSelected==6){burningtext.SetActive(true);}
		else{burningtext.SetActive(false);}
		if (levelSelected==7){metaltext.SetActive(true);}
		else{metaltext.SetActive(false);}
		if (levelSelected==8){undeadtext.SetActive(true);}
		else{undeadtext.SetActive(false);}
		
		//(##############################TRANSFOR INTO PLAYED LEVEL SCRIPT/SCENE##############################)
		
		
		if(Input.GetButtonDown("Roll")||Input.GetButtonDown("Enter")){
			StartCoroutine("loadlevel");
		}
		// && binds tighter than ||, so this reads (players == 2 and Stab) or (firstPlayer == 1 and
		// Stab).
		if(players==2 && Input.GetButtonDown("Stab")||firstPlayer==1 && Input.GetButtonDown("Stab")){
			SceneManager.LoadScene("Upgrade");
		}
		if(players==2 && Input.GetButtonDown("Upgrade2")||firstPlayer==2 && Input.GetButtonDown("Upgrade2")){
			SceneManager.LoadScene("Upgrade2");
		}
		
		if(Input.GetButtonDown("Shoot")){
			// Shoot saves firstPlayer as 1 and Back saves it as 2 before PlayerSelect loads.
			PlayerPrefs.SetFloat("firstPlayer", 1);
			SceneManager.LoadScene("PlayerSelect");}
		if(Input.GetButtonDown("Back")){
			PlayerPrefs.SetFloat("firstPlayer",2);
			SceneManager.LoadScene("PlayerSelect");}
	}
	
	/// <summary>
	/// Runs as a coroutine so the 0.5 s wait spans frames. A locked level only plays Error.
	/// Otherwise navigation is frozen, the level is saved under "level", and the Enter sound gets
	/// half a second before the scene changes.
	/// </summary>
	IEnumerator loadlevel(){
		Debug.Log("working");
		if (levelSelected>levelsUnlocked){SFX.SendMessage("Error",SendMessageOptions.DontRequireReceiver);}
		if (levelSelected<=levelsUnlocked){
			repeat=10;
			repeat2=10;
			repeat3=10;
			SFX.SendMessage("Enter",SendMessageOptions.DontRequireReceiver);
			PlayerPrefs.SetFloat("level", levelSelected);
			yield return new WaitForSeconds (0.5f);
			SceneManager.LoadScene("Loading");}
	}
}
