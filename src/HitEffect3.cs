using UnityEngine;

/***NOTE!!! Not used. Replaced by alt 3 version**/
public class HitEffect3 : MonoBehaviour 
{
	float lifetimer;
	public Transform rootXform;
	public Vector3 startOffset;
	private float lifetime = 0.4f;
	private float moveTime = 0.05f;
	private float speed = 100;
	private float accel = 20.0f;
	private float scaleRate = 15.0f;

	// Use this for initialization
	void Start () 
	{
		lifetimer = Time.time;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(Time.time - lifetimer < lifetime)
		{
			float xScale = transform.localScale.x - Time.deltaTime * scaleRate;
			// Clamped so a large frame step cannot flip the scale negative.
			if(xScale < 0)
			{
				xScale = 0;
			}
			transform.localScale = new Vector3(xScale, transform.localScale.y, transform.localScale.z);
			accel += Time.deltaTime * accel;
			transform.position = new Vector3(rootXform.position.x, rootXform.position.y + startOffset.y, transform.position.z);
		}
		else
		{
			Destroy(gameObject);
		}

	}
}
