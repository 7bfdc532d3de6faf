/*
 * Once placed in the scene, the egg gains 60 energy per minute and at 100 hatches into a larva
 * copy.
 */
using UnityEngine;

public class egg : MonoBehaviour {

	int enegy;
	public bool prefab=true;
	bool flag = true;
	
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (prefab==false) 
		{
			if (enegy >= 100) {
				GameObject l = Instantiate (GameObject.Find ("larva"));
				l.transform.position = transform.position;
				l.GetComponent<larvae> ().prefab = false;
				GameObject.Find ("HintText").GetComponent<texthint> ().showText ("New larvaes! Attack other insects to supply the larvas with protein");
				Destroy (gameObject);
			}	

			// flag allows one pending addenegy at a time, so from 0 it takes two calls, about 120
			// seconds, to reach 120.
			if (flag) {
		
				Invoke ("addenegy", 60);
				flag = false;
			}

		}
		
		
	}

	void addenegy()
	{
		enegy+=60;
		flag=true;
	}

}
