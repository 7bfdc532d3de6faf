using UnityEngine;

public class loadnest : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	
	void OnTriggerEnter(Collider col)
	{
		
		if(col.gameObject.name=="player" || col.gameObject.name =="RigidBodyFPSController" )
		{
			// The chained assignment also sets this component's enabled to true.
			GameObject.Find("CanvasLoad").GetComponent<Canvas>().enabled = this.enabled =true;
			Application.LoadLevel("antnest");
		}
		
		
	}
	
	public void load()
	{
		
		Application.LoadLevel("antnest");
		
	}
	
}
