/*
 * Populates the colony interior at startup. For each of six template objects found by name, it
 * creates a count scaled by the stored multi preference. Each clone goes to a random spot around
 * one chamber, and most clones get their InnerAntBrain anttype set. getrndPos maps a placement key
 * to its chamber centre and spread. All spawning happens once in Start.
 */
using UnityEngine;

public class ColonieManagerInnwe : MonoBehaviour {


    public int max = 20;
    /// <summary>
    /// Chamber centres used by getrndPos as the base of each spawn position.
    /// </summary>
    Vector3 speisekammer = new Vector3(224, 5, 458);
    Vector3 speisekammer2 = new Vector3(283, 5, 289);
    Vector3 speisekammer3 = new Vector3(408, 5, 444);

    Vector3 königinkammer = new Vector3(146, 5, 96);
    Vector3 eingangskammer = new Vector3(57, 5, 455);
    Vector3 eingangskammer2 = new Vector3(418, 5, 141);

    public float limiter=0.2f;


    // Use this for initialization
    void Start () {
       // Overwrites the 0.2 default; each group size below is a fixed base times this value,
       // truncated by the int cast.
       limiter= PlayerPrefs.GetFloat("multi");

       // E.g. multi 0.25 gives 100*0.25 = 25 clones here and (int)(90*0.25) = 22 in the next
       // group.
       GameObject[] nurses3 = new GameObject[(int)(100*limiter)];

        for (int i = 0; i < nurses3.Length; i++)
        {
            nurses3[i] = Instantiate(GameObject.Find("nurse 2"));
            nurses3[i].transform.position = getrndPos("nurse3");
            nurses3[i].GetComponent<InnerAntBrain>().anttype = "nurse3";

        }



        GameObject[] mama = new GameObject[(int)(90*limiter)];

        for (int i = 0; i < mama.Length; i++)
        {
            mama[i] = Instantiate(GameObject.Find("innerant"));
            // These clones keep whatever anttype the innerant template carries, since none is
            // assigned here.
            mama[i].transform.position = getrndPos("queener");

        }

        GameObject[] nurse = new GameObject[(int)(40*limiter)];

        for (int i = 0; i < nurse.Length; i++)
        {
            nurse[i] = Instantiate(GameObject.Find("nurse"));
            nurse[i].transform.position = getrndPos("nurse");
            nurse[i].GetComponent<InnerAntBrain>().anttype = "nurse";

        }

        GameObject[] nurses = new GameObject[(int)(40*limiter)];

        for (int i = 0; i < nurses.Length; i++)
        {
            nurses[i] = Instantiate(GameObject.Find("nurse 1"));
            nurses[i].transform.position = getrndPos("nurse2");
            nurses[i].GetComponent<InnerAntBrain>().anttype = "nurse2";
        }



        GameObject[] nurses2 = new GameObject[(int)(100*limiter)];

        for (int i = 0; i < nurses2.Length; i++)
        {
            nurses2[i] = Instantiate(GameObject.Find("nurse 4"));
            nurses2[i].transform.position = getrndPos("nurse5");
            nurses2[i].GetComponent<InnerAntBrain>().anttype = "nurse3";

        }

        GameObject[] nurses4 = new GameObject[(int)(100*limiter)];

        for (int i = 0; i < nurses4.Length; i++)
        {
            nurses4[i] = Instantiate(GameObject.Find("nurse 3"));
            nurses4[i].transform.position = getrndPos("nurse4");
            nurses4[i].GetComponent<InnerAntBrain>().anttype = "nurse4";
        }



    }

    /// <summary>
    /// Returns a chamber centre plus a random offset. x and z come from separate insideUnitCircle
    /// draws, each within the radius. The added 5 lifts y from the chamber's 5 to 10. Unknown keys
    /// yield the world origin.
    /// </summary>
    Vector3 getrndPos(string type)
    {
        if(type== "queener")
        {
            Vector3 rndpos = new Vector3(Random.insideUnitCircle.x*30, 5, Random.insideUnitCircle.y*30);
             return rndpos+königinkammer;
        }
        if (type == "nurse")
        {
            Vector3 rndpos = new Vector3(Random.insideUnitCircle.x*30, 5, Random.insideUnitCircle.y*30);
            return rndpos + speisekammer;
        }

        if (type == "nurse2")
        {
            Vector3 rndpos = new Vector3(Random.insideUnitCircle.x*30, 5, Random.insideUnitCircle.y*30);
            return rndpos + speisekammer2;
        }
        if (type == "nurse3")
        {
            Vector3 rndpos = new Vector3(Random.insideUnitCircle.x*30, 5, Random.insideUnitCircle.y*30);
            return rndpos + eingangskammer;
        }

        if (type == "nurse4")
        {
            // This key spreads clones up to 100 units along z but only 10 along x, a narrow strip
            // around speisekammer3.
            Vector3 rndpos = new Vector3(Random.insideUnitCircle.x*10, 5, Random.insideUnitCircle.y*100);
            return rndpos + speisekammer3;
        }

        if (type == "nurse5")
        {
            Vector3 rndpos = new Vector3(Random.insideUnitCircle.x*30, 5, Random.insideUnitCircle.y*30);
            return rndpos + eingangskammer2;
        }
        return Vector3.zero;
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
