/*
 * Resolves this player's trigger contacts with walls, the arena floor and other players, and
 * drives the Move, Fall and Jump components on the same object. Entering a wall or the arena stops
 * the fall and resets jumps. A wall also snaps the player to its edge, blocks movement toward it
 * and starts a wall stick. Leaving a wall re-enables movement, and leaving the arena starts a
 * fall. Landing on another player from above during a jump attack scores a hit: it spikes the
 * victim, picks either a combo-based effect or a final-KO sequence, pauses the game and, when
 * online, sends a message on Globals.sock. While contacts persist, OnTriggerStay keeps jumps
 * reset, turns the sprite away from the wall and pushes overlapping players apart vertically.
 */
using UnityEngine;

//***WARNING: As happens so often with asynchronous actions, this system could have hard to find bugs where code updates positions, AABB's, etc. without any notice to the other objects in the mix, causing unlogical behavior
public class CollisionHandler : MonoBehaviour 
{
	/// <summary>
	/// Layer indices are resolved from their names in Start, and the trigger handlers compare the
	/// other object's layer against them. A missing layer name gives -1, so that branch never
	/// matches.
	/// </summary>
	private int wallLayer;
	private int arenaLayer;
	private int playerLayer;
	private HitEffect hitEffect;
	/// <summary>
	/// Minimum number of seconds between two scored hits by this player. hitTimer holds the time of
	/// the last one, and Start sets it to the start time, so no hit counts during the first second.
	/// </summary>
	private float hitTime = 1.0f;
	private Camera mainCam;
	private Camera guiCam;
	private HitPause hitPauser;
	private float hitTimer;
	private GameObject dustPrefab;
	/// <summary>
	/// dustTimer and dustTime limit SpawnDust to one dust ball per 0.1 s, whether it is called once
	/// from OnTriggerEnter or every frame from OnTriggerStay.
	/// </summary>
	private float dustTimer;
	private float dustTime = 0.1f;


	void Start () 
	{
		wallLayer = LayerMask.NameToLayer("Wall");
		arenaLayer = LayerMask.NameToLayer("Arena");
		playerLayer = LayerMask.NameToLayer("Player");
		hitEffect = null;
		mainCam = GameObject.Find("Main Camera").GetComponent<Camera>();
		guiCam = GameObject.Find("GUICam").GetComponent<Camera>();
		hitPauser = mainCam.GetComponent<HitPause>();
		hitTimer = Time.time;
		dustPrefab = Resources.Load("Prefabs/DustBall") as GameObject;
		dustTimer = Time.time;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// The lookup is retried each frame while hitEffect is null, so a HitEffect that is absent
		// at first is picked up once it exists on the main camera.
		if(hitEffect == null)
		{
			hitEffect = GameObject.Find("Main Camera").GetComponent<HitEffect>();
		}
	}

	void OnTriggerExit(Collider c)
	{
		// Leaving a wall lifts the left or right block set on entry. Leaving the arena starts a
		// fall, and StartFall ignores the call if the player is already falling.
		if(c.collider.gameObject.layer == wallLayer)
		{
			GetComponent<Move>().EnableMove();
		}
		else if(c.collider.gameObject.layer == arenaLayer)
		{
			GetComponent<Fall>().StartFall();
		}

	}

