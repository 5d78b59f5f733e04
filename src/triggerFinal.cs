using UnityEngine;
using UnityEngine.UI;  //allow text

[System.Serializable]
public class triggerFinal : MonoBehaviour
{
	public AudioClip s_winner;
	public Text winText;
	public string text;
	private float timer;


	public void Update()
	{
	timer -= Time.deltaTime; //Decrement the timer
	if (timer > 0.1f) winText.text = text;
	else if (timer > 0) winText.text = string.Empty;
	}

public void OnTriggerStay (Collider other)
{
 // Reset on every frame inside the trigger, so the text stays up while anything remains inside.
 timer = 5f; //And for how long (seconds)
 audio.clip = s_winner;
 if (!audio.isPlaying) audio.Play(); //Play the sound
}

}
