/*
 * Drives a wandering insect enemy on a terrain. A NavMeshAgent carries it between random
 * destinations, while Update refreshes a health label each frame, tilts the body to the ground and
 * plays walk, attack or death clips on a child model chosen by the kind string. A trigger contact
 * with an "ant"-tagged object or the "player" costs one health. For mantis, scorb and spinne2 it
 * also switches to mode 4, where the insect chases that target until it leaves 40 units or a timer
 * zeroes health. At zero health a death clip plays once and the object is destroyed 0.6 s later.
 */
using UnityEngine;
using UnityEngine.AI;

public class Insectbehavoru : MonoBehaviour

{
	public string kind;
	private Animation animator;
	private NavMeshAgent agent;
	public Terrain terrain;
	/// <summary>
	/// Health. Each qualifying trigger contact takes one point, and at zero or below Update starts
	/// the death sequence.
	/// </summary>
	public int healt = 5;
	private Quaternion lookRotation;
	/// <summary>
	/// While true, Update skips walking, arrival checks and the mode 3 branch, and OnTriggerEnter
	/// ignores contacts. It is set on entering attack mode and cleared when the target leaves
	/// range.
	/// </summary>
	private bool stop;
	/// <summary>
	/// Seconds accumulated while the target stays within attack range; reset to zero when it
	/// leaves.
	/// </summary>
	private float timer;
	/// <summary>
	/// Behaviour state: 1 is wandering and 4 is attacking the stored target. Update also checks 2
	/// and 3, and hited switches between those.
	/// </summary>
	private int mode = 1;
	public GameObject target;

	private bool flag = true;
	private bool playani = true;
	/// <summary>
	/// Cleared once the death sequence starts, so the death clip and the delayed destroy are
	/// scheduled only once.
	/// </summary>
	private bool deathflag = true;


	void Start()

	{
		agent = this.gameObject.GetComponent<NavMeshAgent>();
		animator = this.gameObject.GetComponent<Animation>();

		selectPos(); //Select Start Target Position

		// doTerrainOrientationUpdate takes over rotation so the body can tilt with the ground.
		// lookRotation starts at the spawn rotation so the first slerp does not jump.
		agent.updateRotation = false;
		lookRotation = transform.rotation;
	}

	private Vector3 GetTerrainNormal()
	{
		Vector3 terrainLocalPos = transform.position - terrain.transform.position;
		// Terrain normals are sampled by 0..1 coordinates across the terrain size; for example,
		// 250 units into a 1000-unit-wide terrain gives 0.25.
		Vector2 normalizedPos = new Vector2(terrainLocalPos.x / terrain.terrainData.size.x, terrainLocalPos.z / terrain.terrainData.size.z);
		return terrain.terrainData.GetInterpolatedNormal(normalizedPos.x, normalizedPos.y);
	}

	void doTerrainOrientationUpdate()
	{
		Vector3 terrainNormal = GetTerrainNormal();


		// Probes 2.3 units straight down from a point 4.4 units ahead. If it hits an object tagged
		// "roof", the insect stays level instead of following the terrain slope.
		Ray ray = new Ray(transform.position + transform.forward * 4.4f, Vector3.down);

		RaycastHit hit;

		if (Physics.Raycast(ray, out hit, 2.3f))

		{
			if (hit.transform.gameObject.tag == "roof")
			{
				terrainNormal = Vector3.up;
			}
		}

		else
		{
			terrainNormal = GetTerrainNormal();
		}



		Vector3 dir = agent.steeringTarget - transform.position;
		dir.y = 0; // This allows the character to stay upright even if the navmesh is bad.
			   // However, if you're jumping as part of the navmesh, you might want to delete this line.
		if (dir != Vector3.zero)
		{
			if (dir.magnitude > 0.1f || terrainNormal.magnitude > 0.1f)
			{
				var _lookRotation = Quaternion.LookRotation(dir, Vector3.up);
				var _terrainRotation = Quaternion.FromToRotation(Vector3.up, terrainNormal);
				// Heading comes from the flattened path direction, and pitch and roll come from
				// rotating world up onto the ground normal.
				lookRotation = _terrainRotation * _lookRotation;
			}

			// Dividing deltaTime by 0.2 closes most of the angle gap in about a fifth of a second;
			// at 60 fps each frame moves about 8 percent of the way.
			transform.rotation = Quaternion.Slerp(transform.rotation, lookRotation, Time.deltaTime / 0.2f);
		}
	}

