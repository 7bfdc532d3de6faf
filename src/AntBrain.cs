/*
 * Drives one ant as a state machine keyed on the integer mode, with soldier and nurse behaviour
 * chosen by antcaste. Soldiers mostly walk by moving their own transform straight ahead, snapping
 * to terrain height and tilting to the terrain normal. They switch to the NavMeshAgent only when
 * carrying food home, chasing or fighting. Trigger contacts start gathering, chasing and fighting;
 * invoked methods such as startwalk, GotoHome, rot and setPheromon change the mode or heading a
 * moment later. Nurses move only through the agent, between nest chambers, rocks, larvae, food
 * pieces and the queen. The fields target and mandiblebussy track the object the ant carries,
 * which stays parented to the ant.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.AI;
using System;

public class AntBrain : MonoBehaviour
{
	private NavMeshAgent navagent;
	private Animation animator;
	/// <summary>
	/// Current state. Soldiers use 1 to wander, 2 to wait for a pickup, 3 to choose a chamber, 4 to
	/// drive there, 334 and 344 to walk back past two markers, 44 for a berry, 5 to chase, 6 to
	/// attack and 100 to refill. Nurses use 1 plus 9 to 15 and 404, and 8 follows the player for
	/// either caste.
	/// </summary>
	public int mode;

	/// <summary>
	/// Start overwrites this with an integer from 100 to 499. Soldiers lose weakness units per
	/// second, and reaching the refill point resets it to 500.
	/// </summary>
	public float enegy = 500f;
	/// <summary>
	/// Start overwrites this with an integer from 0 to 199. When enegy drops to it, a soldier that
	/// is not hauling, chasing or fighting goes to refill.
	/// </summary>
	private float energylimit = 100f;
	/// <summary>
	/// Integer range, so the value is 0, 1 or 2. With 0 the ant never tires. Example: weakness 2,
	/// enegy 300 and limit 100 gives 100 seconds before refilling.
	/// </summary>
	private float weakness;

	public string antcaste = "soldier";

	/// <summary>
	/// 1 selects the variant that swaps whole child objects per pose, and any other value uses the
	/// Animation clips on the "ant" child.
	/// </summary>
	private int antkind = 1;

	private GameObject ant;
	private SkinnedMeshRenderer mr;

	private GameObject player;
	/// <summary>
	/// FixedUpdate shows the ant's skinned mesh only within this distance of the player.
	/// </summary>
	public float renderingRadius = 5f;


	/// <summary>
	/// Position from the previous animation check, so setupAnimation can tell walking from
	/// standing.
	/// </summary>
	private Vector3 oldpos = Vector3.zero;


	/// <summary>
	/// Forward speed in units per second for transform walking. Arrival branches set it to 0 during
	/// their 0.2 s pause, and startwalk sets it to 4. A soldier in mode 1 moves at the initial 25
	/// until the first startwalk, one second after Start.
	/// </summary>
	private float Geschwindigkeit = 25f;

	public float speed = 8f;

	private NavMeshPath path;
	private float previousTime;
	public Terrain terrain;
	/// <summary>
	/// Target of the slerp in doTerrainOrientationUpdate. It keeps its previous value when no new
	/// heading can be computed.
	/// </summary>
	private Quaternion lookRotation;


	/// <summary>
	/// True while no random turn is scheduled, so Update queues at most one pending rot call.
	/// </summary>
	private bool rotb = true;

	/// <summary>
	/// Goal of transform walking. Arrival tests compare only X and Z, so the stored height does not
	/// matter.
	/// </summary>
	private Vector3 destination;

	public Vector3 grubPos;
	public Vector3 larvaPos;

	/// <summary>
	/// Set on arrival in mode 1 so the arrival branch does not fire again on the next frame.
	/// </summary>
	private bool isondest = false;

	/// <summary>
	/// Degrees of yaw added every frame while walking. rot sets it briefly, and most state changes
	/// zero it.
	/// </summary>
	private float headingDeltaAngle = 0.0f;
	float rotateWinkel = 180;

	private GameObject objecttoFollow;

	/// <summary>
	/// True while the ant holds something. Nurses in mode 9 pick up cubes only when it is false.
	/// </summary>
	private bool mandiblebussy = false;

	/// <summary>
	/// The object currently carried, parented to the ant. It is released or destroyed on delivery.
	/// </summary>
	private  GameObject target = null;

	/// <summary>
	/// True while a setPheromon call is pending, so only one is queued at a time.
	/// </summary>
	private bool isset = false;



	/// <summary>
	/// Names what reset spawns: "zucker" or "spider_dead". Any other text spawns nothing.
	/// </summary>
	string obj = string.Empty;

	/// <summary>
	/// Object being chased, attacked or harvested. It is also passed to pheromone copies so other
	/// soldiers can find it.
	/// </summary>
	GameObject targetgameobject = null;
	Vector3 targetpos;

	private float currentRotation;

	bool doRotation = false;

	void Start ()
	{
		// Falls back to 1 when the preference was never saved.
		antkind = PlayerPrefs.GetInt ("ant_kind", 1);
		
		player = GameObject.Find ("player");
		
		
		navagent = this.gameObject.GetComponent<NavMeshAgent> ();
		animator = this.gameObject.GetComponent<Animation> ();

		
		// FindChild looks only at this object's direct children, whatever root name is passed.
		ant = FindChild ("ant prefab", "ant");

		if (this.antkind != 1) {
			ant.SetActive (true);
		} else {
			ant.SetActive (false);
		}
		
		// For antkind 1 this is the renderer of the inactive "ant" child, so FixedUpdate's culling
		// toggles a hidden mesh.
		mr = ant.GetComponent<SkinnedMeshRenderer> ();
		
		// The integer overload of Random.Range excludes its maximum, so weakness is 0, 1 or 2 and
		// enegy is 100 to 499.
		this.weakness = UnityEngine.Random.Range (0, 3);
		this.enegy = UnityEngine.Random.Range (100, 500);
		

		if (this.antcaste == "soldier") {
			destination = selectRandomDest ();
		}

		// Agent rotation is off, so that doTerrainOrientationUpdate can tilt the ant to the terrain
		// normal.
		this.navagent.updateRotation = false;
		// Starting from the current rotation keeps the first slerp from snapping to an arbitrary
		// orientation.
		this.lookRotation = this.transform.rotation;
	
		// Seeds the movement check so the first setupAnimation call compares against the spawn
		// point.
		this.oldpos = this.transform.position;
		
		this.animator.Play ("idle2");
		
		// Exactly one child model is left active per caste, and setupAnimation swaps them later.
		// For other ant kinds, all four are hidden and the "ant" child with clips is used.
		if (this.antkind == 1) {
			if (this.antcaste == "soldier") {
				this.FindChild (this.gameObject.name, "AntWarrior").SetActive (true);
				this.FindChild (this.gameObject.name, "AntLOD").SetActive (false);
				this.FindChild (this.gameObject.name, "AntWarrior_attack").SetActive (false);
				this.FindChild (this.gameObject.name, "AntWarrior_attack2").SetActive (false);
			}
			
			if (this.antcaste == "nurse") {
				this.FindChild (this.gameObject.name, "AntLOD").SetActive (true);
				this.FindChild (this.gameObject.name, "AntWarrior").SetActive (false);
				this.FindChild (this.gameObject.name, "AntWarrior_attack").SetActive (false);
				this.FindChild (this.gameObject.name, "AntWarrior_attack2").SetActive (false);
			}
		} else {
			this.FindChild (this.gameObject.name, "AntLOD").SetActive (false);
			this.FindChild (this.gameObject.name, "AntWarrior").SetActive (false);
			this.FindChild (this.gameObject.name, "AntWarrior_attack").SetActive (false);
			this.FindChild (this.gameObject.name, "AntWarrior_attack2").SetActive (false);
		}
		
		this.mode = 1;


		// startwalk re-enters mode 1, picks a fresh destination and sets the walking speed to 4.
		this.Invoke ("startwalk", 1f);
	
		// Only nurses keep the agent on from the start. Soldiers turn it on when a contact or
		// state needs pathfinding.
		if ( this.antcaste == "nurse" ) {
			this.navagent.enabled = true;
			this.navagent.destination = this.selectRandomDest();

		} else {
			this.navagent.enabled = false;
		}
		
		energylimit = UnityEngine.Random.Range (0, 200);
	
	}

	/// <summary>
	/// Returns the first direct child with the given name, or null. Callers call SetActive on the
	/// result, so each name they pass must exist as a direct child.
	/// </summary>
	GameObject FindChild ( string pRoot, string pName) {
		Transform transform = this.gameObject.GetComponent<Transform> ();
		foreach (Transform child in transform) {
			if (child.gameObject.name == pName) {
				return child.gameObject;
			}
		}
		return null;


	}
	
	Vector3 GetTerrainNormal()
	{
		//Get the normal of the terrain underneith this object
		Vector3 positionOnTerrain = transform.position - terrain.transform.position;
		// Converts the ant's offset from the terrain origin into 0..1 terrain coordinates. For
		// example, x 250 and z 500 on a 1000 by 1000 terrain give (0.25, 0.5).
		Vector2 mapPos = new Vector2(positionOnTerrain.x / terrain.terrainData.size.x, positionOnTerrain.z / terrain.terrainData.size.z);
		return terrain.terrainData.GetInterpolatedNormal(mapPos.x, mapPos.y);
	}

	/// <summary>
	/// Aims the ant at the agent's next steering point, flattened to the ground plane, and tilts
	/// that heading to the terrain normal. It then eases the transform toward the result every
	/// frame.
	/// </summary>
	private void doTerrainOrientationUpdate ()
	{
		
		
		if (true) {
			//Get the raw terrain normal
			Vector3 normal = GetTerrainNormal ();

			Vector3 forward = this.navagent.steeringTarget - this.transform.position;

			// Dropping the height leaves only yaw in the heading, so pitch and roll come from the
			// terrain normal alone.
			forward.y = 0;
			
			if (forward != Vector3.zero) {
				if (forward.magnitude > 0.1f || normal.magnitude > 0.1f) {
					Quaternion lookRot = Quaternion.LookRotation (forward, Vector3.up);
					Quaternion normalRot = Quaternion.FromToRotation (Vector3.up, normal);
					
					// The heading is applied first and the tilt from world up to the normal
					// second, so the ant faces its path while lying on the slope.
					this.lookRotation = normalRot * lookRot;
				}

				// t = deltaTime / 0.2 closes about 8% of the gap per frame at 60 fps, which gives
				// smooth turning rather than a snap.
				this.transform.rotation = Quaternion.Slerp (this.transform.rotation, this.lookRotation, Time.deltaTime / 0.2f);
			}
		}
	}


	void FixedUpdate ()
	{
		// Requires a scene object named "player". Only the renderer is toggled, and movement logic
		// keeps running out of range.
		float distanceToPlayer = Vector3.Distance (player.transform.position, this.gameObject.transform.position);

		if (distanceToPlayer <= this.renderingRadius) {
			this.mr.enabled = true;
		} else {
			this.mr.enabled = false;
		}
		
		
	
	}

	/// <summary>
	/// Returns the ant to wandering with a new goal. Invoked after arrivals and refills, so any
	/// destination set just before it is replaced.
	/// </summary>
	public void startwalk ()
	{
		this.mode = 1;

		if ( this.antcaste == "nurse" ) {
			this.navagent.destination = this.selectRandomDest();
		}

		// For a nurse, selectRandomDest returns a nest point, so this transform goal is separate
		// from the agent's goal.
		this.destination = selectRandomDest ();


		this.transform.LookAt (this.destination);
		this.Geschwindigkeit = 4f;
	}

	/// <summary>
	/// Second leg of the walk back from the food chamber. Mode 344 walks toward marker2 and hands
	/// over to mode 1 there.
	/// </summary>
	public void startwalkback ()
	{
		this.mode = 344;

		if ( this.antcaste == "nurse" ) {
			this.navagent.destination = this.selectRandomDest();
		}

		this.destination = GameObject.Find("marker2").transform.position;
		this.transform.LookAt (this.destination);
		this.Geschwindigkeit = 4f;
	}


	private Vector3 getrandomdest ()
	{
		return this.selectRandomDest ();
	}

	/// <summary>
	/// Points the ant at a fixed world point and keeps it in mode 1. Mode 1 walks there until
	/// within 15 units on the ground plane, then picks a random goal.
	/// </summary>
	private void Gotoenegy ()
	{
		this.destination = new Vector3 (0f, 6f, 0f);		
		this.transform.LookAt (this.destination);
		this.mode = 1;
	
	

	}




	private void rot ()
	{
		// Re-arming rotb lets Update schedule the next random turn 1 to 19 seconds later.
		this.rotb = true;
		// The integer range gives -70 to 69 degrees per frame. Applied for about 0.1 s, it yields
		// a sharp random turn; for example, 30 degrees over 6 frames at 60 fps makes 180.
		this.headingDeltaAngle = UnityEngine.Random.Range (-70, 70);
		this.Invoke ("restangle", 0.1f);
	
	}

	private void restangle ()
	{

		this.headingDeltaAngle = 0f;
	}

	private void setupAnimation ()
	{
		// Distance covered since the last check, which mostly measures the previous frame's
		// movement because Update calls this before moving.
		float dist = Vector3.Distance (this.oldpos, this.transform.position);

		// Attack pose applies only in mode 6 against an object tagged "spider" within 13 units. It
		// applies only to soldiers of antkind 1.
		if (this.targetgameobject != null && this.targetgameobject.tag == "spider" && this.mode == 6 && Vector3.Distance (this.targetgameobject.transform.position, this.transform.position) <= 13f) {
			
			
			
			if (this.antkind == 1 && this.antcaste == "soldier") {
				this.FindChild (this.gameObject.name, "AntWarrior_attack").SetActive (false);
				this.FindChild (this.gameObject.name, "AntWarrior").SetActive (false);
				this.FindChild (this.gameObject.name, "AntWarrior_attack2").SetActive (true);
				
				
				
			}
			
		}  else {
			
			
			
			// Less than 0.001 units of movement counts as standing. At speed 4 and 60 fps, a
			// walking ant moves about 0.067 per frame.
			if (dist <= 0.001f) {
				if (this.antkind == 1) {
					if (this.antcaste == "soldier") {
						this.FindChild (this.gameObject.name, "AntWarrior_attack").SetActive (true);
						this.FindChild (this.gameObject.name, "AntWarrior").SetActive (false);
						this.FindChild (this.gameObject.name, "AntWarrior_attack2").SetActive (false);
					}
					
					if (this.antcaste == "nurse") {
						this.FindChild (this.gameObject.name, "AntLOD").SetActive (false);
						this.FindChild (this.gameObject.name, "AntLOD_idle").SetActive (true);
					}
					
					
					
				} else {
					this.animator.Play ("idle2");
					
				}
			} else {
				
				
				if (this.antkind == 1) {
					if (this.antcaste == "soldier") {
						this.FindChild (this.gameObject.name, "AntWarrior_attack").SetActive (false);
						this.FindChild (this.gameObject.name, "AntWarrior").SetActive (true);
						this.FindChild (this.gameObject.name, "AntWarrior_attack2").SetActive (false);
					}
					
					if (this.antcaste == "nurse") {
						this.FindChild (this.gameObject.name, "AntLOD_idle").SetActive (false);
						this.FindChild (this.gameObject.name, "AntLOD").SetActive (true);
					}
					
					
					
				} else {
					this.animator.Play ("walk");
					
				}
				
				
			}
			
			// Updated only outside the attack branch, so the next comparison starts from this
			// frame.
			this.oldpos = this.transform.position;
			
		}
	}

	/// <summary>
	/// Runs every soldier frame but acts only in mode 100. It walks toward the refill point and
	/// restores full energy on arrival.
	/// </summary>
	void energyupdate ()
	{
		
		if (mode == 100) {
			
			this.Geschwindigkeit = 4f;
			
			Vector3 a1 = new Vector3 (destination.x, 0, destination.z);
			Vector3 b1 = new Vector3 (this.transform.position.x, 0, this.transform.position.z);
			
			
			float dist0 = Vector3.Distance (a1, b1);
			
			// Arrival within 15 units on the ground plane refills enegy to 500. The 0.2 s
			// startwalk call then chooses the next random goal.
			if (dist0 <= 15f ) {
				
				{
					this.enegy = 500;
					this.mode = 1;
					this.Geschwindigkeit = 4f;
					this.destination = selectRandomDest ();
					isondest = false;
					
					this.Invoke ("startwalk", 0.2f);
					
				}
				
			}

			else {	
			
			
			
			Vector3 direction = this.transform.forward;
			
			// Snaps to terrain height, steps along forward, then snaps again 1 unit above the
			// ground at the new spot. Any vertical part of the step is discarded.
			this.transform.position = new Vector3 (this.transform.position.x, terrain.SampleHeight (this.transform.position), this.transform.position.z);
			this.transform.position += direction * Geschwindigkeit * Time.deltaTime;
			
			this.transform.position = new Vector3 (this.transform.position.x, terrain.SampleHeight (this.transform.position) + 1f, this.transform.position.z);
			
			
			Vector3 normal = GetTerrainNormal ();
			
			
			// The yaw axis is taken before the tilt. The tilt then rotates the ant's up onto the
			// terrain normal without changing its heading, and the yaw is applied last.
			Quaternion normalRot = Quaternion.AngleAxis (this.headingDeltaAngle, this.transform.up);
			this.transform.rotation = Quaternion.FromToRotation (this.transform.up, normal) * this.transform.rotation;
			this.transform.rotation = normalRot * this.transform.rotation;
			
			
			
			}
		}
 
	
	}

	void Update ()
	{
		// Orientation and animation run before the state logic, so they see the state and position
		// left by the previous frame.
		this.doTerrainOrientationUpdate ();
		this.setupAnimation ();



		
		if ( this.antcaste == "soldier" ) {

			// Drain is per second. It applies in every soldier mode, including while refilling.
			this.enegy -= (weakness ) * Time.deltaTime;
			
			// Modes 4, 5 and 6 are never interrupted. While in mode 100 this branch fires every
			// frame, so the ant is re-aimed at the refill point each frame.
			if ( this.enegy <= this.energylimit && this.mode != 4 && this.mode != 5 && this.mode != 6) {
				
				this.destination = new Vector3 (758f, 0, 153f);
				this.headingDeltaAngle = 0f;
				
				this.transform.LookAt (this.destination);
				
				this.mode = 100;
			}
			
			// Must run after the low-energy check, so the frame that enters mode 100 already walks
			// toward the refill point.
			this.energyupdate ();
			
			
			
			if (mode == 1) {
				
				Vector3 a1 = new Vector3 (destination.x, 0, destination.z);
				Vector3 b1 = new Vector3 (this.transform.position.x, 0, this.transform.position.z);
				
				
				float dist0 = Vector3.Distance (a1, b1);
				
				// Arrival radius is 15 units on the ground plane. The ant stops, and startwalk
				// resumes it 0.2 s later with another random goal.
				if (dist0 <= 15f && !isondest) {
					
					isondest = true;
					this.Geschwindigkeit = 0;
					
					this.headingDeltaAngle = 0f;
					this.destination = selectRandomDest ();
					
					this.Invoke ("startwalk", 0.2f);
					
				} else {
					isondest = false;
					
					Vector3 direction = this.transform.forward;
					
					this.transform.position = new Vector3 (this.transform.position.x, terrain.SampleHeight (this.transform.position), this.transform.position.z);
					this.transform.position += direction * Geschwindigkeit * Time.deltaTime;
					
					this.transform.position = new Vector3 (this.transform.position.x, terrain.SampleHeight (this.transform.position) + 1f, this.transform.position.z);
					
					
					Vector3 normal = GetTerrainNormal ();
					
					
					
					
					// At most one random turn is pending. rot re-arms the flag when it fires.
					if (rotb) {
						this.Invoke ("rot", UnityEngine.Random.Range (1, 20));
						rotb = false;
					}
					
					Quaternion normalRot = Quaternion.AngleAxis (this.headingDeltaAngle, this.transform.up);
					this.transform.rotation = Quaternion.FromToRotation (this.transform.up, normal) * this.transform.rotation;
					this.transform.rotation = normalRot * this.transform.rotation;
					
					
					
				}
				
				
			}
			
			if (mode == 2) {
				
				// GotoHome runs reset, which spawns the carried piece, then sets mode 3. Mode 3
				// sends the ant to the sugar or protein chamber depending on the carried tag. One
				// call is pending at a time.
				if (!this.IsInvoking ("GotoHome")) {
					this.Invoke ("GotoHome", 2.5f);
				}
				
				
			}
			
			
		
		
			
			
			// target is set by reset only when it spawned a sugar or prey piece. Without one, the
			// ant goes back to wandering.
			if (mode == 3) {
				
				
				
				
				if (target != null) {
					this.navagent.enabled = true;
					// Sugar pieces go to FoodChamber, and everything else goes to
					// FoodChamberProtein.
					if (this.target.tag == "zuckerM") {
						navagent.destination = GameObject.Find ("FoodChamber").transform.position;
						
					} else {
						navagent.destination = GameObject.Find ("FoodChamberProtein").transform.position;
					}

					// The contact that started gathering called Stop, so the agent must be resumed
					// before it moves.
					navagent.Resume ();
					this.mode = 4;
				} else {
					
					this.destination = selectRandomDest ();
					this.headingDeltaAngle = 0f;
					
					this.transform.LookAt (this.destination);
					
					this.navagent.enabled = false;
					
					this.mode = 1;
					
					this.navagent.enabled = false;
				}
				
			
			
			}

			if (mode == 4) {
				
				float dist = Vector3.Distance (this.transform.position, this.navagent.destination);
				
				// While still 130 or more units from the chamber, a pheromone drop is queued for 4
				// s later. This leaves trail marks along the haul.
				if (!this.isset && dist >= 130f) {
				
				
					this.Invoke ("setPheromon", 4f);
					this.isset = true;
				}



				// Within 10 units of the chamber, the piece is dropped, the agent is switched off,
				// and the ant walks by transform to marker1.
				if (dist <= 10f) {
				
					this.mode = 334;
					this.navagent.Stop ();
				
					this.headingDeltaAngle = 0f;
				
				
					destination = GameObject.Find ("marker1").transform.position;
				
					releaseManidbula ();
				
					this.navagent.enabled = false;
					this.transform.LookAt (this.destination);
				
				}
			
			
			
			}
		
			if (mode == 334) {
				
				Vector3 a1 = new Vector3 (destination.x, 0, destination.z);
				Vector3 b1 = new Vector3 (this.transform.position.x, 0, this.transform.position.z);
				
				
				float dist0 = Vector3.Distance (a1, b1);
				
				// marker1 uses a tighter 2 unit radius than the other legs. startwalkback then
				// switches to mode 344 toward marker2.
				if (dist0 <= 2f) {
					
					isondest = true;
					
					this.Geschwindigkeit = 0;
					
					this.headingDeltaAngle = 0f;
					this.destination = GameObject.Find ("marker2").transform.position;
					this.transform.LookAt (this.destination);
					this.Invoke ("startwalkback", 0.2f);
					
				} else {
					isondest = false;
					
					Vector3 direction = this.transform.forward;
					
					this.transform.position = new Vector3 (this.transform.position.x, terrain.SampleHeight (this.transform.position), this.transform.position.z);
					this.transform.position += direction * Geschwindigkeit * Time.deltaTime;
					
					this.transform.position = new Vector3 (this.transform.position.x, terrain.SampleHeight (this.transform.position) + 1f, this.transform.position.z);
					
					
					Vector3 normal = GetTerrainNormal ();
					
					
					Quaternion normalRot = Quaternion.AngleAxis (this.headingDeltaAngle, this.transform.up);
					this.transform.rotation = Quaternion.FromToRotation (this.transform.up, normal) * this.transform.rotation;
					this.transform.rotation = normalRot * this.transform.rotation;
					
					
					
				}
				
				
			}



			if (mode == 344) {
				
				Vector3 a1 = new Vector3 (destination.x, 0, destination.z);
				Vector3 b1 = new Vector3 (this.transform.position.x, 0, this.transform.position.z);
				
				
				float dist0 = Vector3.Distance (a1, b1);
				
				// Reaching marker2 within 15 units ends the trip, and startwalk picks the next
				// random goal 0.2 s later.
				if (dist0 <= 15f ) {
					
					isondest = true;
					
					this.Geschwindigkeit = 0;
					
					this.headingDeltaAngle = 0f;
					this.destination = GameObject.Find("marker2").transform.position;
					this.transform.LookAt (this.destination);
					this.Invoke ("startwalk", 0.2f);
					
					this.mode = 1;
					
				} else {
					isondest = false;
					
					Vector3 direction = this.transform.forward;
					
					this.transform.position = new Vector3 (this.transform.position.x, terrain.SampleHeight (this.transform.position), this.transform.position.z);
					this.transform.position += direction * Geschwindigkeit * Time.deltaTime;
					
					this.transform.position = new Vector3 (this.transform.position.x, terrain.SampleHeight (this.transform.position) + 1f, this.transform.position.z);
					
					
					Vector3 normal = GetTerrainNormal ();
					
					
					Quaternion normalRot = Quaternion.AngleAxis (this.headingDeltaAngle, this.transform.up);
					this.transform.rotation = Quaternion.FromToRotation (this.transform.up, normal) * this.transform.rotation;
					this.transform.rotation = normalRot * this.transform.rotation;
					
					
					
				}
				
				
			}
			
			// Berry run: the agent carries the ant to the protein chamber. Within 5 units the
			// berry is released and the ant wanders again.
			if (mode == 44) {
				
				
				
				
				float dist = Vector3.Distance (navagent.destination, this.transform.position);
				
				if (dist <= 5f) {
					this.navagent.Stop ();
					
					this.destination = selectRandomDest ();
					this.headingDeltaAngle = 0f;
					this.transform.LookAt (this.destination);
					
					this.releaseManidbula ();
					
					this.mode = 1;
					
					this.navagent.enabled = false;
					
				}
				
				
			}




			
			// Chase started by a pheromone. The agent is re-enabled each frame and retargeted at
			// the moving object.
			if (mode == 5) {
				
				this.navagent.enabled = true;
				
				// Off the navmesh the chase is abandoned at once, and the ant returns to
				// wandering.
				if (this.navagent.isOnNavMesh) {
					
					
					if (targetgameobject != null) {
												
						this.navagent.destination = targetgameobject.transform.position;
						
						// A target that fell below -10 in height, or is now tagged spider_dead,
						// ends the chase.
						if (targetgameobject.transform.position.y <= -10f || targetgameobject.tag == "spider_dead") {
							this.headingDeltaAngle = 0f;
							this.mode = 1;
							
							this.navagent.Stop ();
							this.destination = selectRandomDest ();
							this.headingDeltaAngle = 0f;
							this.transform.LookAt (this.destination);
							this.navagent.enabled = false;
						}
						
						
					}
					
					
					float dist = Vector3.Distance (navagent.destination, this.transform.position);
					// Within 4 units of the agent's goal, the chase ends, speed 4 is restored and
					// the ant wanders. A contact is what starts gathering or fighting.
					if (dist <= 4f) {
						
						
						this.headingDeltaAngle = 0f;
						this.mode = 1;
						
						this.navagent.Stop ();
						this.destination = selectRandomDest ();
						this.headingDeltaAngle = 0f;
						this.transform.LookAt (this.destination);
						this.Geschwindigkeit = 4f;
						this.navagent.enabled = false;
						
						
					}
					
					
				} else {
					this.destination = selectRandomDest ();
					this.headingDeltaAngle = 0f;
					this.transform.LookAt (this.destination);
					this.mode = 1;
					this.navagent.enabled = false;
				}
			}


			if (mode == 6) {
				
				this.navagent.enabled = true;
				
				this.navagent.speed = 10f;
				
				// Mode 6 reads targetgameobject every frame with no null check. The attacked insect
				// must stay alive as an object and carry an insectAI component.
				this.navagent.destination = this.targetgameobject.transform.position;
				
				
				
				
				
				// Schedules a pheromone 5 s into the fight. It carries this target so soldiers
				// touching it can join.
				if (!isset) {
					this.Invoke ("setPheromon", 5f);
					this.isset = true;
				}
				
				
				if (this.targetgameobject.GetComponent<insectAI> ().isdead) {
					
					this.navagent.Stop ();
					this.destination = selectRandomDest ();
					this.headingDeltaAngle = 0f;
					this.transform.LookAt (this.destination);
					this.navagent.enabled = false;
					
					this.Geschwindigkeit = 4f;
					
					
					mode = 1;
				}
				
				
			}


		}
		
		//___nurse
		
		if ( this.antcaste == "nurse" ) {

			
			// grubPos is public and set from outside. Touching a rock in this mode starts digging.
			if ( mode == 11 ) {
			
				this.navagent.destination = this.grubPos;

			}

			if ( mode == 14 ) {
				this.navagent.destination = this.larvaPos;
			}
		
			// Carries the dug stone to a fixed nest point. Within 3 units the stone is destroyed
			// and wandering resumes.
			if ( mode == 13 ) {
				this.navagent.destination = new Vector3(756f, 34f, 194f);

				float distance = Vector3.Distance ( this.navagent.destination, this.transform.position);
				if (distance <= 3f) {
					Destroy(this.target);
					this.target = null;
					this.navagent.destination = this.selectRandomDest();
					
					this.mode = 1;
				}
				
			}
	
			// Carries a larva to the protein chamber and releases it there within 3 units.
			if ( mode == 15 ) {
				this.navagent.destination = GameObject.Find("FoodChamberProtein").transform.position;
			
				float distance = Vector3.Distance ( this.navagent.destination, this.transform.position);
				if (distance <= 3f) {
					this.releaseManidbula();
					this.target = null;
					this.navagent.destination = this.selectRandomDest();
					this.mode = 1;
				}
			}
			

			
			if ( this.mode == 1) {
				
				this.navagent.speed = 3.45f;
				
				// Nurse wandering: within 5 units of the agent's goal, another random chamber
				// point is chosen.
				float distance = Vector3.Distance ( this.navagent.destination, this.transform.position);
				
				if (distance <= 5f) {
					this.navagent.destination = this.selectRandomDest();
				}
			}
		}
	
		if ( mode == 8) {
			
			// objecttoFollow is set by setModeFollowMode. This mode runs for either caste.
			this.navagent.destination = this.objecttoFollow.transform.position;

		}


		if ( this.mode == 9) {
			this.navagent.destination = GameObject.Find("FoodChamber").transform.position;
			
			
			
			// Within 5 units of the food chamber, the nurse moves on to the queen. Cubes touched
			// on the way are picked up in OnTriggerEnter.
			if ( Vector3.Distance(this.navagent.destination, this.transform.position) <= 5f ) {
				
				this.mode = 10;
				
			}
		}
		
		if ( this.mode == 10) {
			
			// Goal is 4 units in front of the queen along her facing direction.
			this.navagent.destination = GameObject.Find("queen").transform.position + GameObject.Find("queen").transform.forward * 4f;
			
			
			
			// On reaching the queen, whatever is still carried is dropped, and the nurse returns
			// to wandering.
			if ( Vector3.Distance(this.navagent.destination, this.transform.position) <= 5f ) {
				
				this.mode = 1;
				this.navagent.destination = this.selectRandomDest();
				this.releaseManidbula();
			}
		}
	}

	/// <summary>
	/// Only sets the mode. Update's mode 9 branch supplies the agent destination from the next
	/// frame.
	/// </summary>
	public void setFeedQueen ()
	{
		this.mode = 9;
	}

	/// <summary>
	/// Enables the agent at once so the player position can be assigned in the same call.
	/// </summary>
	public void setModeFollowMode ()
	{
		this.objecttoFollow = GameObject.Find("player");
		this.navagent.enabled = true;
		this.navagent.destination = this.objecttoFollow.transform.position;
		this.mode = 8;
	}

	public void unsetModeFollowMode ()
	{
		this.mode = 1;
		// The returned point is not stored. A nurse keeps the last player position as its goal
		// until its mode 1 check, within 5 units, picks another.
		this.selectRandomDest();
	}

	/// <summary>
	/// Drops the carried object 3 units ahead and 2.3 up, gives it back gravity and collisions, and
	/// unparents it. Renaming zuckerM and spiderM to the cube tags makes the piece one that nurses
	/// in mode 9 pick up.
	/// </summary>
	public  void releaseManidbula ()
	{
		
		
		if (this.target != null) {
			
			
			target.transform.position += (transform.forward * 3f) + new Vector3 (0f, 2.3f, 0f);
			target.GetComponent<Rigidbody>().useGravity = true;
			target.gameObject.GetComponent<Collider>().enabled = true;
			target.gameObject.GetComponent<Rigidbody>().isKinematic = false;
			target.transform.SetParent (null);
		
		
		
			if(target.tag == "spiderM"){
				target.tag = "spidercube";
			}

			if(target.tag == "zuckerM"){
				target.tag = "zuckercube";
			}
			
		
		}
		// Flags are cleared even when nothing was held.
		this.target = null;
		this.mandiblebussy = false;
	}

	
	/// <summary>
	/// Consumes the carried object instead of dropping it. Used when a nurse feeds the queen or a
	/// larva.
	/// </summary>
	public  void releaseManidbulaDonner ()
	{
		Destroy(target);
		this.target = null;
		this.mandiblebussy = false;
	}



	private void setPheromon ()
	{
		// Clones the scene object named "Pheromon" at the ant's position. Soldiers touching a
		// pheromon-tagged object read tartegeGameObjct and chase it.
		GameObject phero = Instantiate (GameObject.Find ("Pheromon"));
		phero.transform.position = this.gameObject.transform.position;
		phero.GetComponent<PheromonBehaviour> ().targetpositon = this.targetpos;
		phero.GetComponent<PheromonBehaviour> ().tartegeGameObjct = this.targetgameobject;
		
		phero.GetComponent<PheromonBehaviour> ().isprefab = false;
		// Clearing isset lets mode 4 or 6 queue the next drop.
		this.isset = false;
		
		
	}

	private void setPheromonB ()
	{
		GameObject phero = Instantiate (GameObject.Find ("PheromonB"));
		phero.transform.position = this.gameObject.transform.position;
		
		// Soldiers touching a pheromonB object read tartegObject and chase it at agent speed 40.
		phero.GetComponent<PheromonBehaviourB> ().tartegObject = this.targetgameobject;
		
		phero.GetComponent<PheromonBehaviourB> ().isprefab = false;
		this.isset = false;
		
		
	}

	/// <summary>
	/// Called by GotoHome. Spawns the piece named by obj in front of the ant as a carried object,
	/// then clears obj so the next gather starts empty.
	/// </summary>
	private void reset ()
	{
		if (this.obj == "zucker") {
			// Each harvest shrinks the source by 0.5 on every axis. For example, a scale of 3
			// becomes 2.5.
			this.targetgameobject.transform.localScale -= new Vector3 (0.5f, 0.5f, 0.5f);
			
			this.target = Instantiate (GameObject.Find ("zucarcube"));
			this.target.transform.position = this.gameObject.transform.position + 2.5f * transform.forward;
			
			this.target.transform.SetParent (this.gameObject.transform);
			// Collider and physics stay off while carried. releaseManidbula turns them back on.
			this.target.GetComponent<Collider> ().enabled = false;
			this.target.GetComponent<Rigidbody> ().isKinematic = true;
			this.target.GetComponent<Rigidbody> ().useGravity = false;
			this.target.tag = "zuckerM";	
			
			this.mandiblebussy = true;

			// Credits the colony's carbon by 10 for each sugar piece taken.
			GameObject.Find("Colony").GetComponent<Colony>().carbon += 10f;
		}
		
	
		if (this.obj == "spider_dead") {
			
			this.target = Instantiate (GameObject.Find ("spiderobj"));
			this.target.transform.position = this.gameObject.transform.position + 2.7f * transform.forward;
			
			this.target.transform.SetParent (this.gameObject.transform);
			
			this.target.GetComponent<Collider> ().enabled = false;
			this.target.GetComponent<Rigidbody> ().isKinematic = true;
			this.target.GetComponent<Rigidbody> ().useGravity = false;
			this.target.tag = "spiderM";
			
			this.mandiblebussy = true;

			// Credits the colony's protien by 10 for each prey piece taken.
			GameObject.Find("Colony").GetComponent<Colony>().protien += 10f;
			
		}
		this.obj = string.Empty;
	}

	/// <summary>
	/// Invoked 3 s after a nurse hits a rock. Mode 13 then delivers the stone.
	/// </summary>
	private void startDirt ()
	{
		this.mode = 13;
	}

	void OnTriggerEnter (Collider col)
	{
		if (this.antcaste == "soldier") {
			// Touching a "rand" object sends the soldier to the refill point, the same as low
			// energy. Later checks in this call can still change the mode.
			if (col.gameObject.tag == "rand") {
				this.destination = new Vector3 (758f, 0, 153f);
				this.headingDeltaAngle = 0f;
				
				this.transform.LookAt (this.destination);
				this.Geschwindigkeit = 4f;
				
				this.mode = 100;
			}
			
			// While hauling, fighting, carrying a berry or waiting for a pickup, the soldier
			// ignores these contacts.
			if (this.mode != 4 && this.mode != 6 && this.mode != 44 && this.mode != 2) {
				
				
				
				if (col.gameObject.tag == "zucker") {
					
					
					this.navagent.enabled = true;
					this.obj = "zucker";
					this.navagent.Stop ();
					
					targetpos = col.gameObject.transform.position;
					targetgameobject = col.gameObject;
					
					
					this.transform.rotation = Quaternion.LookRotation (targetpos - this.transform.position);
					
					// Mode 2 queues GotoHome 2.5 s later, which spawns the sugar piece and starts
					// the trip home.
					mode = 2;
					
					
				}
				
				
				
				// Matched by name, not tag. The berry itself is carried without changing its
				// physics, and reset is never involved.
				if (col.gameObject.name == "berry") {
					
					this.navagent.enabled = true;
					this.navagent.Stop ();
					this.obj = "zuckercube";
					this.target = col.gameObject;
					
					target.transform.position = this.gameObject.transform.position + 2.7f * transform.forward;
					
					target.transform.SetParent (this.gameObject.transform);
					
					this.mandiblebussy = true;
					
					this.navagent.destination = GameObject.Find ("FoodChamberProtein").transform.position;
					this.navagent.Resume ();
					this.mode = 44;
					
					
				}
				
				
				
				if (col.gameObject.tag == "spider_dead" && this.mode != 5) {
					this.navagent.enabled = true;
					
					this.navagent.Stop ();
					
					this.obj = "spider_dead";
					
					targetpos = col.gameObject.transform.position;
					targetgameobject = col.gameObject;
					
					this.transform.rotation = Quaternion.LookRotation (targetpos - this.transform.position);
					
					this.mode = 2;
					
					
				}
				
				if (col.gameObject.tag == "pheromon" && this.mode != 5) {
					this.navagent.enabled = true;
					// The chase starts only if the pheromone still points at an object above a
					// height of -10. Otherwise only the agent is switched on.
					targetgameobject = col.gameObject.GetComponent<PheromonBehaviour> ().tartegeGameObjct;
					
					if (targetgameobject != null) {
						if (targetgameobject.transform.position.y >= -10f) {
							this.navagent.destination = targetgameobject.transform.position;
							
							this.navagent.speed = 8f;
							
							
							this.mode = 5;
						}
					}
					
					
				}
				

				
				// Trails from setPheromonB make the chase run at agent speed 40.
				if (col.gameObject.tag == "pheromonB" && this.mode != 6) {
					this.navagent.enabled = true;
					targetgameobject = col.gameObject.GetComponent<PheromonBehaviourB> ().tartegObject;
					
					this.navagent.speed = 40f;
					
					this.navagent.destination = targetgameobject.transform.position;
					
					this.mode = 5;
					
					
				}
				
				
				if (col.gameObject.tag == "spider" || col.gameObject.tag == "mantis") {
					
					// A dead spider or mantis starts gathering a prey piece. A live one takes 20
					// damage and starts a fight.
					if (col.GetComponent<insectAI> ().isdead) {
						
						this.navagent.enabled = true;
						
						this.navagent.Stop ();
						
						targetpos = col.gameObject.transform.position;
						
						this.obj = "spider_dead";
						
						this.transform.rotation = Quaternion.LookRotation (targetpos - this.transform.position);
						
						this.mode = 2;
						
						
						
					} else {
						
						this.navagent.enabled = true;
						this.navagent.destination = col.gameObject.transform.position;
						
						targetpos = col.gameObject.transform.position;
						targetgameobject = col.gameObject;
						// Damage lands only on the contact that starts the fight, because mode 6
						// excludes this whole block until the fight ends.
						targetgameobject.GetComponent<insectAI> ().health -= 20;
						
						this.mode = 6;
						
						
					}
					
				}
			}
			
			// A chasing soldier still reacts to food and spiders it runs into.
			if (this.mode == 5) {
				if (col.gameObject.tag == "zucker") {
					
					this.navagent.enabled = true;
					this.navagent.Stop ();
					
					targetpos = col.gameObject.transform.position;
					this.transform.rotation = Quaternion.LookRotation (targetpos - this.transform.position);
					this.obj = "zucker";
					this.mode = 2;
					
					
					
				}
				
				if ( col.gameObject.tag == "spider_dead") {
					
					this.navagent.enabled = true;
					this.navagent.Stop ();
					
					targetpos = col.gameObject.transform.position;
					// The blank obj matches neither case in reset, so nothing is spawned. Mode 3
					// then sends the ant back to wandering unless an earlier piece is still held.
					this.obj = " ";
					
					this.transform.rotation = Quaternion.LookRotation (targetpos - this.transform.position);
					
					this.mode = 2;
					
					
				}


				
				if (col.gameObject.tag == "spider") {
					
					this.navagent.enabled = true;
					this.navagent.destination = col.gameObject.transform.position;
					
					targetgameobject = col.gameObject;
					targetpos = col.gameObject.transform.position;
					
					// Starts the fight without the 20 damage dealt in the block above.
					this.mode = 6;
					
				}
			}
		}


		if (this.antcaste == "nurse" && this.mode == 11) {
			if ( col.gameObject.tag == "rock" ) {
				
				// Each dig takes 10 off the rock's size. Mode 404 has no Update branch, so the
				// nurse keeps its current agent goal while it waits 3 s.
				col.gameObject.GetComponent<Rock>().size -= 10;
				this.mode = 404;
				this.animator.Stop();
				this.Invoke("startDirt", 3f);
				
				this.target = Instantiate (GameObject.Find ("stone"));
				this.target.transform.position = this.gameObject.transform.position + 2.1f * transform.forward;
			
			
				this.target.transform.SetParent (this.gameObject.transform);
				
			}
		}

		// Only a nurse heading to larvaPos picks up a larva. The larva is carried 3.8 ahead with
		// physics off, then delivered in mode 15.
		if (this.antcaste == "nurse" && this.mode == 14) {
			if ( col.gameObject.tag == "larva" ) {
				
				target = col.gameObject;
				
				target.transform.position = this.gameObject.transform.position + 3.8f * transform.forward;
				
				target.transform.rotation = this.gameObject.transform.rotation;
				
				target.transform.SetParent (this.gameObject.transform);
				
				
				col.gameObject.GetComponent<Collider> ().enabled = false;
				col.gameObject.GetComponent<Rigidbody> ().isKinematic = true;
				col.gameObject.GetComponent<Rigidbody> ().useGravity = false;
				
				
				

				this.mandiblebussy = true;
				
				mode = 15;
				
			}
		}



		

		if (this.antcaste == "nurse") {

			
			if (this.mode == 9) {
				
				if (col.gameObject.tag == "queen" && this.target != null && this.target.gameObject.tag == "zuckercube") {
					
					
					
					this.releaseManidbulaDonner ();
					
					
					// Food is topped up only at 100 or less, so it can reach 120. For example, 100
					// becomes 120 and 101 stays unchanged.
					if ( col.gameObject.GetComponent<queen_KI>().food <= 100 ) {
						col.gameObject.GetComponent<queen_KI> ().food += 20;
					}
					
					
				}
				
				
				if (col.gameObject.tag == "larva" && this.target != null && this.target.gameObject.tag == "spidercube") {
					
					
					this.releaseManidbulaDonner ();
					
					
					// Protein is topped up only at 100 or less, so it can reach 150.
					if ( col.gameObject.GetComponent<larvae>().protein <= 100 ) {
						col.gameObject.GetComponent<larvae> ().protein += 50;
					}
					
				}
				
				
				
				// Only one object is held at a time. Sugar cubes ride 4.7 ahead and prey cubes 5.7
				// ahead.
				if (!this.mandiblebussy) {
					
					
					if (col.gameObject.tag == "zuckercube") {
						
						this.target = col.gameObject;
						
						target.transform.position = this.gameObject.transform.position + 4.7f * transform.forward;
						
						target.transform.SetParent (this.gameObject.transform);
						
						
						col.gameObject.GetComponent<Collider> ().enabled = false;
						col.gameObject.GetComponent<Rigidbody> ().isKinematic = true;
						col.gameObject.GetComponent<Rigidbody> ().useGravity = false;
						
						
						this.mandiblebussy = true;
						
						
					}
					
					
					
					
					
					if (col.gameObject.tag == "spidercube") {
						
						this.target = col.gameObject;
						
						target.transform.position = this.gameObject.transform.position + 5.7f * transform.forward;
						
						target.transform.SetParent (this.gameObject.transform);
						
						
						col.gameObject.GetComponent<Collider> ().enabled = false;
						col.gameObject.GetComponent<Rigidbody> ().isKinematic = true;
						col.gameObject.GetComponent<Rigidbody> ().useGravity = false;
						
						this.mandiblebussy = true;
						
						
					}
					
				}
				
				
				
			}
			
		}
	
	}

	/// <summary>
	/// Soldiers get a point with X from 0 to 500 and Z from 240 to 500, at the sampled terrain
	/// height. Nurses get a nest chamber point, and any other caste gets the world origin.
	/// </summary>
	private Vector3 selectRandomDest ()
	{
		
		float minX = 0f;
		float minZ = 0f;
		float maxX = 500f;
		float maxZ = 500f;
		float Unterrand = 240f;
		float Unterrand2 = 500f;
		
		if ( this.antcaste == "soldier" ) {
			float X = UnityEngine.Random.Range (minX, maxX);
			float Z = UnityEngine.Random.Range (Unterrand, Unterrand2);
			
			return new Vector3 (X, terrain.SampleHeight (new Vector3 (X, 0, Z)), Z);
		} else if ( this.antcaste == "nurse" ) {
			return this.getNestDestination();
			
		}

		return Vector3.zero;
	}
	
	
	

	private Vector3 getNestDestination ()
	{
		// Needs at least one true entry among indices 0 to 10, or the loop below never ends.
		bool[] array = GameObject.Find ("Colony").GetComponent<Colony> ().kammer;
		bool placeOnTop = false;
		
		System.Random r = new System.Random ();
		
		Vector3 destination = Vector3.zero;
		
		
		while (!placeOnTop) {
			// Next(0, 11) yields 0 to 10. A chamber whose flag is false ends the scan early, and
			// another index is drawn.
			int randpos = r.Next(0, 11);
			
			for (int i = 0; i < array.Length; i++) { //Alle Kammern Überprüfen
				if (i == randpos) { //Kammer mit ID=random i
					if (array [i] == true) { //Kammer gefunden
						
						// Chamber objects must be named "Kammer" followed by the index.
						destination = GameObject.Find("Kammer" + i).transform.position;
						placeOnTop = true;
					} else {//kammer nicht gefunden
						
						i = 11;
					}
				}
			}
		}

		// Integer offsets from -20 to 19 on X and Z, plus 6 up. For example, a chamber at (100,
		// 10, 200) yields X 80 to 119, Y 16 and Z 180 to 219.
		return destination + new Vector3(UnityEngine.Random.Range (-20, 20), 6, UnityEngine.Random.Range (-20, 20));
	}
	
	
	
	
	
	private void GotoHome ()
	{
		
		// reset must run before mode 3, because mode 3 reads the target it spawns.
		this.reset ();
		
		
		this.mode = 3;
		
	}
	
	
	
	
	
	/// <summary>
	/// Turns at 50 degrees per second until rotateWinkel, 180 by default, is reached, then hands
	/// over to mode 4.
	/// </summary>
	private void Rotate ()
	{
		
		// At 50 degrees per second, reaching 180 takes 3.6 s. The counter is then zeroed and the
		// agent is sent toward the world origin.
		if (!(currentRotation >= rotateWinkel)) {
			transform.Rotate (Vector3.up * 50f * Time.deltaTime);
			currentRotation += 50f * Time.deltaTime;
		} else {
			
			mode = 4;
			
			currentRotation = 0f;
			
			this.navagent.destination = Vector3.zero;
			
			
			Debug.Log ("ok");
		}
	}



}
