/*
 * Counts coins or time for the maze HUD: in mode 1, while the static OK flag is raised, the coin
 * spins for over a second and then adds one to a static total that wins at 100; mode 2 shows
 * elapsed seconds as three digits. Holding P freezes time, frees the cursor and disables mouse
 * look, and the pause canvas buttons call GetButton to resume, go to the menu or open the quit
 * canvas.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class coinCounter : MonoBehaviour {

	public static int numcoins;
	private string countstring;
	
	public Component mousex;
	public Component mousey;
	public GameObject text_go;
	public GameObject coin_go;
	public GameObject stars;
	
	public GameObject pCanvas;
	public GameObject qCanvas;
	public AudioClip s_bling;
	public AudioClip s_dong;
	public AudioClip s_mazemusic;
	public Text countText;
	public Text buttonText;
	public static bool OK; 
	private float t;
	public static float count;
	public static int gamemode = 1;
	public static bool won;
	public static bool pause;
	public static int pbutton;

public void Start () {
	// Without an object named Keep, or with a keeper mode of 0 or less, the static mode keeps its
	// previous value, which is 1 at first.
	if (GameObject.Find("Keep") != null && keeper.gamemode > 0 ) gamemode = keeper.gamemode;
	won = false;
	
	if (gamemode == 1)
	{	
		coin_go.SetActive(true);
		countText.text = string.Empty;
		if (numcoins > 0) 	buttonText.text = ""+numcoins;
	}
	if (gamemode == 2) 
	{
		buttonText.text = string.Empty;
		numcoins = 0;
		count = 0;
		coin_go.SetActive(false);
	}
	
	audio.clip = s_dong;
	audio.Play ();

}

public void FixedUpdate () {
	text_go.SetActive(false);
	// Pausing sets timeScale to 0, so Time.deltaTime-based movement and timers halt until
	// GetButton resumes. The key is read held, as a key-down lasts one rendered frame that may have
	// no physics step.
	if (Input.GetKey("p") && !pause)
	{
		pCanvas.SetActive (true);
		print ("set pausescreen active");
		Time.timeScale = 0;
		pbutton = 0;
		pause = true;
		Screen.lockCursor = false;
		((Behaviour)mousex).enabled = false;
		((Behaviour)mousey).enabled = false;
		audio.clip = s_mazemusic;
		audio.Play ();
		print ("pause = " + pause);
	}
	if (pause || won) return;
	if ( OK && gamemode == 1) 
	{		
		t -= Time.deltaTime;
		if (!audio.isPlaying)
		{	audio.clip = s_bling; audio.Play();	}
		coin_go.transform.Rotate (0, Time.deltaTime * 900, 0);
		// t counts down from 0, so the coin is credited after more than one second of spinning,
		// and t restarts at 0 for the next coin.
		if (t < -1)
		{
			OK = false; 
			t = 0;
			numcoins += 1; 
			
			buttonText.text = ""+numcoins;
			Quaternion rotation = coin_go.transform.rotation;
			rotation.y = 0;
			coin_go.transform.rotation = rotation;
			text_go.SetActive(false);
			// Exactly 100 coins wins; won then stops further counting until the next level starts.
			if (numcoins == 100)
			{won = true; stars.SetActive(true);}
		}
	}
	if (gamemode == 2)
	{	
		count += Time.deltaTime;
		// 7.4 s shows 007 and 42.9 shows 042; from 1000 s on, only the last three digits remain,
		// so 1234 shows 234.
		countstring = "00" + Mathf.Floor(count);
		countstring = countstring.Substring(countstring.Length-3);
		countText.text = countstring;
	}
}

public void GetButton (int b)
{
	// 1 and 2 resume; 1 relocks the cursor and 2 loads the menu; 3 keeps time frozen and swaps to
	// the quit canvas.
	pbutton = b;
	print ("pauseButton1 = " + pbutton);

	// resume game
	if (pbutton > 0 && pbutton < 3)
	{
		pCanvas.SetActive (false);
		print ("set pausescreen OFF");
		Time.timeScale = 1;
		pause = false;
		((Behaviour)mousex).enabled = true;
		((Behaviour)mousey).enabled = true;
		print ("pause = " + pause);
	}
	// unpause, stop music, lockCursor
	if (pbutton == 1)
	{
		audio.Stop ();
		Screen.lockCursor = true;
	}
	
	// end maze level
	if (pbutton == 2)
	{
		audio.Stop ();
		Application.LoadLevel("menu");
	}
	
	// end mazegame
	if (pbutton == 3)
	{
		print("button 3");
		pCanvas.SetActive (false);
		qCanvas.SetActive (true);
		pause = true;
	}
}
}