	void OnTriggerEnter(Collider c)
	{
		if(c.collider.gameObject.layer == wallLayer || c.collider.gameObject.layer == arenaLayer)
		{
			// Any solid contact ends the fall and refills jumps before the wall-specific or
			// floor-specific handling runs.
			GetComponent<Fall>().StopFall();
			GetComponent<Jump>().ResetJumpCount();

			if(c.collider.gameObject.layer == wallLayer)
			{
				// The snap runs before the side checks below, so those checks compare against the
				// corrected x, which stays on the same side of the wall.
				WallPush(c.collider.gameObject);
				SpawnDust(c.collider.gameObject);

				//move based on wall direction
				if(transform.position.x > c.collider.transform.position.x)
				{
					// A wall to the left blocks leftward moves and a wall to the right blocks
					// rightward ones. If the two x values are exactly equal, neither direction is
					// blocked.
					GetComponent<Move>().DisableMoveLeft();
				}
				if(transform.position.x < c.collider.transform.position.x)
				{
					GetComponent<Move>().DisableMoveRight();
				}

				
				GetComponent<Jump>().WallStick();
			}
			else
			{
				ArenaPush(c.collider.gameObject);
			}
		}
		else if(c.collider.gameObject.layer == playerLayer)
		{
			//When we collide with another player, check if we are attacking and they are not invincible
			if(transform.position.y > c.collider.transform.position.y && GetComponent<Jump>().IsJumpAttacking() && c.collider.gameObject.GetComponent<Invuln>().IsInvuln() == false && Time.time - hitTimer > hitTime)
			{
				// The cooldown restarts first, so repeated trigger entries within hitTime cannot
				// score again.
				hitTimer = Time.time;
				// The combo is incremented before DoHitEffect reads it, so the effect reflects
				// this hit. For example, 0 becomes 1 and picks the HitEffect3Alt set.
				GetComponent<PlayerData>().killCombo += 1;

				//destroy the attacker's philanthropist and clear the attacker's killed count
				GetComponent<PlayerData>().DestroyPhilanthropist();
				GetComponent<PlayerData>().ClearKilledCount();

				//Spike the kicked character
				Spike spikeScript = c.collider.gameObject.AddComponent<Spike>();
				// The Spike added to the victim records which player kicked it.
				spikeScript.spiker = gameObject;

				// CheckFinalHit must run before the effect choice, because it decides from the
				// opponents' remaining lives whether this hit is the KO and starts the finisher or
				// last-hit sequence.
				bool finalHit = CheckFinalHit(c.collider.gameObject);

				//Do normal hit effect only if we did not get a final hit. Final hit does its own effect
				if(!finalHit)
				{
					DoHitEffect(c.collider.gameObject);
				}
				else
				{
					//if the attacker did a final hit, they did a spike kill. Play the spike SFX once and no more
					spikeScript.playSpikeSFX = false;
				}


				// The hit pause runs for every scored hit, final or not.
				hitPauser.DoHitPause();
				
				if(Globals.onlineEnabled)
				{
					// When online, the hit is sent as four bytes: two fixed header values, then
					// the attacker's and the victim's player numbers cast to byte.
					byte[] killMsg = new byte[4];
					killMsg[0] = 4;
					killMsg[1] = 11;
					killMsg[2] = (byte)GetComponent<InputHandler>().playerNumber;
					killMsg[3] = (byte)c.collider.gameObject.GetComponent<InputHandler>().playerNumber;
					Globals.sock.Send(killMsg);
				}
			}
		}
	}

	/// <summary>
	/// Sets y to the arena's top (its center plus half its height) plus the player's full height,
	/// keeping x and z. For example, an arena at y 0 with extents 20 and a player 50 tall gives y
	/// 70.
	/// </summary>
	void ArenaPush(GameObject arena)
	{
		//Arena is what we fall onto. Push our position higher so we are above it
		transform.position = new Vector3(transform.position.x, arena.transform.position.y + arena.renderer.bounds.extents.y + renderer.bounds.size.y, transform.position.z);
	}

	/// <summary>
	/// Snaps x to the wall's center plus or minus half the collider's width, on the side the player
	/// is on, keeping y and z. For example, a wall at x 100 with extents 10 moves a player at x 130
	/// to x 110.
	/// </summary>
	void WallPush(GameObject wall)
	{
		BoxCollider boxCol = wall.GetComponent<BoxCollider>();
		float xOffset = boxCol.bounds.extents.x;

		if(wall.transform.position.x < transform.position.x)
		{
			//right wall
			transform.position = new Vector3(wall.transform.position.x + xOffset, transform.position.y, transform.position.z);
		}
		else
		{
			//left wall
			transform.position = new Vector3(wall.transform.position.x - xOffset, transform.position.y, transform.position.z);
		}
	}

