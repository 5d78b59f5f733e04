/*
 * Sets the CharacterMotor speed limits every frame from the held keys and eases the
 * CharacterController capsule toward standing or half height for crouching, moving the player by
 * half of each height change. PlayStepSounds runs before the limits are applied, so a water-tagged
 * surface underfoot forces walk speed for that frame and picks the water clip.
 */
using UnityEngine;
	
[System.Serializable]
public class mazeruncrouch : MonoBehaviour {

public float walkSpeed = 3;
public float crchSpeed = 1;
public float runSpeed = 5;
public AudioClip soft_walk;
public AudioClip soft_run;
public AudioClip water_walk;
private CharacterMotor cMotor;
private CharacterController cControl;
private Transform tr;
private float height;
private float speed;

public void Start()
{	
	cMotor = GetComponent<CharacterMotor>();
	tr = transform;
	cControl = GetComponent<CharacterController>();
	height = cControl.height;
	
}

public void Update()
{
	// Pauses the editor whenever a frame takes longer than 1/24 s; for example, 0.05 s is 20
	// frames per second.
	if (1/Time.deltaTime <24 ) Debug.Break(); 
	float height = this.height;
	speed = walkSpeed;
	
	if ((cControl.isGrounded && Input.GetKey ("left shift")) || 
		(Input.GetKey ("right shift"))) 
			speed = runSpeed;	
	
	// This test comes after the shift keys, so crouching overrides running.
	if (Input.GetKey ("c"))
	{
		height = 0.5f*height;	//crouch
		speed = crchSpeed;
	}

	PlayStepSounds ();
	//run speed in each direction (strafing mode implemented here)
	cMotor.movement.maxForwardSpeed = speed;
	cMotor.movement.maxSidewaysSpeed = speed;
	cMotor.movement.maxBackwardsSpeed = speed/2;

	//CROUCHING BELOW ************************************************
	
	// Get the current capsule height
	float orgControllerHeight = cControl.height;
	
	//change the height of the capsule collider between current height and variable height
	cControl.height = Mathf.Lerp (cControl.height, height, 5*Time.deltaTime);
	//raise player up/down so capsule stays above game world
	float newControllerHeight = tr.position.y + (cControl.height - orgControllerHeight)/2;
	// Shifting y by half the height change keeps the capsule's base still: easing from 2 to 1.9
	// lowers the player by 0.05.
	Vector3 position = tr.position;
	position.y = newControllerHeight; 
	tr.position = position;
}

public void PlayStepSounds()
{
		if (cControl.velocity.magnitude > 0.3f)
		{
			RaycastHit hit;
			float distToGround = 2;
			Vector3 fwd = new Vector3(0, -1, -0.1f);
			if (Physics.Raycast (transform.position, fwd, out hit, distToGround))
			{		
				if (hit.collider.tag == "water")
				{
					speed = walkSpeed;
					audio.clip = water_walk;
				}
				else
				{
					if (speed == walkSpeed) 
						audio.clip = soft_walk;
					if (speed == runSpeed)
						audio.clip = soft_run;	
				}
					
				if (!audio.isPlaying)	audio.Play();
			}
		} 
		else
			audio.Stop();
			
		
}
}
