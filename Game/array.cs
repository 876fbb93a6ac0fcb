/*
 * Holds both heroes in a two-slot list, and each frame records in closest the transform of the
 * hero nearest this object, with minDistance holding that distance.
 */
using UnityEngine;

[System.Serializable]
public class array : MonoBehaviour {
	
	public GameObject Hero;
	public GameObject Hero2;

	public UnityScript.Lang.Array arr = new UnityScript.Lang.Array();
	public Transform closest;
	public float minDistance = 100;
	
	public virtual void Start()
	{
		arr.Push(Hero);
		// Setting length to 2 after one push opens the second slot so that index 1 can be
		// assigned.
		arr.length = 2;
		
		arr[1] = Hero2;
		
		print(arr[0]);
		print(arr[1]);
	}
	
	public virtual void Update()
	{
		// minDistance starts afresh each frame, so closest is the nearer hero now.
		minDistance = Mathf.Infinity;
		foreach(GameObject hero in arr) {
			float distance = Vector3.Distance(transform.position, hero.transform.position);
			
			if(distance < minDistance) {
				closest = hero.transform;
				minDistance = distance;
			}
		}
	}
}
