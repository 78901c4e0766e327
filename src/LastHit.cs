using UnityEngine;

/// <summary>
/// On the main camera: centres the view on the player who made the last hit.
/// </summary>
public class LastHit : MonoBehaviour 
{
	public void DoLastHit(GameObject attacker)
	{
		transform.position = new Vector3(attacker.transform.position.x, attacker.transform.position.y, transform.position.z);
	}
}
