/*
 * Flags the game as paused whenever Time.timeScale is near zero and, when the Steam overlay opens,
 * freezes time unless already paused, resuming on close only if the overlay caused the pause.
 */
using UnityEngine;
using Steamworks;

public class Overlay : MonoBehaviour {

	protected Callback<GameOverlayActivated_t> m_GameOverlayActivated;

	public bool paused;
	public bool overlayPause;

	void Update(){
		if(Time.timeScale <= 0.002){
			paused = true;
		}else{
			paused = false;
		}
		
		if(paused == true){
			Debug.Log ("PAUSED");
		}
	}
	
	private void OnEnable() {
		// The callback is only registered when Steam is initialized, so otherwise the overlay
		// never pauses.
		if (SteamManager.Initialized) {
			m_GameOverlayActivated = Callback<GameOverlayActivated_t>.Create(OnGameOverlayActivated);
		}
	}

	private void OnGameOverlayActivated(GameOverlayActivated_t pCallback) {
        if (pCallback.m_bActive != 0) {
            Debug.Log("Steam Overlay has been activated");
            if (!paused) {
                Time.timeScale = 0;
                overlayPause = true;
            }
                
        } else {
            Debug.Log("Steam Overlay has been closed");
            if (overlayPause) {
                Time.timeScale = 1;
                overlayPause = false;
            }
                
        }
	}
}
