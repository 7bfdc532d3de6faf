using UnityEngine;

public class DemoCamera : MonoBehaviour
{
	public GameObject rotatePivot;
	public float rotateSpeed = 1;
	
	// Use this for initialization
	void Start ()
	{
		this.transform.SetParent(rotatePivot.transform);
	}
	
	// Update is called once per frame
	void Update ()
	{
		// rotateSpeed is degrees per second about the vertical axis; the camera follows as a
		// child.
		rotatePivot.transform.Rotate(Vector3.up * rotateSpeed * Time.deltaTime);
	}
}
