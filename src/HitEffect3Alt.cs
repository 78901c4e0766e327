/*
 * Pins an effect to rootXform plus startOffset every frame while its child's "Effect" animation
 * plays. Once the SpriteAnimation returned by Play stops, the object shrinks uniformly at 15 per
 * second for 0.2 s, clamped at zero, and then destroys itself. rootXform must be set before the
 * first Update.
 */
using UnityEngine;

public class HitEffect3Alt : MonoBehaviour 
{
	public Transform rootXform;
	public Vector3 startOffset;
	private SpriteAnimation anim;
	private bool shrinking;
	private float shrinkTimer;
	private float scaleRate = 15.0f;
	private float shrinkTime = 0.2f;

	// Use this for initialization
	void Start () 
	{
		anim = transform.GetChild(0).gameObject.GetComponent<AnimationPlayer>().Play("Effect");
		shrinking = false;
	}
	
	// Update is called once per frame
	void Update () 
	{
		transform.position = rootXform.position + startOffset;
		if(!shrinking)
		{
			if(!anim.IsPlaying())
			{
				shrinking = true;
				shrinkTimer = Time.time;
			}
		}

		if(shrinking)
		{
			if(Time.time - shrinkTimer < shrinkTime)
			{
				transform.localScale -= Time.deltaTime * scaleRate * Vector3.one;
				if(transform.localScale.x < 0 || transform.localScale.y < 0 || transform.localScale.z < 0)
				{
					transform.localScale = Vector3.zero;
				}
			}
			else
			{
				Destroy(gameObject);
			}
		}
	}
}
