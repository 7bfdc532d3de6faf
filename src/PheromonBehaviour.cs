/*
 * Marker object whose mesh is shown only when the "Colony" object's Colony component has
 * pheromonvisible equal to 1.
 */
using UnityEngine;

public class PheromonBehaviour : MonoBehaviour

{

    public Vector3 targetpositon;

    public GameObject tartegeGameObjct;

    public bool isprefab = false;

    void Start()

    {

        int visible = UnityEngine.PlayerPrefs.GetInt("visible");

        visible = GameObject.Find("Colony").GetComponent<Colony>().pheromonvisible;

        if (visible == 1)
        {

            this.gameObject.GetComponent<MeshRenderer>().enabled = true;

        }
        else
        {

            this.gameObject.GetComponent<MeshRenderer>().enabled = false;

        }


        visible = 0;

        visible = GameObject.Find("Colony").GetComponent<Colony>().pheromonvisible;

        if (visible == 1)
        {

            this.gameObject.GetComponent<MeshRenderer>().enabled = true;

        }
        else
        {

            this.gameObject.GetComponent<MeshRenderer>().enabled = false;

        }


        if (!isprefab)

        {

            // Only instances with isprefab false schedule their removal, so they live for 20
            // seconds counted from Start.
            Invoke("destroy", 20);
        }

    }

    void FixedUpdate()
    {

    }

    // Update is called once per frame

    void Update()
    {

    }


    void destroy()

    {

        Destroy(this.gameObject);

    }



}
