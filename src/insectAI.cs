/*
 * Runs a creature as a mode machine on a NavMeshAgent: 0 wanders, 1 chases and bites a target, 2
 * is dying, and 3 is a corpse eaten down by ants or the player. Update runs the mode handler, and
 * FixedUpdate picks an animation from the mode and the movement since the last step. Rotation is
 * set by hand so the creature faces the steering target and tilts to the terrain.
 */
using UnityEngine;
using UnityEngine.AI;

public class insectAI : MonoBehaviour {
	public GameObject animationObejct;
	public string AnimalKind="spider";
	public string insectname="insect";
	public Vector3 MinMoveArea=Vector3.zero;
	public Vector3 MaxMoveArea= Vector3.zero;
	public GameObject targetObject;
	public int health= 100;
	public int startHealth = 100;
	public float attack_dist=5.0f;
	public int damagetotarget=5;
	public float dyingintervall=0.2f;
	public bool isagressiv =true;
	public float compressionrate=0.4f;
	public int startsize=10;
	public int foodsize=10;
	private Vector3 currentdestination;
	/// <summary>
	/// When the destination is within this distance, IdleMode draws a new wander point.
	/// </summary>
	private float redestdistance=10.0f;
	NavMeshAgent navagent;
	public int mode;
	public bool isdead;
	/// <summary>
	/// True while no AttackTarget is pending; while false in mode 1, the attack clip plays.
	/// </summary>
	bool flag=true;
	/// <summary>
	/// Set while the dying timer runs, so Dying schedules DestoryObject only once.
	/// </summary>
	bool flag2=false;
	public int size = 100;
	/// <summary>
	/// Position at the previous FixedUpdate, used to tell standing from walking.
	/// </summary>
	private Vector3 oldPos;
	// Use this for initialization
	public Terrain terrain;
	/// <summary>
	/// Last target rotation, which Slerp keeps using when no new one is computed.
	/// </summary>
	Quaternion lookRotation;

	void Start ()
	{
		navagent=GetComponent<NavMeshAgent>();
		foodsize = startsize;
		health=startHealth;
		currentdestination=selectNewDestination();
		oldPos = transform.position;
		// Rotation comes from doTerrainOrientationUpdate, so the agent only moves the position.
		navagent.updateRotation=false;

		if(isdead)
		{
			// A creature placed already dead starts in the dying mode.
			mode=2;
		}
		navagent.destination = currentdestination;
	}

	void Update () 
	{
		doTerrainOrientationUpdate();
		
		if (mode==0) {
			IdleMode();
		}
		if(mode==1){
			AttackingMode();
		}
		if(mode==2)
		{
			Dying();
		}
		// A corpse is removed only after its foodsize is eaten down to zero.
		if(mode==3 && foodsize <= 0)
		{
			Destroy(gameObject);
		}
		
		// This runs after the handlers, so the switch to dying acts on the next frame.
		if (!isdead && health <= 0 && mode != 2 && mode != 3) {
			navagent.Stop();
			mode=2;
		}

	}
	void generatenewInsect()
	{
		GameObject neuespinne=Instantiate(GameObject.Find(gameObject.name));
		float x=Random.Range(0,0);
		float z=Random.Range(0,0);
		float y= terrain.SampleHeight(new Vector3(x,0,z));
		neuespinne.transform.position = new Vector3(x,y,z);
		Destroy(gameObject);
	}
	void IdleMode()
	{
		// Measured to the agent's destination: coming within 10 units by default draws a fresh
		// point.
		if(Vector3.Distance(navagent.destination,transform.position) <=  redestdistance)
		{
			currentdestination=selectNewDestination();
			navagent.destination=currentdestination;
		}else
		{
			navagent.destination=currentdestination;	
		}
	
	}

	void AttackingMode()
	{
		float dis=Vector3.Distance(targetObject.transform.position,transform.position);
		// Beyond 100 units it gives up, and within 15 it stops, faces the target and bites every 4
		// seconds.
		if (dis >= 100.0f) {
			mode=0;
			currentdestination=selectNewDestination();
		}else{
			if (dis <= 15) {
				navagent.Stop();
				transform.LookAt(targetObject.transform);
				if(flag){
					Invoke("AttackTarget",4.0f);
					flag=false;
				}
				
			}else{
				// Aims attack_dist units in front of the target rather than at its centre.
				navagent.destination=targetObject.gameObject.transform.position + targetObject.gameObject.transform.forward*attack_dist;
				navagent.Resume();
				flag=true;
			}
		}
	}
	
	void Dying()
	{
		if(!flag2)
		{
			// isdead is set at once, so contacts consume food during the death animation, and
			// DestoryObject later enters mode 3.
			Invoke("DestoryObject" , dyingintervall);
			flag2=true;
			isdead=true;
		}

	
	}
	
