using UnityEngine;

/// <summary>
/// Holds the object's named sprite animations and starts them by name.
/// </summary>
public class AnimationPlayer : MonoBehaviour 
{
	public SpriteAnimation[] animations;

	public SpriteAnimation Play(string animName)
	{
		SpriteAnimation anim = System.Array.Find(animations, a => a.name == animName);
		anim.startTime = Time.time;
		return anim;
	}
}
