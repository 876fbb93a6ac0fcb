/*
 * Runs a two-slot character select screen where up to two input devices join, each scrolls among
 * three characters and confirms, and the next scene then loads. Each frame, Update rereads the
 * saved "firstPlayer" to map devices to slots, applies debounced movement, confirm, join and leave
 * presses, then syncs every shown object to the state fields. Device one uses the "Horizontal"
 * axis with "Roll"/"Shoot"; device two uses both the "2" and "3" axis sets with "Enter"/"Back".
 * When every joined slot is confirmed, loadscene saves the player count and, after a short delay,
 * loads a scene. With nobody joined, Shoot or Back opens a quit prompt that Roll or Enter
 * confirms.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class PlayerSelect : MonoBehaviour {
	/// <summary>
	/// Found by tag in Start; receives the Click, Enter and Error messages, and DontRequireReceiver
	/// keeps a missing handler silent.
	/// </summary>
	private GameObject SFX;
	/// <summary>
	/// True while both join prompts show, meaning nobody has joined and no quit prompt is open; set
	/// at the end of Update and read by the next frame's quit-prompt checks.
	/// </summary>
	public bool backedout;
	/// <summary>
	/// Quit prompt open; blocks joining and hides the join prompts and Text.
	/// </summary>
	public bool disclaimer;
	public GameObject leftArrow1;
	public GameObject rightArrow1;

	public GameObject leftArrow2;
	public GameObject rightArrow2;

	public GameObject Text;
	public GameObject player1;
	public GameObject player2;
	public GameObject player3;

	public GameObject player21;
	public GameObject player22;
	public GameObject player23;
	public GameObject Player1active;
	
	public GameObject Player2active;
	
	public GameObject join1;

	public GameObject join2;

	public GameObject quit;

	public GameObject quitting;

	public GameObject unselect;
	/// <summary>
	/// Repeat lock: now (always 2) plus debounce must exceed repeat (1). A move sets debounce to
	/// -9, giving -7, which blocks further moves until both of that device's axes fall below 0.1
	/// and reset it to 0, so each push steps once.
	/// </summary>
	private float debounce;
	private float repeat = 1f;
	private float now;
	
	/// <summary>
	/// Separate locks for the "2" and "3" axis sets, so each set steps independently.
	/// </summary>
	private float debounce2;
	private float repeat2 = 1f;
	private float now2;
	
	private float debounce3;
	private float repeat3 = 1f;
	private float now3;
	/// <summary>
	/// Character index per slot, held within 1 to 3 by the move checks; any other value shows no
	/// character.
	/// </summary>
	public float playerSelected1;
	public float playerSelected2;
	/// <summary>
	/// Reread every frame: 1 if device one (Roll) joined first, 2 if device two (Enter) did.
	/// </summary>
	public float firstPlayer;
	private float vAxis;
	private float hAxis;
	
	private float vAxis2;
	private float hAxis2;
	
	private float vAxis3;
	private float hAxis3;
	/// <summary>
	/// Slot number (1 or 2) driven by device one and device two; left unchanged while firstPlayer
	/// is neither 1 nor 2.
	/// </summary>
	public float control1;
	public float control2;
	public float players = 3f;
	
	/// <summary>
	/// Overwritten in Start by the saved value; loadscene picks the next scene from it.
	/// </summary>
	public float levelsUnlocked = 1f;
	
	public bool player1finished;
	public bool player2finished;
	
	void Start(){
		SFX = GameObject.FindGameObjectWithTag ("SFX");
		// Confirming writes a device's pick over its key, so both start at 0.
		PlayerPrefs.SetFloat ("player1", 0);
		PlayerPrefs.SetFloat ("player2", 0);
		levelsUnlocked = PlayerPrefs.GetFloat ("levelsUnlocked");
		firstPlayer = PlayerPrefs.GetFloat ("firstPlayer");
		// Both slots start unjoined, which shows both join prompts.
		Player1active.SetActive(false);
		Player2active.SetActive(false);
	}

	void Update () {
		firstPlayer = PlayerPrefs.GetFloat ("firstPlayer");
		vAxis = Input.GetAxis ("Vertical");
		hAxis = Input.GetAxis ("Horizontal");
		
		vAxis2 = Input.GetAxis ("Vertical2");
		hAxis2 = Input.GetAxis ("Horizontal2");
		
		vAxis3 = Input.GetAxis ("Vertical3");
		hAxis3 = Input.GetAxis ("Horizontal3");

		
		// Example: Enter joined first, so firstPlayer is 2; device two drives slot 1, and device
		// one, on joining, drives slot 2.
		if (firstPlayer == 1){
			control1 = 1;
			control2 = 2;
		}
		if (firstPlayer == 2){
			control1 = 2;
			control2 = 1;
		}
		
		
		
		
		now = 2f;
		// The vertical axis only matters here: either axis off-center keeps the lock held.
		if (Mathf.Abs(vAxis) < 0.1f && Mathf.Abs(hAxis) < 0.1f){
			debounce = 0f;
			
		}
		// Device one's axis moves only the slot named by control1, and only while that slot is
		// joined and unconfirmed.
		if (now + debounce > repeat && player1finished == false && Player1active.activeInHierarchy) {
			if (hAxis > 0.1f && playerSelected1 < 3 && control1 == 1){
				debounce = -9f;
				playerSelected1 ++;
				SFX.SendMessage ("Click", null, SendMessageOptions.DontRequireReceiver);
			}
			if (hAxis < -0.1f && playerSelected1 > 1  && control1 == 1){
				debounce = -9f;
				playerSelected1 --;
				SFX.SendMessage ("Click", null, SendMessageOptions.DontRequireReceiver);
			}
		}
		if (now + debounce > repeat && player2finished == false && Player2active.activeInHierarchy) {
			if (hAxis > 0.1f && playerSelected2 < 3 && control1 == 2){
				debounce = -9f;
				playerSelected2 ++;
				SFX.SendMessage ("Click", null, SendMessageOptions.DontRequireReceiver);
			}
			if (hAxis < -0.1f && playerSelected2 > 1 && control1 == 2){
				debounce = -9f;
				playerSelected2 --;
				SFX.SendMessage ("Click", null, SendMessageOptions.DontRequireReceiver);
			}
		}
		
		now2 = 2f;
		if (Mathf.Abs(vAxis2) < 0.1f && Mathf.Abs(hAxis2) < 0.1f){
			debounce2 = 0f;

		}
		// Axis sets 2 and 3 both steer the slot named by control2.
		if (now2 + debounce2 > repeat2 && player1finished == false && Player1active.activeInHierarchy) {
			if (hAxis2 > 0.1f && playerSelected1 < 3  && control2 == 1){
				debounce2 = -9f;
				playerSelected1 ++;
				SFX.SendMessage ("Click", null, SendMessageOptions.DontRequireReceiver);
			}
			if (hAxis2 < -0.1f && playerSelected1 > 1 && control2 == 1){
				debounce2 = -9f;
				playerSelected1 --;
				SFX.SendMessage ("Click", null, SendMessageOptions.DontRequireReceiver);
			}
		}
		if (now2 + debounce2 > repeat2 && player2finished == false && Player2active.activeInHierarchy) {
			if (hAxis2 > 0.1f && playerSelected2 < 3 && control2 == 2){
				debounce2 = -9f;
				playerSelected2 ++;
				SFX.SendMessage ("Click", null, SendMessageOptions.DontRequireReceiver);
			}
			if (hAxis2 < -0.1f && playerSelected2 > 1 && control2 == 2){
				debounce2 = -9f;
				playerSelected2 --;
				SFX.SendMessage ("Click", null, SendMessageOptions.DontRequireReceiver);
			}
		}
		
		now3 = 2f;
		if (Mathf.Abs(vAxis3) < 0.1f && Mathf.Abs(hAxis3) < 0.1f){
			debounce3 = 0f;
		}
		if (now3 + debounce3 > repeat3 && player1finished == false && Player1active.activeInHierarchy) {
			if (hAxis3 > 0.1f && playerSelected1 < 3 && control2 == 1){
				debounce3 = -9f;
				playerSelected1 ++;
				SFX.SendMessage ("Click", null, SendMessageOptions.DontRequireReceiver);
			}
			if (hAxis3 < -0.1f && playerSelected1 > 1 && control2 == 1){
				debounce3 = -9f;
				playerSelected1 --;
				SFX.SendMessage ("Click", null, SendMessageOptions.DontRequireReceiver);
			}
		}
		if (now3 + debounce3 > repeat3 && player2finished == false && Player2active.activeInHierarchy) {
			if (hAxis3 > 0.1f && playerSelected2 < 3 && control2 == 2){
				debounce3 = -9f;
				playerSelected2 ++;
				SFX.SendMessage ("Click", null, SendMessageOptions.DontRequireReceiver);
			}
			if (hAxis3 < -0.1f && playerSelected2 > 1 && control2 == 2){
				debounce3 = -9f;
				playerSelected2 --;
				SFX.SendMessage ("Click", null, SendMessageOptions.DontRequireReceiver);
			}
		}

		// Example: a pick of 1 shows player1 and hides the left arrow, since no lower choice
		// exists; 3 hides the right arrow.
		if (playerSelected1 == 1) {
			player1.SetActive (true);
			leftArrow1.SetActive(false);
		}
		else {
			player1.SetActive (false);
			leftArrow1.SetActive(true);
		}
		if (playerSelected1 == 2)
			player2.SetActive (true);
		else 
			player2.SetActive (false);
		if (playerSelected1 == 3) {
			player3.SetActive (true);
			rightArrow1.SetActive(false);
		}
		else {
			player3.SetActive (false);
			rightArrow1.SetActive(true);
		}
		
		if (playerSelected2 == 1) {
			player21.SetActive (true);
			leftArrow2.SetActive(false);
		}
		else {
			player21.SetActive (false);
			leftArrow2.SetActive(true);
		}
		if (playerSelected2 == 2)
			player22.SetActive (true);
		else 
			player22.SetActive (false);
		if (playerSelected2 == 3) {
			player23.SetActive (true);
			rightArrow2.SetActive(false);
		}
		else {
			player23.SetActive (false);
			rightArrow2.SetActive(true);
		}
		
		
		// Roll confirms device one's slot and saves its pick under "player1", while Enter saves
		// under "player2", so the keys follow the device, not the slot. Choosing the character the
		// other slot already confirmed plays Error and leaves this slot unconfirmed.
		if (Player1active.activeInHierarchy && control1 == 1 && Input.GetButtonDown("Roll")) {
			if (player2finished && playerSelected1 != playerSelected2){
				player1finished = true;
				SFX.SendMessage ("Enter", null, SendMessageOptions.DontRequireReceiver);
				PlayerPrefs.SetFloat ("player1", playerSelected1);
			}
			if (!player2finished) {
				player1finished = true;
				SFX.SendMessage ("Enter", null, SendMessageOptions.DontRequireReceiver);
				PlayerPrefs.SetFloat ("player1", playerSelected1);
			}
				
			if (player2finished && playerSelected1 == playerSelected2){
				SFX.SendMessage ("Error", null, SendMessageOptions.DontRequireReceiver);
			}
		}
		if (Player2active.activeInHierarchy && control1 == 2 && Input.GetButtonDown("Roll")) {
			if (player1finished && playerSelected1 != playerSelected2){
				player2finished = true;
				SFX.SendMessage ("Enter", null, SendMessageOptions.DontRequireReceiver);
				PlayerPrefs.SetFloat ("player1", playerSelected2);
			}
			if (!player1finished) {
				player2finished = true;
				SFX.SendMessage ("Enter", null, SendMessageOptions.DontRequireReceiver);
				PlayerPrefs.SetFloat ("player1", playerSelected2);
			}
			
			if (player1finished && playerSelected1 == playerSelected2){
				SFX.SendMessage ("Error", null, SendMessageOptions.DontRequireReceiver);
			}
		}
		if (Player1active.activeInHierarchy && control2 == 1 && Input.GetButtonDown("Enter")) {
			if (player2finished && playerSelected1 != playerSelected2){
				player1finished = true;
				SFX.SendMessage ("Enter", null, SendMessageOptions.DontRequireReceiver);
				PlayerPrefs.SetFloat ("player2", playerSelected1);
			}
			if (!player2finished) {
				player1finished = true;
				SFX.SendMessage ("Enter", null, SendMessageOptions.DontRequireReceiver);
				PlayerPrefs.SetFloat ("player2", playerSelected1);
			}
			
			if (player2finished && playerSelected1 == playerSelected2){
				SFX.SendMessage ("Error", null, SendMessageOptions.DontRequireReceiver);
			}
		}
		if (Player2active.activeInHierarchy && control2 == 2 && Input.GetButtonDown("Enter")) {
			if (player1finished && playerSelected1 != playerSelected2){
				player2finished = true;
				SFX.SendMessage ("Enter", null, SendMessageOptions.DontRequireReceiver);
				PlayerPrefs.SetFloat ("player2", playerSelected2);
			}
			if (!player1finished) {
				player2finished = true;
				SFX.SendMessage ("Enter", null, SendMessageOptions.DontRequireReceiver);
				PlayerPrefs.SetFloat ("player2", playerSelected2);
			}
			
			if (player1finished && playerSelected1 == playerSelected2){
				SFX.SendMessage ("Error", null, SendMessageOptions.DontRequireReceiver);
			}
		}
		
		// Joining runs after the confirm checks, so the press that joins a slot can't also confirm
		// it in this frame.
		if (Player2active.activeInHierarchy == false && Player1active.activeInHierarchy && control1 == 2 && Input.GetButtonDown("Roll")) {
			Player2active.SetActive(true);
			SFX.SendMessage ("Enter", null, SendMessageOptions.DontRequireReceiver);
		}
		if (Player2active.activeInHierarchy == false && Player1active.activeInHierarchy && control2 == 2 && Input.GetButtonDown("Enter")) {
			Player2active.SetActive(true);
			SFX.SendMessage ("Enter", null, SendMessageOptions.DontRequireReceiver);
		}
		
		// The first join always fills slot 1 and records which device made it; control1 and
		// control2 follow from the next frame.
		if (Player1active.activeInHierarchy == false && Player2active.activeInHierarchy == false && disclaimer == false && Input.GetButtonDown("Roll")) {
			Player1active.SetActive(true);
			SFX.SendMessage ("Enter", null, SendMessageOptions.DontRequireReceiver);
			PlayerPrefs.SetFloat ("firstPlayer", 1);
		}
		if (Player1active.activeInHierarchy == false && Player2active.activeInHierarchy == false && disclaimer == false && Input.GetButtonDown("Enter")) {
			Player1active.SetActive(true);
			SFX.SendMessage ("Enter", null, SendMessageOptions.DontRequireReceiver);
			PlayerPrefs.SetFloat ("firstPlayer", 2);
		}
		// Leaving hides an unconfirmed slot but keeps its pick. These run before the unconfirm
		// checks below, so one press either unconfirms or leaves, never both.
		if (Player2active.activeInHierarchy && player2finished == false && control1 == 2 && Input.GetButtonDown ("Shoot")) {
			Player2active.SetActive(false);
		}
		if (Player2active.activeInHierarchy && player2finished == false && control2 == 2 && Input.GetButtonDown ("Back")) {
			Player2active.SetActive(false);
		}
		if (Player1active.activeInHierarchy && player1finished == false && control1 == 1 && Input.GetButtonDown ("Shoot")) {
			Player1active.SetActive(false);
		}
		if (Player1active.activeInHierarchy && player1finished == false && control2 == 1 && Input.GetButtonDown ("Back")) {
			Player1active.SetActive(false);
		}
		
		
		
		
		
		// Unconfirming also stops the loads already started, so it cancels them during their wait.
		if (player1finished && control1 == 1 && Input.GetButtonDown("Shoot")){
			player1finished = false;
			StopCoroutine ("loadscene");
		}
		if (player1finished && control2 == 1 && Input.GetButtonDown("Back")){
			player1finished = false;
			StopCoroutine ("loadscene");
		}
		if (player2finished && control1 == 2 && Input.GetButtonDown("Shoot")){
			player2finished = false;
			StopCoroutine ("loadscene");
		}
		if (player2finished && control2 == 2 && Input.GetButtonDown("Back")){
			player2finished = false;
			StopCoroutine ("loadscene");
		}
		
		// StartCoroutine runs again on every frame these conditions hold, so several loadscene
		// runs can be waiting at once.
		if (Player1active.activeInHierarchy && Player2active.activeInHierarchy == false && player1finished == true) {
			StartCoroutine ("loadscene");
		}
		if (Player1active.activeInHierarchy == false && Player2active.activeInHierarchy && player2finished == true) {
			StartCoroutine ("loadscene");
		}
		// Both slots confirmed; a confirmed slot can't be left, so both are joined here.
		if (Player1active.activeInHierarchy && Player1active.activeInHierarchy && player1finished == true && player2finished == true) {
			StartCoroutine ("loadscene");
		}
		
		if (Player1active.activeInHierarchy || disclaimer){
			join1.SetActive(false);
		}
		else{
			join1.SetActive(true);
		}
		if (Player2active.activeInHierarchy || disclaimer){
			join2.SetActive(false);
		}
		else{
			join2.SetActive(true);
		}
		
		if (disclaimer){
			quitting.SetActive(true);
		}
		else {
			quitting.SetActive(false);
		}
		
		
		// Once the quit prompt has hidden the join prompts, backedout is false, so a press that
		// closes the prompt here can't reopen it through the next check in the same frame.
		if (disclaimer && !backedout && Input.GetButtonDown("Shoot") || disclaimer &&  !backedout && Input.GetButtonDown("Back")){
			Debug.Log ("back button");
			disclaimer = false;
		}
		// With nobody joined, Shoot or Back opens the quit prompt instead of leaving a slot.
		if (backedout && !disclaimer && Input.GetButtonDown("Shoot") || backedout && !disclaimer && Input.GetButtonDown("Back")){
			disclaimer = true;
			Debug.Log ("disclaimer");
			
		}
		
		if (disclaimer && Input.GetButtonDown("Roll") || disclaimer && Input.GetButtonDown("Enter")){
			Debug.Log ("QUIT");
			Application.Quit();
		}
		
		
		// Uses the join prompts set earlier in this frame; the result is read by the next frame's
		// checks.
		if (join1.activeInHierarchy && join2.activeInHierarchy){
			backedout = true;
		}
		else {
			backedout = false;
		}
		if (backedout){
			quit.SetActive(true);
		}
		else {
			quit.SetActive(false);
		}
		if (disclaimer){
			Text.SetActive(false);
		}
		else {
			Text.SetActive(true);
		}
		
		
		if (Player1active.activeInHierarchy || Player2active.activeInHierarchy){
			unselect.SetActive(true);
		}
		else {
			unselect.SetActive(false); 
		}
	}
	
	/// <summary>
	/// Records how many slots are joined, waits 0.5 s so a Shoot or Back can still unconfirm and
	/// stop it, then loads based on progress.
	/// </summary>
	IEnumerator loadscene() {
		if (Player1active.activeInHierarchy && Player2active.activeInHierarchy){
			PlayerPrefs.SetFloat ("players", 2f);
		}
		else {
			PlayerPrefs.SetFloat ("players", 1f);
		}
		// With only slot 2 joined, its device becomes first: control2 == 2 means device two holds
		// slot 2, giving 2; control1 == 2 means device one does, giving 1.
		if (Player1active.activeInHierarchy == false && Player2active.activeInHierarchy && control2 == 2){
			PlayerPrefs.SetFloat ("firstPlayer", 2);
		}
		if (Player1active.activeInHierarchy == false && Player2active.activeInHierarchy && control1 == 2){
			PlayerPrefs.SetFloat ("firstPlayer", 1);
		}
		
		yield return new WaitForSeconds(0.5f);
		// A value of 1 goes to "Loading" with level 1, and a value above 1 goes to "LevelSelect".
		// A value below 1, which GetFloat returns when the key was never saved, loads neither.
		if (levelsUnlocked == 1){
			PlayerPrefs.SetFloat ("level", 1f);
			SceneManager.LoadScene ("Loading");
		}
		if (levelsUnlocked > 1){
			SceneManager.LoadScene ("LevelSelect");
		}
	}
}