	/// <summary>
	/// Spawns hit visuals chosen by killCombo. A value of 0 spawns HitEffect2 and a down blast; 1
	/// spawns HitEffect3Alt with three accents; 2 spawns HitEffect5 and an Aura; 3 spawns a
	/// HitEffect4; 100 spawns HitEffect1. Other values match no case.
	/// </summary>
	void DoHitEffect(GameObject target)
	{
		int combo = GetComponent<PlayerData>().killCombo;
		switch(combo)
		{
			case 100:
			{
			// offset points down and toward +z by the attacker's height. Effects that follow the
			// attacker get a fraction of it as startOffset, while the others sit at the full
			// offset.
			Vector3 offset = (Vector3.down + Vector3.forward) * gameObject.renderer.bounds.size.y;
			GameObject newObj = Instantiate(Resources.Load("Prefabs/HitEffect1")) as GameObject;
			newObj.transform.position = transform.position + offset;
				break;
			}

			case 0:
			{
			Vector3 offset = (Vector3.down + Vector3.forward) * gameObject.renderer.bounds.size.y;
			GameObject newObj = Instantiate(Resources.Load("Prefabs/HitEffect2")) as GameObject;
			newObj.transform.position = transform.position + offset/2;
			newObj.GetComponent<HitEffect2>().rootXform = transform;
			newObj.GetComponent<HitEffect2>().startOffset = offset/2;

			newObj = Instantiate(Resources.Load("Prefabs/HitEffectDownBlast")) as GameObject;
			newObj.transform.position = transform.position + offset;
				break;
			}

			case 1:
			{
			Vector3 offset = (Vector3.down + Vector3.forward) * gameObject.renderer.bounds.size.y;
			GameObject newObj = Instantiate(Resources.Load("Prefabs/HitEffect3Alt")) as GameObject;
			newObj.transform.position = transform.position + offset/40;
			newObj.GetComponent<HitEffect3Alt>().rootXform = transform;
			newObj.GetComponent<HitEffect3Alt>().startOffset = offset /40;

			newObj = Instantiate(Resources.Load("Prefabs/HitEffect3AltAccent")) as GameObject;
			newObj.transform.position = transform.position + offset;
			// The three accents share one position and face straight ahead, 30 degrees one way and
			// 30 degrees the other about the up axis. Each one flies along its own forward
			// direction.
			newObj.transform.Rotate(Vector3.up, 30);

			newObj = Instantiate(Resources.Load("Prefabs/HitEffect3AltAccent")) as GameObject;
			newObj.transform.position = transform.position + offset;
			newObj.transform.Rotate(Vector3.up, -30);

			newObj = Instantiate(Resources.Load("Prefabs/HitEffect3AltAccent")) as GameObject;
			newObj.transform.position = transform.position + offset;
				break;
			}

			case 2:
			{
			Vector3 offset = (Vector3.down + Vector3.forward) * gameObject.renderer.bounds.size.y;
			GameObject newObj = Instantiate(Resources.Load("Prefabs/HitEffect5")) as GameObject;
			newObj.transform.position = transform.position + (offset/2);
			newObj.GetComponent<HitEffect5>().rootXform = transform;
			newObj.GetComponent<HitEffect5>().startOffset = offset/2;

			newObj = Instantiate(Resources.Load("Prefabs/Aura")) as GameObject;
			newObj.GetComponent<Aura>().rootXform = transform;
			newObj.name = "Aura";
			// The new Aura replaces whatever reference PlayerData.aura held before.
			GetComponent<PlayerData>().aura = newObj;
				break;
			}

			case 3:
			{
			GameObject newObj = Instantiate(Resources.Load("Prefabs/HitEffect4")) as GameObject;
			// HitEffect4 sits on the prefab's first child and moves that child's parent, so
			// attacker and target are set on the child.
			newObj.transform.GetChild(0).gameObject.GetComponent<HitEffect4>().attacker = gameObject;
			newObj.transform.GetChild(0).gameObject.GetComponent<HitEffect4>().target = target;
			// The effect starts at the attacker's meter UI, with meterUIs indexed by
			// playerNumber-1. That point is mapped from the GUI camera's screen to a main-camera
			// world point, then raised by half the effect's height and pushed 0.1 further in z.
			Vector3 initPos = Globals.meterUIs[GetComponent<InputHandler>().playerNumber-1].transform.position;
			initPos = mainCam.ScreenToWorldPoint(guiCam.WorldToScreenPoint(initPos));
			initPos = new Vector3(initPos.x, initPos.y + newObj.transform.GetChild(0).gameObject.renderer.bounds.size.y/2, initPos.z + 0.1f);
			newObj.transform.position = initPos;
				break;
			}
		}

		//if killcombo is greater than 3, add another HitEffect4 in addition to the cases above - this way we can get some flamey philanthropist death effects
		if(combo > 3)
		{
			// For a combo of 4 or more, no case matches except 100, so this HitEffect4 is the only
			// visual. A combo of 3 gets exactly one HitEffect4, from its case.
			GameObject newObj2 = Instantiate(Resources.Load("Prefabs/HitEffect4")) as GameObject;
			newObj2.transform.GetChild(0).gameObject.GetComponent<HitEffect4>().attacker = gameObject;
			newObj2.transform.GetChild(0).gameObject.GetComponent<HitEffect4>().target = target;
			Vector3 initPos2 = Globals.meterUIs[GetComponent<InputHandler>().playerNumber-1].transform.position;
			initPos2 = mainCam.ScreenToWorldPoint(guiCam.WorldToScreenPoint(initPos2));
			initPos2 = new Vector3(initPos2.x, initPos2.y + newObj2.transform.GetChild(0).gameObject.renderer.bounds.size.y/2, initPos2.z + 0.1f);
			newObj2.transform.position = initPos2;

		}
	}

