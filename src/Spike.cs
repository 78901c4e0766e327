using UnityEngine;

/// <summary>
/// Added to a kicked player: takes a life, then drives the player away from the spiker for
/// spikeTime and removes itself.
/// </summary>
public class Spike : MonoBehaviour 
{
	public GameObject spiker;
	public bool playSpikeSFX = true;
	private float spikeTime = 0.25f;
	private float spikeSpeed = 200.0f;
	private float spikeTimer;
	private Vector3 dir;

	// Use this for initialization
	void Start () 
	{
		PlayerData data = GetComponent<PlayerData>();
		data.lives -= 1;
		data.killedCount += 1;
		if(playSpikeSFX)
		{
			AudioSource.PlayClipAtPoint(Resources.Load("Sounds/Spike") as AudioClip, transform.position);
		}
		dir = transform.position - spiker.transform.position;
		dir.Normalize();
		spikeTimer = Time.time;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(Time.time - spikeTimer < spikeTime)
		{
			transform.position += dir * spikeSpeed * Time.deltaTime;
		}
		else
		{
			Destroy(this);
		}
	}
}