	private void selectPos() //Method for Select Random Target Position
	{

		// The x and z offsets come from two separate unit-circle samples, so each lies in
		// -1000..1000 around (184, 388), at height 6.
		float randomPosX = Random.insideUnitCircle.x * 1000 + 184f;
		float randomPosZ = Random.insideUnitCircle.y * 1000 + 388f;

		agent.destination = new Vector3(randomPosX, 6, randomPosZ);

	}


	/// <summary>
	/// Retags the object as dead, and for "spinne" reshapes the capsule collider. It then spawns a
	/// copy of the scene object "spider_prefab" or "raube_prefab" at a random spot at height 60.
	/// </summary>
	private void stopani()
	{
		this.gameObject.tag = "spider_dead";
		stop = true;
		playani = false;
		if (kind == "spinne")
		{


			this.gameObject.GetComponent<CapsuleCollider>().center = new Vector3(-1.1f, 0.0f, 0.0f);
			this.gameObject.GetComponent<CapsuleCollider>().height = 1.85f;
		}
		animator.Stop();
		stop = true;
		playani = false;
		if (kind != "spinne")
		{
			var moveobject = GameObject.Instantiate(GameObject.Find("spider_prefab"), this.transform.position, this.transform.rotation);

			moveobject.transform.position = new Vector3(Random.Range(0, 900), 60, Random.Range(100, 900));

		}

		else
		{
			var moveobject = GameObject.Instantiate(GameObject.Find("raube_prefab"), this.transform.position, this.transform.rotation);

			moveobject.transform.position = new Vector3(Random.Range(0, 900), 60, Random.Range(100, 900));
		}
	}

	/// <summary>
	/// Runs 0.6 s after death begins: it stops this kind's clip, then destroys the insect.
	/// </summary>
	void stopDeath()
	{

		if (kind == "mantis")
		{
			FindChild(this.gameObject.name, "Insect Praying Mantis FBX").GetComponent<Animation>().Stop();
		}

		if (kind == "scorb")
		{
			FindChild(this.gameObject.name, "Insect Scorpion FBX").GetComponent<Animation>().Stop();

		}
		if (kind == "spinne2")
		{
			FindChild(this.gameObject.name, "Insect Recluse Spider FBX").GetComponent<Animation>().Stop();
		}

		Destroy(this.gameObject);
	}

