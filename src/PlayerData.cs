using UnityEngine;

/// <summary>
/// A player's stock, combo and kill state.
/// </summary>
public class PlayerData : MonoBehaviour 
{
	public int lives;
	public int killCombo;
	public int killedCount;
	public GameObject aura;
	public GameObject philanthropist;
	public Vector3 lastPos;

	// Runs after every Update, so lastPos is where the player ended the last frame.
	void LateUpdate()
	{
		lastPos = transform.position;
	}

	public void DestroyPhilanthropist()
	{
		if(philanthropist != null)
		{
			Destroy(philanthropist);
			philanthropist = null;
		}
	}

	public void ClearKilledCount()
	{
		killedCount = 0;
	}
}