	//Returns true if the target is killed by this hit
	bool CheckFinalHit(GameObject kicked)
	{
		bool result = false;
		int otherLives = 0;
		//count number of lives the other players have left
		foreach(GameObject o in Globals.players)
		{
			// Comparing instance IDs leaves out only the attacker, so the victim's lives are
			// included in the sum.
			if(o.GetInstanceID() != gameObject.GetInstanceID())
			{
				otherLives += o.GetComponent<PlayerData>().lives;
				Debug.Log("Adding lives for player " + o.GetComponent<InputHandler>().playerNumber);
			}
		}

		Debug.Log("Other lives = " + otherLives);

		// A total of exactly 1 means the victim holds the last life among all opponents, so this
		// hit is the KO. Any other total, including 0, only shakes the camera.
		if(otherLives == 1)
		{
			byte finalHit = 0;
			result = true;

			foreach(GameObject g in Globals.players)
			{
				// Input is turned off for every player, the attacker included, for the KO
				// sequence.
				g.GetComponent<InputHandler>().isEnabled = false;
			}

			//spawn proper trailers for us and the person we are going to kill
			if(GetComponent<PlayerData>().lives == Globals.stockCount)
			{
				// finalHit becomes 1 only when the attacker still has full stock (lives equal to
				// Globals.stockCount). Otherwise it stays 0 and the LastHit sequence plays.
				finalHit = 1;
				// Both names must contain '('. The text before the first '(' plus "Trailer" names
				// the prefab loaded from Prefabs/Characters.
				string attackerName = name.Substring(0, name.IndexOf('('));
				GameObject attackerTrailer = Instantiate(Resources.Load("Prefabs/Characters/" + attackerName + "Trailer")) as GameObject;
				// The trailers are placed far above the play area, at y 2000 and y 2100, and
				// passed to FinisherController together with the attacker's texture.
				attackerTrailer.transform.position = new Vector3(0, 2000, gameObject.transform.position.z);

				string kickedName = kicked.name.Substring(0, kicked.name.IndexOf('('));

				GameObject victimTrailer = Instantiate(Resources.Load("Prefabs/Characters/" + kickedName + "Trailer")) as GameObject;
				victimTrailer.transform.position = new Vector3(0, 2100, gameObject.transform.position.z);

				mainCam.gameObject.GetComponent<FinisherController>().SpawnFinisher(attackerTrailer, victimTrailer, gameObject.renderer.material.mainTexture);
				GetComponent<Jump>().enabled = false;
				// The fighters are moved 2000 units in opposite directions on x, the attacker to
				// +x and the victim to -x.
				transform.position += new Vector3(2000, 0, 0);
				kicked.transform.position += new Vector3(-2000, 0, 0);
			}
			else
			{
				mainCam.gameObject.GetComponent<LastHit>().DoLastHit(gameObject);
				GetComponent<Jump>().enabled = false;
			}

			//Send KO message in online mode
			if(Globals.onlineEnabled)
			{
				// The KO message is five bytes: two fixed header values, the finalHit flag, then
				// the attacker's and the victim's player numbers.
				byte[] koMsg = new byte[5];
				koMsg[0] = 5;
				koMsg[1] = 12;
				koMsg[2] = finalHit;
				koMsg[3] = (byte)GetComponent<InputHandler>().playerNumber;
				koMsg[4] = (byte)kicked.GetComponent<InputHandler>().playerNumber;
				Globals.sock.Send(koMsg);
			}
		}
		else if(mainCam.gameObject.GetComponent<HitShaker>() == null)
		{
			// A HitShaker is added only when the camera has none, so hits during a shake do not
			// stack a second one.
			mainCam.gameObject.AddComponent<HitShaker>();
		}
		return result;
	}

