using UnityEngine;

/// <summary>
/// Dust thrown off a wall: drifts along dir for its lifetime, then destroys itself.
/// </summary>
public class DustBall : MonoBehaviour 
{
	public Vector3 dir;
	private float speed = 60.0f;
	private float lifetime = 0.5f;
	private float lifetimer;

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
			transform.position += dir * speed * Time.deltaTime;
		}
		else
		{
			Destroy(gameObject);
		}
	}
}
