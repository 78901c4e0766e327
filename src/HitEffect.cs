using UnityEngine;

/// <summary>
/// Marks the camera that shows hit effects; CollisionHandler only looks it up.
/// </summary>
public class HitEffect : MonoBehaviour 
{
}
