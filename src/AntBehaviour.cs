using UnityEngine;

public class AntBehaviour : MonoBehaviour
{

    Vector3 movementDirection;
    Rigidbody rg;
    bool doRoatation = false;
    float currentRiation;
    float v = 5f;

    int mode = 1;
    float roateWinkel = 90;
    

    void Start()
    {
        rg = gameObject.GetComponent<Rigidbody>();

        // Integer overload: each axis is -3 to 2, and both can be 0, which leaves a zero vector
        // after normalizing.
        float x = Random.Range(-3, 3);
        float z = Random.Range(-3, 3);

        movementDirection = new Vector3(x, 0, z);
        movementDirection.Normalize();
    }

    // Update is called once per frame
    void Update()
    {
        if (mode == 1)
        {
            ModeA();
        }

        if (mode == 2)
        {
            ModeB();
        }
        
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.name == "Terrain")
        {
            doRoatation = true;
            // The int overload is used, giving a whole angle from 45 to 179.
            roateWinkel = Random.Range(45, 180);

        }
        

        if (col.gameObject.name == "Honig")
        {
            mode = 2;

        }
    }

    void ModeB()
    {

    }

    void ModeA()
    {


        if (doRoatation)
        {
            Rotate();

            // Once half the turn angle is done the ant walks again while still turning, so it
            // curves away from the boundary instead of spinning on the spot.
            if (currentRiation >= 0.5f * roateWinkel)
            {
                transform.position += -transform.forward * Time.deltaTime * v;
            }

        }
        else
        {
            transform.position += -transform.forward * Time.deltaTime * v;
        }


    }
    void Rotate()
    {
        if (currentRiation < roateWinkel)
        {
            transform.Rotate(Vector3.up * 50 * Time.deltaTime);
            // Turn rate is 50 degrees per second, so a 90 degree turn takes about 1.8 seconds.
            currentRiation += 50 * Time.deltaTime;
            
            
        }

        else
        {
            doRoatation = false;
            currentRiation = 0;
        }

    }
   




}
