/*
 * Opens the exit gate when the player stays in this trigger. It plays the win and gate sounds,
 * shows the escape message for about five seconds, and slides the gate and this trigger along x
 * towards 7 over about four seconds.
 */
using UnityEngine;
using UnityEngine.UI;  //allow text

[System.Serializable]
public class triggerOpen : MonoBehaviour
{
	public GameObject player;
	public GameObject gate;
	public GameObject stars;
	public AudioClip s_winner;
	public AudioClip s_opens;
	public Text winText;
	public CanvasGroup fadeCanvas;
	private float move=4f;
	private float timer;

	public void Update()
	{
	timer -= Time.deltaTime; //Decrement the timer
	if (timer > 0.1f) winText.text = "You escaped the maze!"; 
	else if (timer > 0) winText.text = string.Empty;

	if (move<4f)
		{
		move += Mathf.Clamp01(Time.deltaTime / 1f); //door slides open
		Vector3 gatePos = gate.transform.position;
		gatePos.x = 3 + move;
		gate.transform.position = gatePos;
		Vector3 ownPos = transform.position;
		ownPos.x = 3 + move;
		transform.position = ownPos;
		}
    	}

public void OnTriggerStay (Collider other)
{
  if (other.tag == "Player" && move == 4f)
	{
	// Restarting move from 0 makes Update slide the gate until move reaches 4 again.
	move =0; //go to door open
	timer = 5f; //And for how long
	audio.clip = s_winner;
	audio.Play(); //winner
	AudioSource.PlayClipAtPoint(s_opens , transform.position);
	// In mode 2, a count below 361 shows the stars and marks the bonus as won.
	if (coinCounter.gamemode == 2 && coinCounter.count <361) 
		{
		stars.SetActive(true);
		coinCounter.won = true;
		}
	}

}
}
