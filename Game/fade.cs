using UnityEngine;

public class fade : MonoBehaviour {

	public float minimum=1f;
	public float maximum;
	public float duration=2;
	private float startTime;
	public SpriteRenderer sprite;
	// Use this for initialization
	void Start () {
		sprite = GetComponent<SpriteRenderer>();
		startTime = Time.time;

	}
	
	// Update is called once per frame
	void Update () {
		// t reaches 1 after duration seconds; SmoothStep clamps it, so alpha then holds at
		// maximum.
		float t = (Time.time - startTime)/duration;
		sprite.color = new Color(1,1,1,Mathf.SmoothStep(minimum, maximum, t));
	}
}
