/*
 * Once the world X scale drops to 4 or below, this sinks the object and spawns one honeyberg copy
 * at a random terrain point.
 */
using UnityEngine;

public class honeybehaviour : MonoBehaviour {
	bool flag=true;
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (gameObject.transform.lossyScale.x <= 4 && flag) {
			transform.position=new Vector3(0,-15,0);
			GameObject h=Instantiate(GameObject.Find("honeyberg"));
			Vector3 pos= new Vector3(Random.Range(500,1000),0,Random.Range(200,500));
			float y=Terrain.activeTerrain.SampleHeight(pos);
			// The copy sits one unit below the sampled terrain height.
			h.transform.position=pos+new Vector3(0,y-1,0);
			flag=false;
		}
	}
	void OnTriggerEnter(Collider col)
	{
		if (col.gameObject.tag == "ant") {
		}
	}

}