	void FixedUpdate ()
	{
		if(mode==3)
		{
		}else if(mode == 2)
		{
			//die animation
			PlayAnimation("death");
		}
		else if(mode == 1 && flag==false)
		{
			//attack
			if(AnimalKind=="scorpion"){
			PlayAnimation("attack_tail");
				}else{
					PlayAnimation("attack");
				}
		}
		else if(Vector3.Distance(oldPos,transform.position) <= 0.01f)
		{
			if(AnimalKind=="housefly")
			{
				PlayAnimation("flying");
			}else{
				PlayAnimation("idle");
			}
		}else{
			if(AnimalKind=="housefly")
			{
				PlayAnimation("flying");
			}else{
			PlayAnimation("walk");
			}
		}
		oldPos = transform.position;
		
	}
	void PlayAnimation(string aniname)
	{
		// Clip names join AnimalKind and the suffix, for example spider_walk.
		animationObejct.GetComponent<Animation>().Play(AnimalKind+"_"+aniname);
	}
	void AttackTarget()
	{
		// Only a target named player loses health here, damagetotarget per bite.
		if(targetObject.name == "player")
		{
			targetObject.GetComponent<FirstPersonExample>().helath-=damagetotarget;
		}
		flag=true;
	}
	
	void OnTriggerEnter(Collider col)
	{
		if(isagressiv && !isdead)
		{
			// && binds tighter than ||, so an ant tag starts an attack in any mode, but the player
			// only outside modes 2 and 3.
			if(col.gameObject.tag == "ant" ||  col.gameObject.name =="player" && mode != 3 && mode != 2)
			{
				mode=1;
				targetObject=col.gameObject;
			}
		}
		if(isdead)
		{
			if(col.gameObject.tag == "ant" ||  col.gameObject.name =="player")
			{
				// Each contact by an ant or the player takes one unit of food.
				foodsize-=1;
			}
		}
		
	}
	
	void DestoryObject()
	{
		flag2=false;
		mode=3;
	}
	
	public void GetAttecked(int damage)
	{
		health= health-damage;
	}
	
	GameObject FindChild(string pRoot, string pName)
	{
		Transform allRootObjects = gameObject.GetComponent<Transform>();
		foreach (Transform t in allRootObjects)
		{
			if (t.gameObject.name == pName)
				return t.gameObject;
		}
		return null;
	}
	
	
	
	Vector3 selectNewDestination()
	{
		// The two samples come from separate circle points, so each axis lies within 1000 units of
		// 184 and 388, at height 6.
		float r1=Random.insideUnitCircle.x*1000+184;
		float r2=Random.insideUnitCircle.y*1000+388;
		
		
		return new Vector3(r1,6.0f,r2);
	}
	Vector3 GetTerrainNormal()
	{
		// Gives 0..1 terrain coordinates, so x 500 on a 1000-wide terrain at the origin maps to
		// 0.5.
		Vector3 terrainLocalPos = transform.position - terrain.transform.position;
		Vector2 normalizedPos = new Vector2(terrainLocalPos.x / terrain.terrainData.size.x,
		                                    terrainLocalPos.z / terrain.terrainData.size.z);
		
		return terrain.terrainData.GetInterpolatedNormal(normalizedPos.x, normalizedPos.y);
	}
	void doTerrainOrientationUpdate()
	{
		

		RaycastHit hit;
		Vector3 terrainNormal=GetTerrainNormal();
		// Probes 2.3 units down from 4.4 units ahead, and a roof hit flattens the normal to
		// straight up.
		Ray ray = new Ray(transform.position + transform.forward*4.4f,Vector3.down);			
		if (Physics.Raycast(ray, out hit, 2.3f))
		{
			if (hit.transform.gameObject.tag == "roof") 
			{
				terrainNormal=Vector3.up;			
				
			}
				
		}else
		{
			terrainNormal=GetTerrainNormal();			
		}


		
		// Heading is the flattened direction to the agent's next corner, and with none the
		// rotation is left as it is.
		Vector3 forward = navagent.steeringTarget - transform.position;
		forward.y = 0;
		
		if (forward != Vector3.zero)
		{
			if (forward.magnitude > 0.1f || terrainNormal.magnitude > 0.1f)
			{
				Quaternion forwardRotation = Quaternion.LookRotation(forward, Vector3.up);
				Quaternion terrainRotation = Quaternion.FromToRotation(Vector3.up, terrainNormal);
				lookRotation = terrainRotation * forwardRotation;
			}
			// deltaTime/0.2 moves about 8 percent of the way per frame at 60 fps.
			transform.rotation = Quaternion.Slerp(transform.rotation, lookRotation, Time.deltaTime / 0.2f);
		}
	}

}
