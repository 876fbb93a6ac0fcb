using UnityEngine;

/// <summary>
/// Camera shake. Set shake to a positive duration and it falls by decreaseFactor per second.
/// </summary>
public class Shake : MonoBehaviour 
{
    public Transform camTransform;
    public float shake;
	
	public float shakeAmount = 0.7f;
	public float decreaseFactor = 1.0f;
	
	Vector3 originalPos;
	
	void Awake()
	{
		if (camTransform == null)
		{
			camTransform = GetComponent(typeof(Transform)) as Transform;
		}
	}
	
	void OnEnable()
	{
		// The rest position is captured on enable. Moving the camera while it is enabled will be
		// undone by the offsets from the captured position.
		originalPos = camTransform.localPosition;
	}

	void Update() 
	{
        if (shake > 0)
        {
            // Each frame gives a fresh random offset of up to shakeAmount units. Once shake hits
            // zero the camera is back at its rest position.
            camTransform.localPosition = originalPos + Random.insideUnitSphere * shakeAmount;		  
		    shake -= (Time.deltaTime * decreaseFactor);
        }
        else
        {
            shake = 0f;
            camTransform.localPosition = originalPos;
        }
	}
}
