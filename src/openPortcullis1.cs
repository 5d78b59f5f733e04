using UnityEngine;
	
[System.Serializable]
public class openPortcullis1 : MonoBehaviour {

public GameObject player;
public GameObject portcullis;
public GameObject text_go;
public AudioClip s_opens;
public AudioClip s_closes;
private bool showGUI;
/// <summary>
/// Seconds the gate stays open; static so the second door script can set it as well.
/// </summary>
public static float uptime1 = 0;

public void Update () {


	if (showGUI) text_go.SetActive(true);
	else text_go.SetActive(false);

	// While time remains, raise the gate in fixed steps per frame until it reaches height 4.
	if (uptime1 > 0)
	{
		uptime1 -= Time.deltaTime;
		if (uptime1 < 0) uptime1 = 0;
		if(portcullis.transform.position.y < 4)
		{
			Vector3 raised = portcullis.transform.position;
			raised.y += 0.008f;
			portcullis.transform.position = raised;
			if (!audio.isPlaying)
			{audio.clip = s_opens; audio.Play ();}
		}	
	}

	// Once time is up, lower the gate back to its resting height near 1.47.
	if (uptime1 == 0) 
	{
		if (portcullis.transform.position.y > 1.47f) 
		{
			Vector3 lowered = portcullis.transform.position;
			lowered.y -= 0.008f;
			portcullis.transform.position = lowered;
			if (!audio.isPlaying)
			{audio.clip = s_closes; audio.Play ();}
		}	
	}
	
	Vector3 d = (player.transform.position - transform.position).normalized; //direction to player
		RaycastHit hit;
		if (Physics.Raycast(transform.position, d, out hit, .5f)) //draw line from door position along direction to player position...
		{
			if (hit.collider.gameObject == player) //ray collides with player, therefore in front of door...
			{
				var difference = transform.position - player.transform.position;
				var rotationY = Quaternion.LookRotation(difference).eulerAngles.y;
				var rotationPlayer = player.transform.eulerAngles.y;
				// The player must face the door within 15 degrees, the shortest turn across 360.
				var angleReal = Mathf.Abs(Mathf.DeltaAngle(rotationPlayer, rotationY));
				if (angleReal < 15)
				{
					PickmeUp();
					showGUI = true;
				}
				else
					showGUI = false;	
			}			
		}
		else
			showGUI = false;
}

public void PickmeUp () {
    if (Input.GetKey("e")) 
    {
    	// Random.Range with ints excludes the top, giving 7 to 11 seconds.
    	if(portcullis.transform.position.y < 1.471f) //can only reset timer when portcullis is fully lowered
    		uptime1 = Random.Range (7,12);
    }
}
}
