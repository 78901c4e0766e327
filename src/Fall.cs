/*
 * Moves the object down each frame by the time elapsed since the fall began times the gravity,
 * which is 30 normally or 60 after FastFall. StartFall backdates the start by 0.5 s, so the first
 * frame drops about 15 units. It ignores calls made while the object is already falling.
 */
using UnityEngine;

public class Fall : MonoBehaviour {
	private float fallStartTime;
	private bool canFall;
	private float fallGravity = 30;
	private float fastFallGravity = 60;
	private float curGravity;

	// Use this for initialization
	void Start () 
	{
		curGravity = fallGravity;
		StartFall();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(canFall)
		{
			transform.position = new Vector3(transform.position.x, transform.position.y - (Time.time - fallStartTime)*(curGravity), transform.position.z);
		}
	}

	public void StartFall()
	{
		if(canFall == false)
		{
			fallStartTime = Time.time - 0.5f;
			canFall = true;
		}
	}

	public void StopFall()
	{
		canFall = false;
	}

	public void FastFall()
	{
		curGravity = fastFallGravity;
	}

	public void CancelFastFall()
	{
		curGravity = fallGravity;
	}
}
