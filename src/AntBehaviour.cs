/*
 * Moves an ant backwards along its local forward axis every frame. Touching a trigger named
 * Terrain makes it turn about the vertical axis by a random angle before carrying on, and touching
 * one named Honig switches it to the second mode.
 */
using UnityEngine;

public class AntBehaviour : MonoBehaviour
{

    Vector3 movementDirection;
    Rigidbody rg;
    bool doRotation = false;
    /// <summary>
    /// Degrees turned so far in the current turn, reset to zero once the turn ends.
    /// </summary>
    float currentRotation;
    float v = 5f;

    int mode = 1;
    float rotateWinkel = 90;
    

    void Start()
    {
        rg = gameObject.GetComponent<Rigidbody>();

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
            doRotation = true;
            // The integer overload gives whole angles from 45 to 179 degrees.
            rotateWinkel = Random.Range(45, 180);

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


        if (doRotation)
        {
            Rotate();

            // The ant stands still for the first half of a turn; a 90-degree turn at 50 degrees
            // per second pauses it about 0.9 seconds.
            if (currentRotation >= 0.5f * rotateWinkel)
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
        // The last step may overshoot the target slightly; the turn ends on the following frame.
        if (currentRotation < rotateWinkel)
        {
            transform.Rotate(Vector3.up * 50 * Time.deltaTime);
            currentRotation += 50 * Time.deltaTime;
            
            
        }

        else
        {
            doRotation = false;
            currentRotation = 0;
        }

    }
   




}
