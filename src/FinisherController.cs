using UnityEngine;

/// <summary>
/// On the main camera: shows the finisher, the attacker's and the victim's trailers.
/// </summary>
public class FinisherController : MonoBehaviour 
{
	public void SpawnFinisher(GameObject attackerTrailer, GameObject victimTrailer, Texture attackerTexture)
	{
		attackerTrailer.renderer.material.mainTexture = attackerTexture;
		Vector3 middle = (attackerTrailer.transform.position + victimTrailer.transform.position) / 2;
		transform.position = new Vector3(middle.x, middle.y, transform.position.z);
	}
}
