/*
 * Blinks an effect pinned to rootXform plus startOffset by alternating visible and hidden phases.
 * On each hide, the object is parked at hideVec, turned by turnRate about the forward axis, and
 * has its x and y scale mirrored. After the second hide, about 0.35 s in, turnCount reaches
 * maxTurnCount and the object is destroyed.
 */
using UnityEngine;

public class HitEffect5 : MonoBehaviour 
{
	public Transform rootXform;
	public Vector3 startOffset;
	private float fadeTimer;
	private float fadeTime;
	private float fadeTimeHidden = 0.05f;
	private float fadeTimeShown = 0.15f;
	private bool faded;
	private int turnCount;
	private int maxTurnCount = 2;
	private float turnRate = 60;
	private Vector3 hideVec;

	// Use this for initialization
	void Start () 
	{
		faded = false;
		fadeTimer = Time.time;
		turnCount = 0;
		hideVec = new Vector3(10000, 10000, 10000);
		fadeTime = fadeTimeShown;
		transform.RotateAround(Vector3.forward, 45);
	}
	
	// Update is called once per frame
	void Update () 
	{

		// Visible for fadeTimeShown (0.15 s) and hidden for fadeTimeHidden (0.05 s).
		if(Time.time - fadeTimer > fadeTime)
		{
			fadeTimer = Time.time;
			if(faded == false)
			{
				faded = true;
				transform.position = hideVec;
				transform.RotateAround(Vector3.forward, turnRate);
				transform.localScale = new Vector3(-transform.localScale.x, -transform.localScale.y, transform.localScale.z);
				turnCount++;
				fadeTime = fadeTimeHidden;
			}
			else
			{
				faded = false;
				fadeTime = fadeTimeShown;
			}
		}
		
		if(faded == false)
		{
			transform.position = rootXform.transform.position + startOffset;
		}

		if(turnCount >= maxTurnCount)
		{
			Destroy(gameObject);
		}
	}
}
