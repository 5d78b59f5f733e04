/*
 * Lets the player collect a coin by standing within 0.7 units with a clear line of sight, facing
 * it within 30 degrees, and holding E. Collecting sets coinCounter.OK and destroys the coin. In
 * game mode 2 the coin can't be picked up.
 */
using UnityEngine;

[System.Serializable]
public class pickupCoin : MonoBehaviour
{
	public GameObject player;
	public GameObject text_go;
	public AudioClip s_bling;
	private int gamemode;
	private bool showGUI;

	public void Start()
 {
    	if ( GameObject.Find("Keep") != null )
	{
		// gamemode stays 0 unless a Keep object exists and keeper.gamemode is positive.
		if (keeper.gamemode>0) gamemode = keeper.gamemode;
		print ("gamemode pickupcoin = " + gamemode);
	}
 }
	
	public void Update()
	{
	if (gamemode == 2) return;
	Vector3 direction = player.transform.position - transform.position;
	direction = direction.normalized;
	RaycastHit hitinfo = new RaycastHit();
	
	if ( (Physics.Raycast(transform.position, direction, out hitinfo, 0.7f)) && (hitinfo.collider.gameObject == player) ) //check line of sight
		{
		Vector3 targetDir = transform.position - player.transform.position; //check look
		float targetAngle = Quaternion.LookRotation(targetDir).eulerAngles.y ;
		float currentAngle = player.transform.eulerAngles.y;
		float difference = Mathf.Abs(Mathf.DeltaAngle(currentAngle, targetAngle));
		
		if (difference >= 30) return;
		PickmeUp();
		}
	}

	public void PickmeUp()
		{
		text_go.SetActive(true);
		if (Input.GetKey("e")) //pick it up 
			{
			coinCounter.OK = true;
			Destroy(gameObject);
 		  	}
		}
}
