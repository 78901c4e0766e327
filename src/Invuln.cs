using UnityEngine;

/// <summary>
/// Keeps a player from being hit for invulnTime seconds after it starts.
/// </summary>
public class Invuln : MonoBehaviour 
{
	public float invulnTime = 1.0f;
	private float startTime;

	// Use this for initialization
	void Start () 
	{
		startTime = Time.time;
	}

	public bool IsInvuln()
	{
		return Time.time - startTime < invulnTime;
	}
}
