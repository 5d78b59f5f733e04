using UnityEngine;
using UnityEngine.UI;  //allow text

[System.Serializable]
public class triggerBonus : MonoBehaviour
{
	public GameObject player;
	public Text winText;
	private float timer;
	public string tx=string.Empty;
	

	public void Update()
	{
	// timer starts at 0 and goes negative, so no text is shown until a trigger sets it.
	timer -= Time.deltaTime; //Decrement the timer
	// Text shows until 0.1 seconds remain, then one frame clears it.
	if (timer > 0.1f) winText.text = tx;
	else if (timer > 0) winText.text = string.Empty;
	}

public void OnTriggerEnter (Collider other)
{
  // Only set after triggerOpen records a win; any collider entering counts.
  if (coinCounter.won)
	{
	if (coinCounter.gamemode == 1) tx= "Bonus:\n\nYou collected all the coins.";
	if (coinCounter.gamemode == 2) tx= "Bonus:\n\nYou beat the timer.";
	timer = 3.0f; //Give time for the text to be shown
	}
}

}
