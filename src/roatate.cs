using UnityEngine;

public class roatate: MonoBehaviour { 
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Turns this object toward the player every frame.
		this.transform.LookAt(GameObject.Find("player").transform.position);
	}

	}
