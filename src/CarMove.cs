/*
 * Moves a CharacterController along its facing at five units per second per unit of summed touch
 * and keyboard input, steering only while there is throttle.
 */
using UnityEngine;

public class CarMove : MonoBehaviour
{
	private CharacterController controller;
	
	void Awake()
	{
		controller = GetComponent<CharacterController>();
	}
	
	void Update()
	{
		float moveCarLeftRight = TouchControlsKit.InputManager.GetAxis("steeringWheel", "Horizontal") + Input.GetAxis("Horizontal");
		float moveCarForwardBackward = TouchControlsKit.InputManager.GetAxis("moveJoystick", "Vertical") + Input.GetAxis("Vertical");
	
		// With zero forward or backward input the car cannot turn in place.
		if(moveCarForwardBackward != 0.0f)
		{
			transform.Rotate(0, moveCarLeftRight, 0);
		}
		
		Vector3 forward = transform.forward * moveCarForwardBackward * 5.0f;
		forward *= Time.deltaTime;
		controller.Move(forward);
	}
}
