/*
 * Builds the example's whole scene from an empty engine and returns the Match that will run it.
 * Prefab turns an object into an asset: it leaves the scene and is registered under a "Prefabs/"
 * path, where Resources.Load finds it, as Match does for each character. Layer names are added
 * before any NameToLayer call, since a name not yet in the list gives -1. The main camera carries
 * the match-level scripts, and Match, added last, spawns the players only when Start runs on the
 * first Step, from the characters, spawn points and meters set here.
 */
using UnityEngine;

/// <summary>
/// The engine's part: the layers, the prefabs that the code loads and the scene. Art is blank.
/// </summary>
public static class Scene
{
	public const float FrameTime = 1 / 60.0f;
	public static readonly string[] Characters = { "Red", "Blue" };

	// Builds a new scene; the match starts on the first Step.
	public static Match Build()
	{
		Engine.Reset();
		// After Reset leaves only "Default" at index 0, this gives Wall 1, Arena 2 and Player 3;
		// Watcher reads these names back by index.
		LayerMask.names.AddRange(new[] { "Wall", "Arena", "Player" });
		Engine.Register("Sounds/Spike", new AudioClip { name = "Spike" });
		Prefab("DustBall", new Vector3(10, 10, 1)).AddComponent<DustBall>();
		GameObject effect = Prefab("HitEffect1", Vector3.one);
		effect.AddComponent<ParticleSystem>();
		effect.AddComponent<HitEffect1>();
		Prefab("HitEffect2", new Vector3(40, 40, 1)).AddComponent<HitEffect2>();
		effect = Prefab("HitEffectDownBlast", Vector3.one);
		effect.AddComponent<HitEffectDownBlast>();
		// BG and FG are children of the HitEffectDownBlast prefab, so every copy of that prefab
		// gets them too.
		Make("BG", Vector3.zero, new Vector3(200, 60, 1), effect.transform);
		Make("FG", Vector3.zero, new Vector3(200, 60, 1), effect.transform);
		effect = Prefab("HitEffect3Alt", new Vector3(80, 80, 1));
		effect.AddComponent<HitEffect3Alt>();
		Animated(Make("Sprite", Vector3.zero, Vector3.one, effect.transform), "Effect", 6);
		effect = Prefab("HitEffect3AltAccent", new Vector3(60, 20, 1));
		effect.AddComponent<HitEffect3AltAccent>();
		Animated(Make("Sprite", Vector3.zero, Vector3.one, effect.transform), "Effect", 6);
		Prefab("HitEffect5", new Vector3(120, 120, 1)).AddComponent<HitEffect5>();
		Prefab("Aura", new Vector3(100, 200, 1)).AddComponent<Aura>();
		effect = Prefab("HitEffect4", Vector3.one);
		Make("Flame", Vector3.zero, new Vector3(100, 200, 1), effect.transform).AddComponent<HitEffect4>();
		foreach(string name in Characters)
		{
			// The object itself is named "Red" or "Blue", but it is registered as
			// "Prefabs/Characters/Red" or "Prefabs/Characters/Blue", the path Match loads.
			GameObject c = Prefab("Characters/" + name, new Vector3(60, 160, 1));
			c.layer = LayerMask.NameToLayer("Player");
			c.renderer.material.mainTexture = new Texture { name = name };
			c.AddComponent<BoxCollider>();
			c.AddComponent<CollisionHandler>();
			c.AddComponent<Fall>();
			c.AddComponent<Move>();
			c.AddComponent<Jump>();
			c.AddComponent<Invuln>();
			c.AddComponent<PlayerData>();
			c.AddComponent<InputHandler>();
			c.AddComponent<AI>();
			c.AddComponent<Watcher>();
			Animated(c, "Wall", 4);
			Prefab("Characters/" + name + "Trailer", new Vector3(300, 300, 1));
		}

		GameObject cam = new GameObject("Main Camera");
		cam.transform.position = new Vector3(0, 0, -10);
		cam.AddComponent<Camera>();
		cam.AddComponent<HitPause>();
		cam.AddComponent<HitEffect>();
		cam.AddComponent<FinisherController>();
		cam.AddComponent<LastHit>();
		GameObject gui = new GameObject("GUICam");
		gui.transform.position = new Vector3(5000, 0, -10);
		gui.AddComponent<Camera>();
		// The arena's trigger reaches 180 above its top, so a player standing on it stays inside.
		BoxCollider box = Solid("Arena", new Vector3(0, -300, 0), new Vector3(900, 40, 100));
		box.size = new Vector3(1, 5.5f, 1);
		// Traced: the box's centre y is -300 + 2.25 × 40 = -210 and its height is 5.5 × 40 = 220.
		// The box therefore runs from -320, the arena's bottom, up to -100, which is 180 above the
		// arena's top at -280.
		box.center = new Vector3(0, 2.25f, 0);
		Solid("Wall", new Vector3(-450, 0, 0), new Vector3(40, 800, 100));
		Solid("Wall", new Vector3(450, 0, 0), new Vector3(40, 800, 100));
		Match match = cam.AddComponent<Match>();
		match.characters = Characters;
		// Match places character i at spawnPoints[i], so this array needs at least as many entries
		// as Characters.
		match.spawnPoints = new[] { new Vector3(-250, 100, 0), new Vector3(150, 100, 0) };
		// The meters sit 300 to either side of the GUICam at x 5000.
		match.meters = new[] { Make("Meter1", new Vector3(4700, 250, 0), new Vector3(200, 30, 1)), Make("Meter2", new Vector3(5300, 250, 0), new Vector3(200, 30, 1)) };
		return match;
	}

