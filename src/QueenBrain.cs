/*
 * Drives a NavMesh agent that wanders around a fixed point and pauses between trips, while its
 * body tilts to the terrain slope. Each frame, Update orients the body first. In mode 1, once the
 * agent is within 8 units of its destination, it either picks a new point or switches to mode 2.
 * Mode 2 stops the agent, plays idle and schedules wait, which sets a new destination and returns
 * to mode 1.
 */
using UnityEngine;
using UnityEngine.AI;
public class QueenBrain : MonoBehaviour {
    public Terrain terrain;
    private NavMeshAgent navagent;
    private Animation animator;
    private Quaternion lookRotation;
    private float enegy = 100;
    private int mode =1;
    private Vector3 speisekammer = new Vector3(276, 5, 294);
    private Vector3 königinkammer = new Vector3(146, 5, 96);
    public string anttype = "queener";
    private float weakness;
	// Use this for initialization
	void Start () {
        navagent= this.gameObject.GetComponent<NavMeshAgent>();
        animator = this.gameObject.GetComponent<Animation>();
        weakness = UnityEngine.Random.Range(0,3);
        // Rotation is set in doTerrainOrientationUpdate so the body can tilt to the ground; the agent
        // must not overwrite it.
        navagent.updateRotation = false;
        navagent.updatePosition = true;
        lookRotation = transform.rotation;
    }

    Vector3 GetTerrainNormal()
    {
        var relativPos = transform.position - terrain.transform.position;
        // Converts the position to 0..1 terrain coordinates; for a terrain at the origin that is
        // 500 wide, x = 250 gives 0.5.
        var mapPos = new Vector2(relativPos.x / terrain.terrainData.size.x, relativPos.z / terrain.terrainData.size.z);
        return terrain.terrainData.GetInterpolatedNormal(mapPos.x, mapPos.y);


    }
    void doTerrainOrientationUpdate()
    {
        var normal = GetTerrainNormal();
        var forward =navagent.steeringTarget-transform.position;
        forward.y = 0;
        // With no horizontal heading or no usable normal, the previous lookRotation is kept, so a
        // stopped agent does not snap.
        if (forward.magnitude > 0.1f && normal.magnitude > 0.1f)
        {
            var headingRotation = Quaternion.LookRotation(forward, Vector3.up);
            var slopeRotation = Quaternion.FromToRotation(Vector3.up, normal);
            lookRotation = slopeRotation * headingRotation;

        }
        // Eases about deltaTime/0.2 of the way each frame, roughly 0.08 at 60 frames per second.
        transform.rotation = Quaternion.Slerp(transform.rotation, lookRotation, Time.deltaTime / 0.2f);
    }

    Vector3 getdest()
    {
        if (anttype == "queener")
        {
            // Each of x and z is offset by -10 to 10, and y by 5, so y is 10 around (146, 5, 96).
            var verschiebung = new Vector3(Random.insideUnitCircle.x*10f, 5, Random.insideUnitCircle.y * 10f);
               
            return verschiebung+ königinkammer;
        }
        return Vector3.zero;
    }
	// Update is called once per frame
	void Update () {
        
        doTerrainOrientationUpdate();
        if (mode == 1)
        {
            var dist = Vector3.Distance(navagent.destination, this.transform.position);
            if (dist <= 8)
            {
                // Gives 0 to 99, so a new point is chosen 1 time in 100; otherwise the agent
                // pauses.
                var exchange = Random.Range(0, 100);
                if (exchange < 1)
                {
                    navagent.destination = getdest();

                }
                else
                {
                    mode = 2;
                }
            }



        }

        // This is not an else branch, so a switch to mode 2 takes effect in the same frame.
        if(mode ==2)

        {
            navagent.Stop();
            animator.Play("idle1");
            // After 10 seconds wait picks a new destination and resumes the agent; one wait is
            // pending at a time.
            if (!IsInvoking("wait"))
            {
                Invoke("wait",10);
            }

           



        }
    }

    void wait()
    {
        navagent.destination = getdest();
        navagent.Resume();
        mode = 1;
    }
}
