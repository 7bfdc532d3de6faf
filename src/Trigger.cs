/*
 * When an object named player enters, this shows the loading canvas, loads terrainarea and
 * requests an ad.
 */
using UnityEngine;

public class Trigger : MonoBehaviour
{	
	void Start ()
	{	
	}

	void Update ()
	{
	}

	void OnTriggerEnter(Collider col)
	{
		if(col.gameObject.name=="player")
		{
				GameObject.Find("CanvasLoad").GetComponent<Canvas>().enabled=true;
				Application.LoadLevel("terrainarea");
				GameObject.Find("AdManager").GetComponent<admanagerscript>().loadAd();
		}
		
	}
}