	/// <summary>
	/// The object is named after its layer, so Watcher logs walls as "Wall". The layer must already
	/// be in LayerMask.names.
	/// </summary>
	static BoxCollider Solid(string layer, Vector3 position, Vector3 scale)
	{
		GameObject obj = Make(layer, position, scale);
		obj.layer = LayerMask.NameToLayer(layer);
		return obj.AddComponent<BoxCollider>();
	}

	/// <summary>
	/// Replaces any earlier animations with this single one, at SpriteAnimation's default frame
	/// rate.
	/// </summary>
	static void Animated(GameObject obj, string animName, int frameCount)
	{
		obj.AddComponent<AnimationPlayer>().animations = new[] { new SpriteAnimation { name = animName, frameCount = frameCount } };
	}

	/// <summary>
	/// Position and scale are local to parent when one is given. Every object gets a Renderer,
	/// whose bounds come from the world scale.
	/// </summary>
	static GameObject Make(string name, Vector3 position, Vector3 scale, Transform parent = null)
	{
		GameObject obj = new GameObject(name);
		obj.transform.parent = parent;
		obj.transform.localPosition = position;
		obj.transform.localScale = scale;
		obj.AddComponent<Renderer>();
		return obj;
	}

	// Prefabs are kept out of the scene for Resources.Load.
	static GameObject Prefab(string path, Vector3 scale)
	{
		// Make puts the object into the scene, and Register takes it out again.
		GameObject obj = Make(path.Substring(path.LastIndexOf('/') + 1), Vector3.zero, scale);
		Engine.Register("Prefabs/" + path, obj);
		return obj;
	}
}

/// <summary>
/// The example's log of what a player lands on or touches.
/// </summary>
public class Watcher : MonoBehaviour
{
	void OnTriggerEnter(Collider c)
	{
		// The layer indexes the names list directly, so 0 reads "Default". Every layer set in this
		// file comes from NameToLayer.
		string layer = LayerMask.names[c.gameObject.layer];
		if(layer != "Player")
		{
			// "touches" is used for walls and "lands on" for every other non-player layer, here
			// only the arena. The player number is the one Match gave InputHandler.
			Debug.Log(string.Format("{0:F2} P{1} {2} the {3}", Time.time, GetComponent<InputHandler>().playerNumber, layer == "Wall" ? "touches" : "lands on", c.name));
		}
	}
}
