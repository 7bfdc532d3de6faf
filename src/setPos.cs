using UnityEngine;

public class setPos: MonoBehaviour { 
	
	  

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// CameraUp follows the player on x and z while keeping its own height.
		GameObject.Find("CameraUp").transform.position = new Vector3(GameObject.Find("player").transform.position.x,GameObject.Find("CameraUp").transform.position.y,GameObject.Find("player").transform.position.z);
	}

	}
