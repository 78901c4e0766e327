/*
 * Each test builds the match, advances it one fixed frame at a time, drives player 1 through the
 * shared Input axes and buttons, and reads the outcome from Globals, the scene and the players'
 * components. All of this state is static and shared, which is why parallel runs are turned off.
 * The Dive helper sets up a falling attack and steps until player 1's kill combo changes or 30
 * frames pass, so most hit tests go through it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays in the example's scene, after both players have landed and lost their invulnerability.
public class MatchTests
{
	/// <summary>
	/// xUnit makes a new instance for every test, so this initializer builds a fresh match before
	/// each constructor run.
	/// </summary>
	private Match match = Scene.Build();

	public MatchTests()
	{
		Step(80);
	}

	/// <summary>
	/// Takes a 1-based number: P(1) is index 0, the first spawned character, "Red(Clone)".
	/// </summary>
	static GameObject P(int number)
	{
		return Globals.players[number - 1];
	}

	/// <summary>
	/// Every frame advances the engine by the same Scene.FrameTime, so frame counts in the tests
	/// stand for fixed spans of time.
	/// </summary>
	static void Step(int frames = 1)
	{
		for(int i = 0; i < frames; i++)
		{
			Engine.Step(Scene.FrameTime);
		}
	}

	/// <summary>
	/// Spawned copies end in "(Clone)", and so do the players, so they are taken out. Only root
	/// objects are in the scene list, so an effect's children are not counted separately.
	/// </summary>
	static List<GameObject> Effects()
	{
		return Engine.scene.FindAll(o => o.name.EndsWith("(Clone)") && !Globals.players.Contains(o));
	}

	// Stands player 2 on the arena and lets player 1 fall on it from above, diving if attack; true
	// once the kick scores.
	static bool Dive(bool attack = true)
	{
		PlayerData data = P(1).GetComponent<PlayerData>();
		int combo = data.killCombo;
		// Player 1 starts 30 units to the right of player 2 and 250 units above it.
		P(2).transform.position = new Vector3(150, -120, 0);
		P(1).transform.position = new Vector3(180, 130, 0);
		Step();
		if(attack)
		{
			Input.buttonsDown.Add("Attack1");
		}
		// Stops as soon as the combo changes. For example, if it goes from 2 to 3 on any of the 30
		// frames, the loop ends there and Dive returns true.
		for(int i = 0; i < 30 && data.killCombo == combo; i++)
		{
			Step();
		}
		return data.killCombo != combo;
	}

	[Fact]
	public void StartSpawnsTheCharactersWithTheirNumbersAndStock()
	{
		Assert.Equal(new[] { "Red(Clone)", "Blue(Clone)" }, Globals.players.ConvertAll(p => p.name));
		Assert.Equal(new[] { 1, 2 }, Globals.players.ConvertAll(p => p.GetComponent<InputHandler>().playerNumber));
		Assert.Equal(new[] { 4, 4 }, Globals.players.ConvertAll(p => p.GetComponent<PlayerData>().lives));
		Assert.Equal(4, Globals.stockCount);
		// Checks identity, so the global must be the match's own meter list.
		Assert.Same(match.meters, Globals.meterUIs);
	}

	[Fact]
	public void InputMovesJumpsAndAttacksInTheAirOnlyWhileEnabled()
	{
		Transform t = P(1).transform;
		Jump jump = P(1).GetComponent<Jump>();
		float x = t.position.x;
		Input.axes["Horizontal1"] = 1;
		Input.buttonsDown.Add("Attack1");
		Step();
		// One frame with the axis at 1 moves the player 5 units, checked to 3 decimal places.
		Assert.Equal(x + 5, t.position.x, 3);
		Assert.False(jump.IsJumpAttacking());
		Input.axes["Horizontal1"] = 0;
		Input.buttonsDown.Add("Jump1");
		Step();
		Assert.True(jump.IsJumping());
		// Ten frames into the jump, the same attack button now starts a jump attack.
		Step(10);
		Input.buttonsDown.Add("Attack1");
		Step();
		Assert.True(jump.IsJumpAttacking());

		P(1).GetComponent<InputHandler>().isEnabled = false;
		x = t.position.x;
		Input.axes["Horizontal1"] = 1;
		Input.buttonsDown.Add("Jump1");
		Step();
		Assert.Equal(x, t.position.x);
		Assert.False(jump.IsJumping());
	}

	[Fact]
	public void FallSpeedsUpFasterStillOnFastFallAndStops()
	{
		Transform t = P(1).transform;
		Fall fall = P(1).GetComponent<Fall>();
		// The start is high enough that every measured frame is spent falling.
		t.position = new Vector3(0, 3000, 0);
		Step();
		// Returns how far the player dropped during one frame.
		float Drop()
		{
			float y = t.position.y;
			Step();
			return y - t.position.y;
		}
		float first = Drop();
		float second = Drop();
		Assert.True(second > first && first > 0);
		fall.FastFall();
		Assert.True(Drop() > 1.5f * second);
		fall.StopFall();
		Assert.Equal(0, Drop());
	}

	[Fact]
	public void PlayerLandsOnTopOfTheArenaGetsItsJumpsBackAndFallsOnceItLeaves()
	{
		Transform t = P(1).transform;
		Jump jump = P(1).GetComponent<Jump>();
		GameObject arena = GameObject.Find("Arena");
		// The expected resting height is the arena's centre y, plus half the arena's height, plus
		// the player's full height.
		float top = arena.transform.position.y + arena.renderer.bounds.extents.y + P(1).renderer.bounds.size.y;
		t.position = new Vector3(0, 1000, 0);
		Step();
		jump.DoJump();
		jump.DoJump();
		// Two jumps are used up, so a third DoJump in the air leaves IsJumping false.
		Step(20);
		jump.DoJump();
		Assert.False(jump.IsJumping());
		Step(90);
		Assert.Equal(top, t.position.y);
		Step(30);
		Assert.Equal(top, t.position.y);
		jump.DoJump();
		Assert.True(jump.IsJumping());
		Step(60);
		Assert.Equal(top, t.position.y);

		// At x 600 the player is off the arena, so it starts falling within two frames.
		t.position = new Vector3(600, top, 0);
		Step(2);
		Assert.True(t.position.y < top);
	}

	[Fact]
	public void WallStopsTheFallHoldsThePlayerAtItsEdgeAndTurnsItAway()
	{
		Transform t = P(1).transform;
		Jump jump = P(1).GetComponent<Jump>();
		jump.DoJump();
		t.position = new Vector3(410, 100, 0);
		Input.axes["Horizontal1"] = 1;
		Step(20);
		// After pushing right from x 410, the player is held at exactly x 430 at the same height
		// and does not fall.
		Assert.Equal(new Vector3(430, 100, 0), t.position);
		Assert.False(jump.IsJumping());
		Assert.True(P(1).GetComponent<AnimationPlayer>().animations[0].IsPlaying());
		Assert.True(t.localScale.z < 0);
		Assert.InRange(Effects().FindAll(o => o.name == "DustBall(Clone)").Count, 2, 4);

		// Ten frames pushing left come first, then pushing right again must move the player away
		// from the wall.
		Input.axes["Horizontal1"] = -1;
		Step(10);
		Input.axes["Horizontal1"] = 1;
		float x = t.position.x;
		Step();
		Assert.True(t.position.x > x);
		Input.axes["Horizontal1"] = 0;
		Step(30);
		Assert.Empty(Effects());
	}

	[Fact]
	public void OverlappingPlayersArePushedApart()
	{
		Vector3 below = P(2).transform.position;
		P(1).transform.position = below + new Vector3(0, 50, 0);
		Step(2);
		Assert.True(P(1).transform.position.y > below.y + 50);
		Assert.True(P(2).transform.position.y < below.y);
	}

	/// <summary>
	/// Each row gives the combo before the kick, then the names of the effects it must spawn, in
	/// spawn order.
	/// </summary>
	[Theory]
	[InlineData(-1, "HitEffect2(Clone)", "HitEffectDownBlast(Clone)")]
	[InlineData(0, "HitEffect3Alt(Clone)", "HitEffect3AltAccent(Clone)", "HitEffect3AltAccent(Clone)", "HitEffect3AltAccent(Clone)")]
	[InlineData(1, "HitEffect5(Clone)")]
	[InlineData(2, "HitEffect4(Clone)")]
	[InlineData(3, "HitEffect4(Clone)")]
	[InlineData(99, "HitEffect1(Clone)", "HitEffect4(Clone)")]
	public void DiveKickScoresAndShowsTheComboEffectThatMovesAndGoes(int combo, params string[] effects)
	{
		PlayerData attacker = P(1).GetComponent<PlayerData>();
		GameObject philanthropist = new GameObject("Philanthropist");
		attacker.philanthropist = philanthropist;
		attacker.killedCount = 2;
		attacker.killCombo = combo;
		// Console output is captured so the spike sound's "Playing Spike" line can be checked.
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		Assert.True(Dive());
		Assert.Equal(combo + 1, attacker.killCombo);
		Assert.Equal(0, attacker.killedCount);
		Assert.DoesNotContain(philanthropist, Engine.scene);
		Assert.Equal(0, Time.timeScale);
		Assert.NotNull(GameObject.Find("Main Camera").GetComponent<HitShaker>());
		Assert.NotNull(P(2).GetComponent<Spike>());
		List<GameObject> spawned = Effects();
		Assert.Equal(effects, spawned.ConvertAll(o => o.name));
		Assert.Equal(combo == 1, attacker.aura != null && attacker.aura.name == "Aura");

		// Combines position, scale, particle looping and the "FG" child's scale, so that any of
		// these changing counts as movement.
		Func<GameObject, string> pose = o => o.transform.position + " " + o.transform.localScale + " " + o.GetComponent<ParticleSystem>()?.loop
			+ (o.transform.FindChild("FG") == null ? "" : o.transform.FindChild("FG").localScale.ToString());
		List<string> before = spawned.ConvertAll(o => pose(o));
		Step(12);
		Assert.Equal(3, P(2).GetComponent<PlayerData>().lives);
		Assert.Equal(1, P(2).GetComponent<PlayerData>().killedCount);
		Assert.Contains("Playing Spike", log.ToString());
		// When there is no aura, this compares player 1's position with itself and passes.
		Assert.Equal(P(1).transform.position, attacker.aura?.transform.position ?? P(1).transform.position);
		for(int i = 0; i < spawned.Count; i++)
		{
			// An effect passes if it has already been removed or its pose has changed since the
			// kick.
			Assert.True(!Engine.scene.Contains(spawned[i]) || pose(spawned[i]) != before[i], spawned[i].name + " did not move");
		}
		Step(120);
		Assert.Empty(Effects());
		Assert.Null(P(2).GetComponent<Spike>());
		Assert.Null(GameObject.Find("Main Camera").GetComponent<HitShaker>());
	}

	[Fact]
	public void NoHitWhenNotAttackingOnAnInvulnerablePlayerFromBelowOrWithinASecond()
	{
		Assert.False(Dive(false));
		// While invulnTime is positive, the dive must not score.
		P(2).GetComponent<Invuln>().invulnTime = 100;
		Assert.False(Dive());
		P(2).GetComponent<Invuln>().invulnTime = 0;
		P(1).transform.position = new Vector3(0, 600, 0);
		Step();
		Input.buttonsDown.Add("Attack1");
		Step();
		// Player 2 is placed 100 units above the attacking player 1, so the hit would come from
		// below.
		P(2).transform.position = P(1).transform.position + new Vector3(0, 100, 0);
		Step(2);
		Assert.Equal(0, P(1).GetComponent<PlayerData>().killCombo);
		Step(60);
		Assert.True(Dive());
		Step(30);
		// Thirty frames after a scoring dive is too soon for another one to score.
		Assert.False(Dive());
	}

	[Theory]
	[InlineData(4)]
	[InlineData(3)]
	public void FinalHitStopsInputAndShowsTheFinisherOnlyWithAFullStock(int attackerLives)
	{
		// With 4 lives the attacker has the full stock of 4, which is what brings up the trailers.
		P(1).GetComponent<PlayerData>().lives = attackerLives;
		P(2).GetComponent<PlayerData>().lives = 1;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		Assert.True(Dive());
		Transform cam = GameObject.Find("Main Camera").transform;
		GameObject trailer = GameObject.Find("RedTrailer(Clone)");
		if(attackerLives == 4)
		{
			Assert.Same(P(1).renderer.material.mainTexture, trailer.renderer.material.mainTexture);
			Assert.NotNull(GameObject.Find("BlueTrailer(Clone)"));
			// On the full-stock finisher the camera sits at y 2050 and the players are thrown far
			// apart.
			Assert.Equal(2050, cam.position.y);
			Assert.True(P(1).transform.position.x > 1000 && P(2).transform.position.x < -1000);
		}
		else
		{
			Assert.Null(trailer);
			Assert.Equal(P(1).transform.position.x, cam.position.x);
		}
		Step();
		Assert.Equal(0, P(2).GetComponent<PlayerData>().lives);
		Assert.DoesNotContain("Playing Spike", log.ToString());
		Assert.False(P(1).GetComponent<Jump>().enabled);
		Assert.All(Globals.players, p => Assert.False(p.GetComponent<InputHandler>().isEnabled));

		// The "KO" clip's animation event.
		GameObject effect = UnityEngine.Object.Instantiate(Resources.Load("Prefabs/HitEffect4")) as GameObject;
		// The HitEffect4 script is on the prefab's first child.
		HitEffect4 flame = effect.transform.GetChild(0).gameObject.GetComponent<HitEffect4>();
		flame.attacker = P(1);
		flame.target = P(2);
		// Player 2's AI and Fall are turned off first, so the release is seen turning them back
		// on.
		P(2).GetComponent<AI>().enabled = false;
		P(2).GetComponent<Fall>().enabled = false;
		// SendMessage calls the method by name, as the animation event does.
		flame.gameObject.SendMessage("ReleasePlayers");
		Assert.All(Globals.players, p => Assert.True(p.GetComponent<InputHandler>().isEnabled && p.GetComponent<AI>().enabled && p.GetComponent<Fall>().enabled && p.GetComponent<Jump>().enabled));
	}

	[Fact]
	public void HitEffect3FollowsItsRootNarrowsAndGoes()
	{
		GameObject effect = new GameObject("HitEffect3");
		effect.transform.localScale = new Vector3(10, 10, 1);
		HitEffect3 script = effect.AddComponent<HitEffect3>();
		script.rootXform = P(1).transform;
		script.startOffset = new Vector3(0, 50, 0);
		Step(2);
		Assert.True(effect.transform.localScale.x < 10);
		Assert.Equal(P(1).transform.position.y + 50, effect.transform.position.y);
		Step(30);
		Assert.DoesNotContain(effect, Engine.scene);
	}

	[Fact]
	public void OnlineTheServerGetsTheKillAndTheKoMessages()
	{
		// Port 0 lets the system choose a free port, which is read back from LocalEndpoint.
		TcpListener server = new TcpListener(IPAddress.Loopback, 0);
		server.Start();
		// The online settings must be set before the 80 frames that start the match.
		match = Scene.Build();
		match.onlineEnabled = true;
		match.port = ((IPEndPoint)server.LocalEndpoint).Port;
		Step(80);
		Assert.True(Dive());
		Step(90);
		P(2).GetComponent<PlayerData>().lives = 1;
		Assert.True(Dive());
		// Closing the game's socket ends the stream, so Receive eventually returns 0.
		Globals.sock.Close();
		using Socket game = server.AcceptSocket();
		byte[] received = new byte[16];
		int count = 0;
		// n starts at 1 only to enter the loop. Each call appends at count, and the loop stops
		// when Receive returns 0.
		for(int n = 1; n > 0; count += n)
		{
			n = game.Receive(received, count, received.Length - count, SocketFlags.None);
		}
		// The range received[..count] compares only the bytes that actually arrived.
		Assert.Equal(new byte[] { 4, 11, 1, 2, 5, 12, 1, 1, 2, 4, 11, 1, 2 }, received[..count]);
		server.Stop();
	}
}
