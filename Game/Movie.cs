using UnityEngine;

public class Movie : MonoBehaviour 
{
	public MovieTexture movTex;
	public bool loop;
	
	void Start () 
	{
		// The video goes on this object's own Renderer material, so the surface needs a Renderer.
		GetComponent<Renderer>().material.mainTexture = movTex;
		movTex.Play();
		movTex.loop = loop;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
