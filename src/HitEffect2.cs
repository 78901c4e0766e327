/*
 * Drives a short downward streak that follows rootXform. For 0.3 s it slides down from rootXform
 * plus startOffset at 720 units per second, never going below the root's bottom edge (half its
 * renderer height under its center). It grows by 19 per second for the first 0.15 s, then destroys
 * itself. rootXform and startOffset must be set right after Instantiate.
 */
using UnityEngine;

public class HitEffect2 : MonoBehaviour 
{
	float lifetimer;
	float lifetime = 0.3f;

	private float scaleRate = 19.0f;
	private float scaleTime= 0.15f;
	private float moveRate = 720.0f;
	private float moveOffset;
	public Transform rootXform;
	public Vector3 startOffset;

	// Use this for initialization
	void Start () 
	{
		lifetimer = Time.time;
		moveOffset = 0;
	}

	void LateUpdate()
	{
		if(Time.time - lifetimer < lifetime)
		{
			moveOffset += moveRate*Time.deltaTime;
			Vector3 targetPos = rootXform.position + startOffset + (Vector3.down*moveOffset);
			Vector3 floorPos = rootXform.position + (Vector3.down * (rootXform.gameObject.renderer.bounds.size.y/2));
			Vector3 finalPos = targetPos;
			if(targetPos.y < floorPos.y)
			{
				finalPos = floorPos;
			}
			transform.position = finalPos;

			if(Time.time - lifetimer < scaleTime)
			{
				transform.localScale += Vector3.one * Time.deltaTime * scaleRate;
			}
		}
		else
		{
			Destroy(gameObject);
		}
	}
}
