using UnityEngine;

/// <summary>
/// The computer player's script; the match only switches it on and off.
/// </summary>
public class AI : MonoBehaviour 
{
}
