using UnityEngine;
using System.Collections;

[System.Serializable]
public class pickmeUp : MonoBehaviour
{
	public GameObject player;
	public string item="Medic Kit";
	public AudioClip s_pickmeup;
	public AudioClip s_bling;
	public GUIStyle myStyle;
	private bool showGUI;

	public void Update()
	{
	Vector3 direction = player.transform.position - transform.position;
	direction = direction.normalized;
	 
	// Only colliders on the "playerz" layer can block or take this ray, so walls on other layers
	// never hide the item.
	int layerMask = 1 << LayerMask.NameToLayer("playerz");
	 
	RaycastHit hitinfo = new RaycastHit();
	// Cleared every frame so the prompt disappears as soon as the player walks away or looks off.
	showGUI = false;
	
	if ( (Physics.Raycast(transform.position, direction, out hitinfo, 1.2f,layerMask)) && (hitinfo.collider.gameObject == player) )
	{
	if (item == "endlevel") 	//win condition
	{
	 if (!audio.isPlaying) 
		{
		audio.clip = s_bling;
		audio.Play();
		}
	}

	else
		{
		Vector3 targetDir = transform.position - player.transform.position; //check look
		float targetAngle = Quaternion.LookRotation(targetDir).eulerAngles.y ;
		float currentAngle = player.transform.eulerAngles.y;
		// The shortest turn between the yaws, so 359 and 1 degrees are 2 apart.
		float difference = Mathf.Abs(Mathf.DeltaAngle(currentAngle, targetAngle));
			
		if (difference >= 15) return;
			
		showGUI = true;	//item gui
		// Started every frame while looked at; each run plays the sound if idle and checks the key
		// once.
		StartCoroutine(PickmeUp());
		}
	}
	}

	public IEnumerator PickmeUp()
	{
    	   if (!audio.isPlaying) 
		{
		audio.clip = s_pickmeup;  //sound
		audio.Play();
		}
		
	   if (Input.GetKey("e")) //pick it up 
		{
		if (item == "Medic Kit") player.SendMessage("PickupMedkit", 100);
		else if (item == "Bandage") player.SendMessage("PickupMedkit", 50);
		
		audio.clip = s_bling;
		audio.Play();
		// Emptied so no later run matches "Medic Kit" or "Bandage" and heals twice.
		item=string.Empty;
		
		// Hidden and disabled at once so Update stops, but not deactivated, which would stop this
		// coroutine and the sound; the object is destroyed after 1.3 seconds.
		renderer.enabled = false;
		enabled = false;
		yield return new WaitForSeconds(1.3f);
		Destroy(gameObject);		
		}
	}

	public void OnGUI() //show gui 
	{
		if (!showGUI) return;
		if (showGUI) 
		{
		int sw = Screen.width;
		int sh = Screen.height;
		string popup = "Press E to pick up " + item;
		GUI.Button(new Rect(sw / 2 - 80, sh / 2 - 40, 160, 80), popup, myStyle);
		}
	}
}
