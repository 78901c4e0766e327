using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A scripted match: player 1 slides into a wall, then jumps and dive-kicks player 2 until the final hit.
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		Match match = Scene.Build();
		// --online <port>: kills and KOs go to the game server on this machine.
		if(args.Length == 2 && args[0] == "--online")
		{
			match.onlineEnabled = true;
			match.port = int.Parse(args[1]);
		}
		HashSet<GameObject> seen = new HashSet<GameObject>(Engine.scene);
		Engine.Step(Scene.FrameTime);
		List<int> lives = Globals.players.ConvertAll(p => p.GetComponent<PlayerData>().lives);
		float jumpTime = -10;
		int end = 3600;
		for(int frame = 0; frame < end; frame++)
		{
			Transform p1 = Globals.players[0].transform;
			Transform p2 = Globals.players[1].transform;
			// Player 1 walks up to player 2, jumps, closes in once above it and dives.
			bool above = p1.position.y > p2.position.y + 160;
			float target = Time.time < 1 ? -1000 : p2.position.x - (above ? 55 : 90);
			Input.axes["Horizontal1"] = Math.Clamp((target - p1.position.x) / 5, -1, 1);
			if(Math.Abs(target - p1.position.x) < 1 && (above || Time.time - jumpTime > 1.2f))
			{
				Input.buttonsDown.Add(above ? "Attack1" : "Jump1");
				jumpTime = above ? jumpTime : Time.time;
			}
			// A kicked player 2 sinks; it jumps, and the landing puts it back on top of the arena.
			if(p2.position.y < -130)
			{
				Input.buttonsDown.Add("Jump2");
			}
			Engine.Step(Scene.FrameTime);

			foreach(GameObject obj in Engine.scene)
			{
				if(seen.Add(obj) && !Globals.players.Contains(obj))
				{
					Debug.Log(string.Format("{0:F2} spawned {1} at {2}", Time.time, obj.name, obj.transform.position));
				}
			}
			for(int i = 0; i < lives.Count; i++)
			{
				PlayerData data = Globals.players[i].GetComponent<PlayerData>();
				if(data.lives != lives[i])
				{
					lives[i] = data.lives;
					Debug.Log(string.Format("{0:F2} P{1} is kicked: {2} lives left; P{3} combo {4}", Time.time, i + 1, data.lives, 2 - i, Globals.players[1 - i].GetComponent<PlayerData>().killCombo));
				}
			}
			if(end == 3600 && Globals.players.TrueForAll(p => !p.GetComponent<InputHandler>().isEnabled))
			{
				Debug.Log(string.Format("{0:F2} KO: the final hit", Time.time));
				end = frame + 30;
			}
		}
	}
}
