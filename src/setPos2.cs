using UnityEngine;
using UnityEngine.AI;
public class setPos2: MonoBehaviour { 
	

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Camera follows the player on x and z while keeping its own height.
		GameObject.Find("Camera").transform.position = new Vector3(GameObject.Find("player").transform.position.x,GameObject.Find("Camera").transform.position.y,GameObject.Find("player").transform.position.z);

	}

	

	}
