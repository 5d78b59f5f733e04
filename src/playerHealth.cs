using UnityEngine;

[System.Serializable]
public class playerHealth : MonoBehaviour {

	public int health = 100;

	// Sent by pickmeUp: a Medic Kit gives 100, a Bandage 50, up to 100.
	public void PickupMedkit(int amount)
	{
		health = Mathf.Min(health + amount, 100);
	}
}
