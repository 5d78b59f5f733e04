using UnityEngine;
	
[System.Serializable]
public class openPortcullis2 : MonoBehaviour {

public GameObject player;
public GameObject portcullis;
public GameObject text_go;
private bool showGUI;

/// <summary>
/// Has no gate movement of its own; it only sets the shared timer, which openPortcullis1 acts on.
/// </summary>
public void Update () {


	if (showGUI) text_go.SetActive(true);
	else text_go.SetActive(false);
	
	Vector3 d = (player.transform.position - transform.position).normalized; //direction to player
		RaycastHit hit;
		if (Physics.Raycast(transform.position, d, out hit, .5f)) //draw line from door position along direction to player position...
		{
			if (hit.collider.gameObject == player) //ray collides with player, therefore in front of door...
			{
				var difference = transform.position - player.transform.position;
				var rotationY = Quaternion.LookRotation(difference).eulerAngles.y;
				var rotationPlayer = player.transform.eulerAngles.y;
				// As on the other door, the player must face it within 15 degrees for the prompt
				// and key to work.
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
    	// Sets the first door's timer, so both doors drive the same gate timing.
    	if(portcullis.transform.position.y < 1.471f) //can only reset timer when portcullis is fully lowered
    		openPortcullis1.uptime1 = Random.Range (7,12);
    }
}
}
