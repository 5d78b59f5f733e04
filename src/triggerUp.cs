using UnityEngine;

[System.Serializable]
public class triggerUp : MonoBehaviour
{
	public GameObject player;
	public GameObject pleasewait;
	public string level;
	public CanvasGroup fadeCanvas;
	/// <summary>
	/// 1 means idle; dropping to 0 starts a fade to black that takes about one second.
	/// </summary>
	private float alpha = 1.0f;	
	
public void Update()
	{
	if (alpha <1) 
		{
		// You'd probably want to disable the players character controller here so that they can't
		// walk off screen or jump or shoot or anything stupid you don't want them to do at the end of the game.
		((Behaviour)player.GetComponent("CharacterMotor")).enabled = false;	
	
		alpha += Mathf.Clamp01(Time.deltaTime / 1f);
		
		// ... and if the fade has finished, load the next scene.
		if (alpha >1) 
		  {
    		// Counters are static and would carry over, so map1 starts them at zero.
    		if (level == "map1") {
			   coinCounter.count=0;
			   coinCounter.numcoins=0;
			   }
			if (level == "map6") 
			   {
			   pleasewait.SetActive(true);
			   }
			Application.LoadLevel(level);
 		   }
		fadeCanvas.alpha = alpha;
		}
	}

public void OnTriggerStay (Collider other)
{
  // Checking alpha == 1 stops a second fade from starting while one is running.
  if (other.tag == "Player" && alpha == 1)  alpha =0; //start level fade
}
}
