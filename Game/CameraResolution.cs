/*
 * Fits the attached camera's viewport to a centred 16:9 box, recomputed from Start and Update
 * whenever the window size changes, and outside the editor clears the whole screen to black before
 * culling so the bars stay black.
 */
using UnityEngine;

public class CameraResolution : MonoBehaviour {

	int ScreenSizeX;
	int ScreenSizeY;
	
	void RescaleCamera() {
		if(Screen.width == ScreenSizeX && Screen.height == ScreenSizeY)
			return;
		
		float targetaspect = 16.0f / 9.0f;
		float windowaspect = (float)Screen.width / (float)Screen.height;
		float scaleheight = windowaspect / targetaspect;
		
		Camera camera = GetComponent<Camera>();
		
		// A 4:3 window gives scaleheight 1.333/1.778 = 0.75, so the viewport is 0.75 high with
		// bars of 0.125 above and below.
		if (scaleheight < 1.0f)
		{  
			Rect rect = camera.rect;
			
			rect.width = 1.0f;
			rect.height = scaleheight;
			rect.x = 0;
			rect.y = (1.0f - scaleheight) / 2.0f;
			
			camera.rect = rect;
		}
		else 
		{
			float scalewidth = 1.0f / scaleheight;
			
			Rect rect = camera.rect;
			
			rect.width = scalewidth;
			rect.height = 1.0f;
			rect.x = (1.0f - scalewidth) / 2.0f;
			rect.y = 0;
			
			camera.rect = rect;
		}
		
		ScreenSizeX = Screen.width;
		ScreenSizeY = Screen.height;
	}
	
	void OnPreCull() {
		
		if (Application.isEditor) return;
		Rect wp = Camera.main.rect;
		
		Rect nr = new Rect(0, 0, 1, 1);
		
		Camera.main.rect = nr;
		GL.Clear(true, true, Color.black);
		
		Camera.main.rect = wp;
		
	}
	void Start() {
		RescaleCamera();
	}
	
	// Will rescale the camera every frame, its not best option but works if resolution is changed in game
	void Update() {
		RescaleCamera();
	}
}
