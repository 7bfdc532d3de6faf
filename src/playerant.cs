/*
 * Tilts the player ant to the terrain under it while keeping its heading. It combines a flat
 * forward rotation with the rotation from world up to the terrain normal, then eases toward the
 * result.
 */
using UnityEngine;

public class playerant : MonoBehaviour {

	public Terrain terrain;
	Quaternion lookRotation;
	Vector3 oldpos;
	int tps;
	
	Vector3 GetTerrainNormal()
	{
		Vector3 terrainLocalPos = transform.position - terrain.transform.position;
		// Dividing by terrain size gives 0..1 sample coordinates for the interpolated normal.
		Vector2 normalizedPos = new Vector2(terrainLocalPos.x / terrain.terrainData.size.x, terrainLocalPos.z / terrain.terrainData.size.z);
		
		return terrain.terrainData.GetInterpolatedNormal(normalizedPos.x, normalizedPos.y);
	}
	void doTerrainOrientationUpdate()
	{
	
		Vector3 normal=GetTerrainNormal();
		
		Vector3 forward = transform.forward;
		// Dropping y keeps pitch out of the heading, so tilt comes only from the normal.
		forward.y = 0;			
		if (forward.magnitude > 0.1f || normal.magnitude > 0.1f)
		{
			Quaternion forwardRotation = Quaternion.LookRotation(forward, Vector3.up);
			Quaternion terrainRotation = Quaternion.FromToRotation(Vector3.up, normal);
			lookRotation = terrainRotation * forwardRotation;
		}
		// Eases deltaTime/0.2 of the way per call, about 8 percent at 60 fps.
		transform.rotation = Quaternion.Slerp(transform.rotation, lookRotation, Time.deltaTime / 0.2f);
	}

	void Start () {

		oldpos=transform.position;
	}
	
	// Update is called once per frame
	void Update () {
	
		
	}


}
