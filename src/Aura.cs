using UnityEngine;

/// <summary>
/// Glow around a player on a kill streak; follows rootXform.
/// </summary>
public class Aura : MonoBehaviour 
{
	public Transform rootXform;

	// Update is called once per frame
	void Update () 
	{
		transform.position = rootXform.position;
	}
}
