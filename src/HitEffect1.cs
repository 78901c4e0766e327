using UnityEngine;

/// <summary>
/// Non-looping particle burst removed after one second.
/// </summary>
public class HitEffect1 : MonoBehaviour 
{
	float lifetimer;
	private float lifetime = 1.0f;

	// Use this for initialization
	void Start () 
	{
		ParticleSystem sys = GetComponent<ParticleSystem>();
		sys.loop = false;
		lifetimer = Time.time;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(Time.time - lifetimer > lifetime)
		{
			Destroy(gameObject);
		}
	}
}
