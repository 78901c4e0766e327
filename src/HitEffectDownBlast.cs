/*
 * Plays a blast built from two children, BG and FG, for 0.4 s and then destroys itself. Start sets
 * both x scales to zero, cuts their z scale to 70% and sets BG's alpha to 0.7. Update widens both
 * at 1000 per second until BG reaches its original x scale, then snaps both to that value once.
 * For example, an original scale of 150 is reached after about 0.15 s. FG's _VOffset drops by 1.5
 * per second, scrolling its texture along V for the whole lifetime.
 */
using UnityEngine;

public class HitEffectDownBlast : MonoBehaviour 
{

	private Transform bgXform;
	private Transform fgXform;
	private float scaleSpeed;
	private float uvSpeed;
	private float lifeTime = 0.4f;
	private float lifeTimer;
	private float startXScale;
	private float curV;
	private bool doneScaling;

	// Use this for initialization
	void Start () 
	{
		uvSpeed = 1.5f;
		scaleSpeed = 1000.0f;

		curV = 0.0f;
		doneScaling = false;
		bgXform = transform.FindChild("BG");
		fgXform = transform.FindChild("FG");
		startXScale = bgXform.localScale.x;
		bgXform.localScale = new Vector3(0, bgXform.localScale.y, bgXform.localScale.z * 0.7f);
		fgXform.localScale = new Vector3(0, fgXform.localScale.y, fgXform.localScale.z * 0.7f);
		Color color = bgXform.gameObject.renderer.material.color;
		color.a = 0.7f;
		bgXform.gameObject.renderer.material.color = color;
		lifeTimer = Time.time;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(Time.time - lifeTimer < lifeTime)
		{
			curV -= Time.deltaTime * uvSpeed;
			if(bgXform.localScale.x < startXScale)
			{
				bgXform.localScale = new Vector3(bgXform.localScale.x + Time.deltaTime * scaleSpeed, bgXform.localScale.y, bgXform.localScale.z);	
				fgXform.localScale = new Vector3(fgXform.localScale.x + Time.deltaTime * scaleSpeed, fgXform.localScale.y, fgXform.localScale.z);	
			}
			else
			{
				if(!doneScaling)
				{
					doneScaling = true;
					bgXform.localScale = new Vector3(startXScale, bgXform.localScale.y, bgXform.localScale.z);	
					fgXform.localScale = new Vector3(startXScale, fgXform.localScale.y, fgXform.localScale.z);	
				}

			}


			fgXform.gameObject.renderer.material.SetFloat("_VOffset", curV);
		}
		else
		{
			Destroy(gameObject);
		}
	}
}
