using UnityEngine;

/// <summary>
/// Freezes game time for pauseTime seconds of real time.
/// </summary>
public class HitPause : MonoBehaviour 
{
	public float pauseTime = 0.1f;
	private bool paused;
	private float pauseTimer;

	public void DoHitPause()
	{
		paused = true;
		pauseTimer = Time.realtimeSinceStartup;
		Time.timeScale = 0;
	}

	// Update is called once per frame
	void Update () 
	{
		if(paused && Time.realtimeSinceStartup - pauseTimer > pauseTime)
		{
			paused = false;
			Time.timeScale = 1;
		}
	}
}
