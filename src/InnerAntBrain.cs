/*
 * Drives one ant on a NavMesh: it heads to a random point near one of several fixed chamber
 * positions chosen by anttype, and on arrival either picks a new point or pauses. A pause ends
 * when wait runs 15 seconds later. Each frame plays walk or idle depending on whether the ant
 * moved, and nurse3 ants tilt to match the terrain. FixedUpdate hides the mesh when the ant is
 * farther from the object named "player" than renderingRadius. Touching an egg-tagged trigger may
 * switch the ant to carrying that egg.
 */
using UnityEngine;
using System;
using UnityEngine.AI;
public class InnerAntBrain : MonoBehaviour {
   
	private NavMeshAgent navagent;
	private Animation animator;
	private float weakness;
    GameObject ant;
    SkinnedMeshRenderer mr;
    public Terrain terrain;
    public float renderingRadius = 200f;
	private Quaternion lookRotation;
	private Vector3 oldpos;
	private GameObject Targetegg;
		
	private float enegy = 100;
	/// <summary>
	/// Update reads the modes as 1 walking to destination, 2 paused until wait, 3 stopped, 4
	/// holding Targetegg in front.
	/// </summary>
	private int mode = 1;
	private Vector3 speisekammer = new Vector3 (223, 5, 459);
	private Vector3 speisekammer2 = new Vector3 (283, 5, 289);
	private Vector3 eingangskammer = new Vector3 (57, 5, 455);
	private Vector3 speisekammer3 = new Vector3(408, 5, 444);
	private Vector3 königinkammer = new Vector3 (134, 5, 110);
	public String anttype = "nurse3";



    void Start () {
		navagent = gameObject.GetComponent<NavMeshAgent>();
		animator = gameObject.GetComponent<Animation>();
		renderingRadius = PlayerPrefs.GetFloat ("viewd", 600);
		weakness = UnityEngine.Random.Range(0, 3);
		navagent.destination = getdest();
		if (anttype == "nurse3") {
			// doTerrainOrientationUpdate sets the rotation itself, so the agent must not also turn the
			// ant.
			navagent.updateRotation = false;
			lookRotation = transform.rotation;
		}
		weakness = UnityEngine.Random.Range(0, 3);

        // FindChild compares pName only against direct children of this object and returns null if
        // none matches.
        ant = FindChild("ant prefab", "ant");
        mr = ant.GetComponent<SkinnedMeshRenderer>();
}
    GameObject FindChild(string pRoot, string pName)
    {
        Transform parent = gameObject.GetComponent<Transform>();
        foreach (Transform child in parent)
        {
            if (child.gameObject.name == pName)
            {
                return child.gameObject;
            }
        }
        return null;
    }

    void FixedUpdate()
    {
        // The player is looked up by name on every physics step. The radius defaults to 600 unless
        // PlayerPrefs holds "viewd".
        float distance = Vector3.Distance(GameObject.Find("player").transform.position, gameObject.transform.position);
        if (distance <= renderingRadius)
        {
            mr.enabled = true;
        }
        else
        {
            mr.enabled = false;
        }
    }

    Vector3 GetTerrainNormal() {
		Vector3 pos = transform.position - terrain.transform.position;
		// Maps the position to 0..1 terrain coordinates; e.g. terrain at origin, size 1000, ant at
		// x 250, z 500 gives (0.25, 0.5).
		Vector2 relative = new Vector2(pos.x / terrain.terrainData.size.x,pos.z / terrain.terrainData.size.z);
		return terrain.terrainData.GetInterpolatedNormal(relative.x,relative.y);
	}

	void doTerrainOrientationUpdate() {

		Vector3 normal = GetTerrainNormal();
		
		// Work out where the agent is next
		Vector3 dir = navagent.steeringTarget - transform.position;
		// Only change my rotation if the line is real
		dir.y = 0; // flatten dir onto the horizontal plane
		

		// Keeps the last rotation when the steering target is under 0.1 away, because LookRotation
		// needs a usable direction.
		if (dir.magnitude > 0.1f && normal.magnitude > 0.1f) {

			Quaternion headingRotation = Quaternion.LookRotation(dir, Vector3.up);
			Quaternion upRotation = Quaternion.FromToRotation(Vector3.up, normal);
			// multiply the 2 rotations together (keeping them in the correct order)
			lookRotation = upRotation * headingRotation;
		}

		// Slerp towards the new rotation, so it takes 0.2 secs to go from our current rotation to the new one
		transform.rotation = Quaternion.Slerp(transform.rotation, lookRotation, Time.deltaTime / 0.2f);
	}