	void SpawnDust(GameObject wall)
	{
		if(Time.time - dustTimer > dustTime)
		{
			dustTimer = Time.time;
			GameObject newObj = Instantiate(dustPrefab) as GameObject;
			float xOffset = 0;
			if(wall.transform.position.x < transform.position.x)
			{
				xOffset = (-gameObject.renderer.bounds.extents.x);
			}
			else
			{
				xOffset = (gameObject.renderer.bounds.extents.x);
			}

			// The dust appears at the player's height, with x shifted by Random.Range's integer
			// overload, which gives -10 to 9.
			newObj.transform.position = new Vector3(transform.position.x + Random.Range(-10, 10), transform.position.y, transform.position.z);
			DustBall ball = newObj.GetComponent<DustBall>();
			// A drop since PlayerData.lastPos (last y above current y) sends the dust up. A rise
			// or no change sends it down.
			if(GetComponent<PlayerData>().lastPos.y - transform.position.y > 0)
			{
				ball.dir = Vector3.up;
			}
			else
			{
				ball.dir = Vector3.down;
			}
		}
	}

	/// <summary>
	/// Runs on every frame of overlap, reapplying the jump reset, the movement block and the wall
	/// facing. Unlike OnTriggerEnter, it does not stop the fall or snap the position.
	/// </summary>
	void OnTriggerStay(Collider c) 
	{
		if(c.collider.gameObject.layer == wallLayer || c.collider.gameObject.layer == arenaLayer)
		{

			Jump jump = GetComponent<Jump>();
			jump.ResetJumpCount();
			
			if(c.collider.gameObject.layer == wallLayer)
			{
				SpawnDust(c.collider.gameObject);
				//move based on wall direction
				if(transform.position.x > c.collider.transform.position.x)
				{
					GetComponent<Move>().DisableMoveLeft();
					// The sprite is flipped only when its z scale has the wrong sign for this
					// side: negative against a wall on the left, positive against a wall on the
					// right. The Wall animation plays unless the player is jumping.
					if(gameObject.transform.localScale.z < 0)
					{
						Utility.FlipSprite(gameObject, gameObject.transform.localScale);
					}
					if(!jump.IsJumping())
					{
						GetComponent<AnimationPlayer>().Play("Wall");
					}
				}
				if(transform.position.x < c.collider.transform.position.x)
				{
					GetComponent<Move>().DisableMoveRight();
					if(gameObject.transform.localScale.z > 0)
					{
						Utility.FlipSprite(gameObject, gameObject.transform.localScale);
					}
					if(!jump.IsJumping())
					{
						GetComponent<AnimationPlayer>().Play("Wall");
					}
				}
			}
		}
		else if(c.collider.gameObject.layer == playerLayer)
		{
			// Overlapping players are separated at pushSpeed (300 units per second). Each script
			// moves only its own player: the higher one rises, and the other sinks. Equal y counts
			// as lower.
			if(c.collider.gameObject.transform.position.y < transform.position.y)
			{
				Debug.Log(Time.time + " raising player");
				transform.position += Time.deltaTime * Vector3.up * pushSpeed;
			}
			else
			{
				Debug.Log(Time.time + " lowering player");
				transform.position += Time.deltaTime * Vector3.down * pushSpeed;
			}
		}
	}

	private float pushSpeed = 300.0f;
}
