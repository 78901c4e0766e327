using UnityEngine;

/// <summary>
/// A jump rises for jumpTime with the fall held off, then falls; a jump attack in the air dives
/// with a fast fall until the player lands or sticks to a wall.
/// </summary>
public class Jump : MonoBehaviour 
{
	public int maxJumps = 2;
	public float jumpSpeed = 1200.0f;
	public float jumpTime = 0.25f;
	private int jumpCount;
	private float jumpTimer;
	private bool jumping;
	private bool attacking;
	private bool grounded;
	private Fall fall;

	// Use this for initialization
	void Start () 
	{
		fall = GetComponent<Fall>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(jumping)
		{
			if(Time.time - jumpTimer < jumpTime)
			{
				fall.StopFall();
				transform.position += Vector3.up * jumpSpeed * Time.deltaTime;
			}
			else
			{
				jumping = false;
				fall.StartFall();
			}
		}
	}

	// Ground and wall contact reset the jump count before Update each frame, so grounded holds for
	// this frame only.
	void LateUpdate()
	{
		grounded = false;
	}

	public void DoJump()
	{
		if(jumpCount < maxJumps)
		{
			jumpCount++;
			jumping = true;
			jumpTimer = Time.time;
		}
	}

	public void JumpAttack()
	{
		if(!grounded && !attacking)
		{
			attacking = true;
			jumping = false;
			fall.StartFall();
			fall.FastFall();
		}
	}

	public void ResetJumpCount()
	{
		jumpCount = 0;
		grounded = true;
		EndAttack();
	}

	public void WallStick()
	{
		jumping = false;
		EndAttack();
	}

	public bool IsJumping()
	{
		return jumping;
	}

	public bool IsJumpAttacking()
	{
		return attacking;
	}

	void EndAttack()
	{
		if(attacking)
		{
			attacking = false;
			fall.CancelFastFall();
		}
	}
}