	void Update() //Method Periodic Called
	{
		// The label is the direct child named "Helathtxt", rewritten from healt every frame.
		FindChild(this.gameObject.name, "Helathtxt").GetComponent<TextMesh>().text = "Heatlh: " + healt.ToString();

		doTerrainOrientationUpdate();
		if (healt <= 0 && deathflag)
		{
			agent.Stop();

			if (kind == "mantis")
			{
				FindChild(this.gameObject.name, "Insect Praying Mantis FBX").GetComponent<Animation>().Play("mantis_death");
			}

			if (kind == "scorb")
			{
				FindChild(this.gameObject.name, "Insect Scorpion FBX").GetComponent<Animation>().Play("scorpion_death");

			}
			if (kind == "spinne2")
			{
				FindChild(this.gameObject.name, "Insect Recluse Spider FBX").GetComponent<Animation>().Play("recluse_spider_death");

			}
			deathflag = false;
			Invoke("stopDeath", 0.6f);
		}


		if (mode == 2)
		{
			// In mode 2 the agent keeps planning but no longer moves the transform, and hited is
			// queued 2.5 s later on every frame this holds.
			agent.updatePosition = false;

			Invoke("hited", 2.5f);

		}


		if (mode == 4 && deathflag)
		{

			// The attack lasts while the target is within 40 units. The agent halts inside 5
			// units. Timer only grows while in range, so a mantis dies after 10 s of it and the
			// others after 20 s.
			if (Vector3.Distance(this.gameObject.transform.position, target.transform.position) <= 40f)
			{
				timer += Time.deltaTime;

				transform.LookAt(target.transform);
				if (Vector3.Distance(this.gameObject.transform.position, target.transform.position) >= 5f)
				{
					agent.destination = target.transform.position;
					agent.Resume();
				}
				else
				{
					agent.Stop();
				}
				if (kind == "mantis")
				{
					if (timer >= 10)

					{
						healt = 0;
					}


					FindChild(this.gameObject.name, "Insect Praying Mantis FBX").GetComponent<Animation>().Play("mantis_attack");
					// After facing the stored target, mantis and scorb turn toward the object
					// named "player", so that facing wins for this frame.
					this.gameObject.transform.LookAt(GameObject.Find("player").transform.position);
				}

				if (kind == "scorb")
				{

					if (timer >= 20)

					{
						healt = 0;
					}


					FindChild(this.gameObject.name, "Insect Scorpion FBX").GetComponent<Animation>().Play("scorpion_attack_tail");
					this.gameObject.transform.LookAt(GameObject.Find("player").transform.position);

				}

				if (kind == "spinne2")
				{
					if (timer >= 20)
					{
						healt = 0;
					}

					FindChild(this.gameObject.name, "Insect Recluse Spider FBX").GetComponent<Animation>().Play("recluse_spider_attack");



				}
			}

			else
			{
				// The target is out of range, so the insect returns to wandering with a fresh
				// destination and accepts trigger contacts again.
				timer = 0;
				mode = 1;
				stop = false;
				selectPos();
			}




		}

		if (!stop)

		{

			if (healt <= 0 && playani)
			{

			}

			else

			{
				// The mantis walk clip plays only in mode 1. The scorb and spinne2 walk clips play
				// in any mode while stop is false.
				if (mode == 1 && kind == "mantis")
				{

					FindChild(this.gameObject.name, "Insect Praying Mantis FBX").GetComponent<Animation>().Play("mantis_walk");

				}

				if (kind == "scorb")
				{

					FindChild(this.gameObject.name, "Insect Scorpion FBX").GetComponent<Animation>().Play("scorpion_walk");

				}

				if (kind == "spinne2")
				{

					FindChild(this.gameObject.name, "Insect Recluse Spider FBX").GetComponent<Animation>().Play("recluse_spider_walk");

				}


			}




			float distance = Vector3.Distance(agent.destination, transform.position);

			// Once within 5 units of its destination, the insect picks a new one and resets to
			// wandering.
			if (distance <= 5f)
			{
				selectPos();
				mode = 1;
			}



			// Hit

			if (mode == 3)
			{
				animator.Stop();
				Invoke("hited", 5.5f);
			}
		}
	}

	private void hited()
	{

		if (mode == 2)
		{
			mode = 3;
		}
		if (mode == 3)
		{
			mode = 2;
		}

	}
	void OnTriggerEnter(Collider col) //Method If Collison Enter

	{
		if (!stop)
		{
			if (col.gameObject.tag == "ant" || col.gameObject.name == "player")
			{

				transform.LookAt(col.gameObject.transform);
				target = col.gameObject;

				// A "spinne" loses health but keeps walking, because it never enters attack mode.
				if (kind == "spinne")
				{
					healt--;
				}

				if (kind == "mantis" || kind == "scorb" || kind == "spinne2")
				{
					healt--;
					stop = true;
					agent.Stop();
					mode = 4;

				}
			}
		}

	}


	/// <summary>
	/// Checks only the direct children of this object's transform and returns the first whose name
	/// equals pName, or null if none matches.
	/// </summary>
	private GameObject FindChild(string pRoot, string pName) //Method Find Child GameObject By Name and Returning It

	{
		Transform root = this.gameObject.GetComponent<Transform>();

		foreach (Transform child in root)
		{
			if (child.gameObject.name == pName)
				return child.gameObject;
		}
		return null;
	}
}
