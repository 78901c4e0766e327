using System.Collections.Generic;
using System.Net.Sockets;
using UnityEngine;

/// <summary>
/// On the main camera: starts the match, spawning the characters and filling Globals.
/// </summary>
public class Match : MonoBehaviour 
{
	public string[] characters;
	public Vector3[] spawnPoints;
	public GameObject[] meters;
	public int stockCount = 4;
	// Online, kills and KOs are sent to the game server at host and port.
	public bool onlineEnabled = false;
	public string host = "localhost";
	public int port = 7777;

	// Use this for initialization
	void Start () 
	{
		Globals.stockCount = stockCount;
		Globals.meterUIs = meters;
		Globals.players = new List<GameObject>();
		for(int i = 0; i < characters.Length; i++)
		{
			GameObject player = Instantiate(Resources.Load("Prefabs/Characters/" + characters[i])) as GameObject;
			player.transform.position = spawnPoints[i];
			player.GetComponent<InputHandler>().playerNumber = i + 1;
			player.GetComponent<PlayerData>().lives = stockCount;
			Globals.players.Add(player);
		}
		Globals.onlineEnabled = onlineEnabled;
		if(onlineEnabled)
		{
			Globals.sock = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
			Globals.sock.Connect(host, port);
		}
	}
}
