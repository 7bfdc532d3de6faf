/*
 * Runs an ant queen's needs loop. A timer started in Update drops food and water every 300
 * seconds, and low levels cost health once per drop. Zero health plays a death animation and later
 * restores her, while good stats schedule egg laying. Mode 1 is idle with needs, mode 2 follows
 * the object named player across the NavMesh, and mode 4 is a one-frame revive step. Each frame
 * she is also tilted to the terrain slope and the food and water label is refreshed.
 */
using System;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

public class queen_KI: MonoBehaviour { 
	private Animation animator;
	private NavMeshAgent navagent;
	private GameObject death_img;
	public Terrain terrain ;
	
	Quaternion lookRotation;
	GameObject objecttoFollow;
	
	public int heleath = 100;
	public int food = 100;
	public int water = 100;
	/// <summary>
	/// flag1 is true while no food-drop timer is pending, and flag2 plays the same role for egg
	/// laying.
	/// </summary>
	private bool flag1 = true;
	bool flag2 = true;
	/// <summary>
	/// d is cleared by stopd and set again by the mode 4 step, so death handling runs only while
	/// she has not yet been revived.
	/// </summary>
	bool d = true;
	bool b = true;
	bool hurt = true;


	public int mode = 1;

	void Start()
	{
		 death_img = GameObject.Find("Image_died");
		animator = GetComponent<Animation> ();
		navagent = GetComponent<NavMeshAgent> ();
		// The body's turning comes from doTerrainOrientationUpdate, so the agent must not rotate
		// it as well.
		navagent.updateRotation=false;
		
		
		GameObject.Find("HintText").GetComponent<texthint>().showText("Feed the ant queen! Collect food!");
	}

	Vector3 GetTerrainNormal()
	{
		Vector3 TerrainPosition = this.transform.position - terrain.transform.position;
		// Scales the offset to the 0..1 range that GetInterpolatedNormal takes; for example, x 250
		// on a terrain 500 wide samples 0.5.
		Vector2 TerrainSamplePoint = new Vector2(TerrainPosition.x / terrain.terrainData.size.x,
			TerrainPosition.z / terrain.terrainData.size.z);
		return terrain.terrainData.GetInterpolatedNormal(TerrainSamplePoint.x, TerrainSamplePoint.y);
	}
	
		void doTerrainOrientationUpdate()
	{
		Vector3 normal = GetTerrainNormal();


		// Rotation
		Vector3 dir = (navagent.steeringTarget - transform.position);
		dir.y = 0;
		// Near the steering target, the previous lookRotation is kept, which avoids calling
		// LookRotation on a near-zero vector.
		if (dir.magnitude > 0.1f && normal.magnitude > 0.1f)
		{
			Quaternion lookRotation = Quaternion.LookRotation(dir, Vector3.up);
			Quaternion slopeRotation = Quaternion.FromToRotation(Vector3.up, normal);
			// Applies the heading first, then tilts it from world up onto the terrain normal.
			this.lookRotation = slopeRotation * lookRotation;
		}
		// At 60 fps, deltaTime / 0.2 is about 1/12, so each frame turns her a twelfth of the
		// remaining angle.
		transform.rotation = Quaternion.Slerp(transform.rotation,
			lookRotation, Time.deltaTime / 0.2f);
	}

	/// <summary>
	/// Runs 0.9 s after death and sets mode 4, so the next Update restores food to 50 and health to
	/// 100.
	/// </summary>
	void stopd(){
		animator.Stop();
		d = false;
		mode = 4;
		GameObject.Find("HintText").GetComponent<texthint>().showText("Feed the ant queen with zucar!");
		
	}

	public void block(){
		if(b){
			b =false;
		}
		else{
			b=true;
		}
	}

	


	void Update () 
	{	doTerrainOrientationUpdate();
		if(mode == 1){

			
			if(flag1){
				// dekrementFood sets flag1 again, so each drop schedules the next one 300 s later.
				Invoke("dekrementFood",300);
				flag1 = false;
			}
					
			// Starting at 100, water reaches 30 after seven drops, which triggers this branch.
			if(food <= 20 || water <= 30 ){
					GameObject.Find("HintText").GetComponent<texthint>().showText("Feed the ant queen with zucar!");
					// hurt lets hunger cost 30 health once each time food and water fall.
					if(hurt){
						heleath = heleath - 30;
						hurt = false;
					}
			}
			if(heleath <= 0 && d){
				death_img.SetActive(true);
				animator.Play("death");
				GameObject.Find("HintText").GetComponent<texthint>().showText("The queen died!");
				// One stopd is pending at a time, so she revives once.
				if(!IsInvoking("stopd")){
					Invoke("stopd",0.9f);
				}
				mode = 1;
				
			}
	
		// Schedules one egg 10 s ahead; flag2 stays false until layegg runs, so only one egg is
		// pending at a time.
		if(heleath >= 60 && food > 50 && water > 50 && flag2){
				Invoke("layegg",10);
				flag2 = false;
			}
		}
		if(mode == 2 ){
			animator.Play("walk");
			// The destination is refreshed every frame so she keeps tracking the moving player.
			navagent.destination =  objecttoFollow.transform.position;
		}

		// This step lasts a single frame because it sets mode back to 1; water is left unchanged.
		if(mode == 4){	
			animator.Stop();
			mode = 1;
			food = 50;
			heleath = 100;
			d = true;
		}
		GameObject.Find("TextQueen").GetComponent<TextMesh>().text = "Food: "+food+"% Water: "+ water+" %";
	}

	public void setModeFollowMode(){
		objecttoFollow = GameObject.Find("player");
		// Resume undoes the Stop issued by unsetModeFollowMode.
		navagent.Resume();
		navagent.destination =  objecttoFollow.transform.position;
		mode = 2;
	}

	public void unsetModeFollowMode(){
		navagent.Stop();
		mode = 1;
	}
	void layegg(){
		if(heleath >= 0){
			
			GameObject obj = FindChild("queen", "ant");
			GameObject obj1 = FindChild(obj.name, "abdomen");
			
			animator.Play("attack");
			Invoke("resetani",2);
				GameObject new_egg_queen = Instantiate(GameObject.Find("egg"));
				// The egg is placed 5 units behind her; integer Random.Range excludes its maximum,
				// so each offset is -2 to 1.
				new_egg_queen.transform.position = transform.position+transform.forward*-5+new Vector3(UnityEngine.Random.Range(-2,2),0,UnityEngine.Random.Range(-2,2));
					new_egg_queen.GetComponent<egg>().prefab = false;
				food = food -10;
				// Setting flag2 lets the next Update schedule another egg if her stats are still
				// high enough.
				flag2 = true;
				GameObject.Find("HintText").GetComponent<texthint>().showText("The queen has laid an egg!");
		}
	}
	void resetani(){
		animator.Play("idle2");
	}
	void dekrementFood(){
		food = food -10;
		water = water - 10;
		flag1 = true;
		// Sets hurt again so the next low-need check can cost health once more.
		hurt = true;
	}
		/// <summary>
		/// Checks only direct children of this object, not deeper descendants, and returns null
		/// when none is named pName.
		/// </summary>
		GameObject FindChild(string pRoot, string pName)
       {
           // ignore pRoot for the moment
           Transform thisTransform = this.gameObject.GetComponent<Transform>();
           foreach (Transform T in thisTransform) {
               if (T.gameObject.name == pName) {
                   return T.gameObject;
               }
           }
           return null;
       }

	


}
