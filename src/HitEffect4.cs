/*
 * Moves its parent transform toward the attacker at 5250 units per second, re-aiming every frame,
 * until it is within half its own renderer height. It then flies back along the last direction
 * until its renderer is not visible from the main camera, and destroys the whole parent. attacker
 * and target must be set before the first Update. ReleasePlayers re-enables input, AI, Fall and
 * Jump on both players.
 */
using UnityEngine;

public class HitEffect4 : MonoBehaviour {

	public GameObject attacker;
	public GameObject target;
	private float speed = 5250.0f;
	private bool down;
	private bool startedUp;
	private Vector3 dir;
	private Camera mainCam;
	private Transform rootXform;

	// Use this for initialization
	void Start () 
	{
		down = true;
		startedUp = false;
		mainCam = GameObject.Find("Main Camera").GetComponent<Camera>();
		rootXform = transform.parent;
	}

	void Update()
	{
		if(down)
		{
			dir = attacker.transform.position - rootXform.position;
			dir.Normalize();
			rootXform.position += dir * Time.deltaTime * speed;
			if(Mathf.Abs(Vector3.Distance(rootXform.position, attacker.transform.position)) < renderer.bounds.size.y/2)
			{
				down = false;
			}
		}
		else
		{
			if(!startedUp)
			{
				startedUp = true;
			}
			
			rootXform.position -= dir * Time.deltaTime * speed;

			if(renderer.IsVisibleFrom(mainCam) == false)
			{
				Destroy(rootXform.gameObject);
			}
		}
	}

	//called as an animation event in the attacker's "KO" animation clip
	private void ReleasePlayers()
	{		
		target.GetComponent<InputHandler>().isEnabled = true;
		target.GetComponent<AI>().enabled = true;
		target.GetComponent<Fall>().enabled = true;
		target.GetComponent<Jump>().enabled = true;

		attacker.GetComponent<InputHandler>().isEnabled = true;
		attacker.GetComponent<AI>().enabled = true;
		attacker.GetComponent<Fall>().enabled = true;
		attacker.GetComponent<Jump>().enabled = true;
	}
}
