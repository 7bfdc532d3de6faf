using UnityEngine;

public class stopani: MonoBehaviour { 
	private Animation animator;
	bool flag = true;

	// Use this for initialization
	void Start () {
		animator = GetComponent<Animation> ();
		animator.Play();
	}
	
	// Update is called once per frame
	void Update () {
		if(flag){
			// flag makes this fire once, stopping the animation 0.8 seconds after the first frame.
			Invoke("stop",0.8f);
			flag = false;
		}
	}

	void stop(){
		animator.Stop();

	}
	}
