/*
 * Picks a random starting stage at startup, and set can replace it.
 */
using UnityEngine;

public class evolotion : MonoBehaviour {


	int eggtime;
	int lavetime;
	int kocontime;

	string state = "egg";
	// Use this for initialization
	void Start ()
	{
		// Integer Range excludes the upper bound, so rand is 1, 2 or 3, one per named stage.
		int rand =Random.Range(1,4);
		if (rand == 1) {
		
			state="egg";
		}
		else if (rand == 2) {
		
			state="larvea";
		}
		else if (rand == 3) {
		
			state="kokon";
		}else
		{
		state="larvea";
		}
		eggtime=100;

	}
	
	// Update is called once per frame
	void Update () 
	{
		if (state=="egg") 
		{
			Invoke(string.Empty,eggtime);
		}
	
	}
	void set(string type)
	{
		state = type;
	}
}
