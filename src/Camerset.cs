/*
 * Toggles the CameraUp camera, placing it 100 units above the player object whenever it is
 * switched on.
 */
using UnityEngine;

public class Camerset : MonoBehaviour {

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}

    public void changecamer()
    {

        if (!GameObject.Find("CameraUp").GetComponent<Camera>().enabled)
        {

            GameObject.Find("CameraUp").GetComponent<Camera>().enabled = true;
            // Copying the player position first keeps the 100-unit offset from accumulating across
            // toggles.
            GameObject.Find("CameraUp").transform.position = GameObject.Find("player").transform.position;
            GameObject.Find("CameraUp").transform.position += new Vector3(0, 100, 0);


        }
        else GameObject.Find("CameraUp").GetComponent<Camera>().enabled = false;

    }
}
