using System.Collections.Generic;
using System.Net.Sockets;
using UnityEngine;

/// <summary>
/// Match-wide state, filled by Match when the match starts.
/// </summary>
public static class Globals
{
	public static bool onlineEnabled;
	public static Socket sock;
	public static GameObject[] meterUIs;
	public static List<GameObject> players = new List<GameObject>();
	public static int stockCount;
}
