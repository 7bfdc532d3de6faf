/*
 * Grows a placed larva from protein. eatProtein adds 50 every 40 seconds, so the larva scales to
 * 1.1 at 40 seconds and to 1.7 at 80. It becomes a pupa 30 seconds later, and 120 seconds after
 * that it becomes a non-aggressive copy of Recluse Spider. This raises the colony count.
 */
using UnityEngine;

public class larvae : MonoBehaviour {

	public int protein;
	public bool puppy;
	float count;
	bool flag = true;
	public bool prefab=true;
	int transformtime=120;
	bool flag2=true;
	// Use this for initialization
	void Start () 
	{
		// With 60 or more ants, a random nurse in mode 1, if there is one, is sent (mode 14) to
		// this larva's position.
		if (prefab == false)
			if (GameObject.Find ("Colony").GetComponent<Colony> ().NummberofAnts >= 60) {
			
			GameObject[] objects = GameObject.FindGameObjectsWithTag ("ant");
			// The Exists check guarantees the random search below finds a nurse, so the loop ends.
			if (!System.Array.Exists (objects, o => o.GetComponent<AntBrain> ().antcaste == "nurse" && o.GetComponent<AntBrain> ().mode == 1))
				return;
			count = objects.Length;
			bool flag = true;
			int i = 1;
			while (flag) {
				// Draws indices at random until one is a nurse in mode 1.
				i = Random.Range (0, (int) count);
				if (objects [i].GetComponent<AntBrain> ().antcaste == "nurse" && objects [i].GetComponent<AntBrain> ().mode == 1)
					flag = false;
			}
			objects [i].GetComponent<AntBrain> ().larvaPos = transform.position;
			objects [i].GetComponent<AntBrain> ().mode = 14;
		}
	}
	
	GameObject FindChild(string pRoot, string pName)
	{
		Transform allRootObjects = gameObject.GetComponent<Transform>();
		foreach (Transform t in allRootObjects)
		{
			if (t.gameObject.name == pName)
				return t.gameObject;
		}
		return null;
	}
	
	
	// Update is called once per frame
	void Update ()
	{
		if (!prefab) {
		// The label shows the raw value, for example 50/100 % Protein after the first feeding.
		FindChild(gameObject.name,"TextLarva").GetComponent<TextMesh>().text=(protein+"/100 % Protein");
		if(flag2)
		{
			Invoke("eatProtein",40.0f);
			flag2=false;
		}
		if (puppy == false) {
			if (protein >= 50) {
					transform.localScale=new Vector3(1.1f,1.1f,1.1f);
			}
			if (protein >= 95)
		  {
					transform.localScale=new Vector3(1.7f,1.7f,1.7f);
					// IsInvoking stops the 30-second pupa timer from restarting each frame while
					// protein stays high.
					if (!IsInvoking("setpuppy"))
						Invoke("setpuppy",30.0f);
					// Capped every frame, so later feedings keep the label at 100.
					protein=100;
			
			}
		}else
		{
			// flag makes the 120-second transform timer start only once.
			if (flag) {
			flag = false;
			Invoke("transformtoAnt", transformtime);
			}
		}
		}
	}

	void eatProtein()
	{
		GameObject[] objects = GameObject.FindGameObjectsWithTag("spidercube");
		count=objects.Length;
		flag2=true;
		protein+=50;
	}
	void setpuppy()
	{
		puppy = true;
		GameObject.Find ("HintText").GetComponent<texthint> ().showText ("A larva evolved to a doll!");
	}
	void transformtoAnt()
	{
		GameObject.Find ("HintText").GetComponent<texthint> ().showText ("New spider!");
		// Each hatch adds one to the colony count, which Start compares with the 60-ant threshold.
		GameObject.Find("Colony").GetComponent<Colony>().NummberofAnts++;
		GameObject spinne = Instantiate (GameObject.Find ("Recluse Spider"), transform.position, transform.rotation);
		float x = Random.Range (0, 10);
		spinne.GetComponent<insectAI> ().isagressiv = false;
		Destroy (gameObject);
	}
}
