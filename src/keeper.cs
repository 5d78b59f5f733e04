using UnityEngine;

[System.Serializable]
public class keeper : MonoBehaviour {

	// The game mode chosen in the menu: 1 collect coins, 2 beat the timer.
	public static int gamemode;
}
