using UnityEngine;

/// <summary>
/// Hands this player's input to Move and Jump each frame while isEnabled.
/// </summary>
public class InputHandler : MonoBehaviour 
{
	public int playerNumber = 1;
	public bool isEnabled = true;

	// Update is called once per frame
	void Update () 
	{
		if(isEnabled)
		{
			GetComponent<Move>().MoveSideways(Input.GetAxis("Horizontal" + playerNumber));
			if(Input.GetButtonDown("Jump" + playerNumber))
			{
				GetComponent<Jump>().DoJump();
			}
			if(Input.GetButtonDown("Attack" + playerNumber))
			{
				GetComponent<Jump>().JumpAttack();
			}
		}
	}
}
