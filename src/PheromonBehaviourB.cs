using UnityEngine;

public class PheromonBehaviourB : MonoBehaviour
{
    public GameObject tartegObject;
    public bool isprefab = false;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Non-prefab markers are destroyed five seconds after their first frame.
        if (!isprefab)
        {

            Invoke("destroy", 5);
        }
    }

    void destroy()

    {

        Destroy(this.gameObject);

    }
}
