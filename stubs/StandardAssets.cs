// Stand-ins for Unity's Standard Assets CharacterMotor and MouseLook (not those scripts): keys stand for the mouse and the stick.
using UnityEngine;

public class CharacterMotorMovement
{
	public float maxForwardSpeed = 3, maxSidewaysSpeed = 3, maxBackwardsSpeed = 3;
}

// Moves its object by "w", "s", "a", "d" along the object's own axes.
public class CharacterMotor : MonoBehaviour
{
	public CharacterMotorMovement movement = new CharacterMotorMovement();

	public void Update()
	{
		float forward = (Input.GetKey("w") ? movement.maxForwardSpeed : 0) - (Input.GetKey("s") ? movement.maxBackwardsSpeed : 0);
		float sideways = ((Input.GetKey("d") ? 1 : 0) - (Input.GetKey("a") ? 1 : 0)) * movement.maxSidewaysSpeed;
		Vector3 velocity = transform.rotation * new Vector3(sideways, 0, forward);
		GetComponent<CharacterController>().velocity = velocity;
		transform.position += velocity * Time.deltaTime;
	}
}

// Turns its object about y with "left" and "right".
public class MouseLook : MonoBehaviour
{
	public float degreesPerSecond = 90;

	public void Update()
	{
		float turn = (Input.GetKey("right") ? 1 : 0) - (Input.GetKey("left") ? 1 : 0);
		transform.Rotate(0, turn * degreesPerSecond * Time.deltaTime, 0);
	}
}
