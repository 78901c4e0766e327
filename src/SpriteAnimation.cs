using UnityEngine;

/// <summary>
/// A named run of frameCount sprite frames at frameRate frames per second.
/// </summary>
[System.Serializable]
public class SpriteAnimation
{
	public string name;
	public int frameCount;
	public float frameRate = 30.0f;
	public bool loop;
	internal float startTime = float.NegativeInfinity;

	public bool IsPlaying()
	{
		return loop || Time.time - startTime < frameCount / frameRate;
	}
}
