using UnityEngine;

/// <summary>
/// Half-size streak flying along its own forward axis for 0.25 s; callers set the direction with a
/// Y rotation.
/// </summary>
public class HitEffect3AltAccent : MonoBehaviour 
{

	private float lifeTimer;
	private float lifeTime = 0.25f;
	private float moveSpeed = 1500.0f;

	// Use this for initialization
	void Start () 
	{
		lifeTimer = Time.time;
		transform.localScale *= 0.5f;
		//turn on animation
		transform.GetChild(0).gameObject.GetComponent<AnimationPlayer>().Play("Effect");
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(Time.time - lifeTimer < lifeTime)
		{
		// At 1500 units per second it travels about 375 units over its life.
		transform.position += transform.forward * Time.deltaTime * moveSpeed;
		}
		else
		{
			Destroy(gameObject);
		}
	}
}