	 Vector3 getdest() {
		if (anttype == "queener") {

			// insideUnitCircle is sampled twice, so x and z come from separate points, each within
			// ±40. The y of 5 plus the chamber's 5 gives 10.
			Vector3 randomDirection = new Vector3(UnityEngine.Random.insideUnitCircle.x * 40, 5, UnityEngine.Random.insideUnitCircle.y * 40);
			return randomDirection + königinkammer;
		} else if (anttype == "nurse") {
			Vector3 randomDirection = new Vector3(UnityEngine.Random.insideUnitCircle.x * 40, 5, UnityEngine.Random.insideUnitCircle.y * 40);
			return randomDirection + speisekammer;
		} else if (anttype == "nurse2") {
			Vector3 randomDirection = new Vector3(UnityEngine.Random.insideUnitCircle.x * 40, 5, UnityEngine.Random.insideUnitCircle.y * 40);
			return randomDirection + speisekammer2;
		} else if (anttype == "nurse4") {
			Vector3 randomDirection = new Vector3(UnityEngine.Random.insideUnitCircle.x * 100, 5, UnityEngine.Random.insideUnitCircle.y * 100);
			return randomDirection + speisekammer3;
		} else if (anttype == "nurse3") {
			Vector3 randomDirection =  new Vector3(UnityEngine.Random.insideUnitCircle.x * 40, 5, UnityEngine.Random.insideUnitCircle.y * 40);
			// The integer Range excludes 5, so it yields 0 to 4. A 0 falls through to
			// königinkammer, giving each of the five chambers a 1 in 5 chance.
			int chamber = UnityEngine.Random.Range(0, 5);
			if (chamber == 1) {
				return randomDirection + eingangskammer;
			}
			if (chamber == 2) {
				return randomDirection + speisekammer;
			}
			if (chamber == 3) {
				return randomDirection + speisekammer2;
			}
			if (chamber == 4) {
				return randomDirection + speisekammer3;
			}
			return randomDirection + königinkammer;
		} else {
			// Any other anttype sends the agent to the world origin.
			return Vector3.zero;
		}
	
	}

	// Update is called once per frame
	void Update () {
		float distance = Vector3.Distance(oldpos, transform.position);		
		// Moving less than 0.01 units since the last frame counts as standing still.
		if (distance >= 0.01f) {
			
			animator.Play ("walk");
		} else {
			animator.Play ("idle2");
	
		}
		oldpos = transform.position;
		if (anttype == "nurse3") {
			doTerrainOrientationUpdate();
		}
		if (mode == 1) {
			float dist = Vector3.Distance(navagent.destination, transform.position);
			// This check repeats every frame while the ant is within 20 units. Each frame rolls
			// again until the ant either re-targets (50%, queener 5%) or pauses.
			if (dist <= 20) {
				int chance = 50;
				if (anttype == "queener") {
					chance = 5;
				}
				int randomNumber = UnityEngine.Random.Range(0, 100);
				if (randomNumber < chance) {
					navagent.destination = getdest();
				} else {
					mode = 2;
				}
			
			}
		}
		if (mode == 2) {
			navagent.Stop();
			animator.Play("idle2");

			// Mode 2 is handled every frame, so the guard keeps only one pending wait.
			if (!IsInvoking("wait")) {
				Invoke("wait", 15);
			}
		}
		if (mode == 3) {
			navagent.Stop();
			animator.Play("idle2");
			
		}
		if (mode == 4) {
			// The egg is placed each frame 2 units ahead along the ant's forward axis.
			Targetegg.transform.position = gameObject.transform.position + (transform.forward * 2);
		}
	}
	void wait() {
		int chance = 50;
		// For queener, mode stays 2 either way and the agent is not resumed, so the next Update
		// schedules another wait.
		if (anttype == "queener") {
			chance = 10;
			int randomNumber = UnityEngine.Random.Range(0, 100);
			if (randomNumber < chance) {
				navagent.destination = getdest();
			} else {
				mode = 2;
			}
		} else {
			
			
			
			navagent.destination = getdest();
			navagent.Resume();
			mode = 1;
		}
	}
	void OnTriggerEnter(Collider col) {

	
		// Range(0, 100) returns 0 to 99, so <= 30 matches 31 values: a 31% chance per egg contact.
		if(col.gameObject.tag == "egg" && UnityEngine.Random.Range(0, 100) <= 30){
		
			mode = 4;
			Targetegg = col.gameObject;
		
		}
	}
}
