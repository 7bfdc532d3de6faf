/*
 * Spawns copies of the ant prefab scene object at random positions in batches every 10 seconds
 * until the running count passes a cap from preferences.
 */
using UnityEngine;

public class ColonieManager : MonoBehaviour
{
    private int z;
    private int maxpart;
    private int  max=80;
    public int maxinner = 15;

    // Use this for initialization
    void Start()
    {

        float loaded = PlayerPrefs.GetFloat("max");
        Debug.Log(loaded.ToString());
        // E.g. stored 0.5: max 200, batches of 50 at z = 0 to 200, so five batches, 250 ants.
        max = System.Convert.ToInt32(400*loaded);
        Debug.Log(max.ToString());

        maxpart = max / 4;
        load();
    }
    void load()
    {
        if (z <= max)
        {
            GameObject[] ants = new GameObject[maxpart];

            for (int i = 0; i < maxpart; i++)
            {
                ants[i] = Instantiate(GameObject.Find("ant prefab"));
                ants[i].transform.position = new Vector3(Random.Range(0, 47), 6, Random.Range(0, 46));
            }
            z = z + maxpart;
            Invoke("load", 10);
        }

    }

    // Update is called once per frame
    void Update()
    {

    }

}
