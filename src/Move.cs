using UnityEngine;

/// <summary>
/// Moves the player sideways, never in a direction a wall has disabled.
/// </summary>
public class Move : MonoBehaviour 
{
	public float speed = 300.0f;
	private bool canMoveLeft = true;
	private bool canMoveRight = true;

	// dir is the horizontal input, from -1 (left) to 1 (right)
	public void MoveSideways(float dir)
	{
		if((dir < 0 && canMoveLeft) || (dir > 0 && canMoveRight))
		{
			transform.position += new Vector3(dir * speed * Time.deltaTime, 0, 0);
		}
	}

	public void EnableMove()
	{
		canMoveLeft = true;
		canMoveRight = true;
	}

	public void DisableMoveLeft()
	{
		canMoveLeft = false;
	}

	public void DisableMoveRight()
	{
		canMoveRight = false;
	}
}
