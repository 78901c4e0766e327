using UnityEngine;

/// <summary>
/// Added to the camera on a hit: shakes it about its place for shakeTime, then puts it back and
/// removes itself.
/// </summary>
public class HitShaker : MonoBehaviour 
{
	private float shakeTime = 0.2f;
	private float shakeAmount = 10.0f;
	private float shakeTimer;
	private Vector3 startPos;

	// Use this for initialization
	void Start () 
	{
		startPos = transform.position;
		shakeTimer = Time.time;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(Time.time - shakeTimer < shakeTime)
		{
			transform.position = startPos + new Vector3(Random.Range(-shakeAmount, shakeAmount), Random.Range(-shakeAmount, shakeAmount), 0);
		}
		else
		{
			transform.position = startPos;
			Destroy(this);
		}
	}
}
