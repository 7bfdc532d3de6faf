using UnityEngine;
using UnityEngine.UI;
public class texthint: MonoBehaviour { 
	
	  

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void showText(string text){
		// Needs a UI Text component on the same object.
		this.gameObject.GetComponent<Text>().text = text;
	}

	}
